/*
 * Login panel that adds its own CanvasGroup on awake and, after the base close, sets that group's
 * alpha to zero.
 */
using UnityEngine;
using DG.Tweening;



public class fcUI_Login_Kakao : fcUIBase
{
    CanvasGroup _canvas_group;

    public override fcE_UI_Type p_ui_type
    {
        get{return fcE_UI_Type.Panel_Login_UI;}
    }

    protected override void _OnAwake()
    {
        _canvas_group = gameObject.AddComponent<CanvasGroup>();
    }

    protected override void _CloseWindow()
    {
        base._CloseWindow();
        _canvas_group.alpha = 0;
    }

}

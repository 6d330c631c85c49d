/*
 * Panel showing the current language and a button that opens the language selection popup,
 * Popup_Hero_Lobby_Option_Language.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class fcUI_GameOptionLanguage :fcUI_GameOptionBase
{
    [SerializeField]
    Text            _sub_title_language         = null;
    [SerializeField]
    Text            _label_language             = null;
    [SerializeField]
    Text            _label_language_select      = null;
    [SerializeField]
    fcUIButton      _button_language_select     = null;
    [SerializeField]
    Text            _text_button_language_select = null;

    void Awake()
    {
        fcUI_TextExtend.SetTextKey(_sub_title_language, "UI_GameOption_Language_Title");
        fcUI_TextExtend.SetTextKey(_label_language, "UI_GameOption_Language_Current");
        fcUI_TextExtend.SetTextKey(_text_button_language_select, "UI_GameOption_Language_Select");
        // The label is the enum name of fcGameServiceType.LANGUAGE_TYPE, set once in Awake and
        // never refreshed by UpdateOption.
        _label_language_select.text = fcGameServiceType.LANGUAGE_TYPE.ToString();
    }

    protected override void SetListener()
    {
        _button_language_select.onClick.AddListener(_Select);
    }

    private void _Select()
    {
        // The choice itself is made in that popup; this panel only opens it.
        fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Hero_Lobby_Option_Language);
    }

    public override void UpdateOption()
    {
    }
}

/*
 * Panel with a single button that opens the message permission settings view through the static
 * p_instance, when one exists.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class fcUI_GameOptionKaKaoMessageSetup : fcUI_GameOptionBase
{
    [SerializeField]
    fcUIButton              _setupButton                        = null;
    [SerializeField]
    Text                    _sub_title                          = null;
    [SerializeField]
    Text                    _button_label                       = null;

    void Awake()
    {
        _sub_title.text         = fcSingleton<fcGameText>.Instance.GetText("UI_GameOption_Kakao_MessageSetup_Title");

        // The button label is optional; when present it is blanked and hidden.
        if (_button_label != null)
        {
            _button_label.text      = string.Empty;
            _button_label.gameObject.SetActive(false);
        }

        _setupButton.onClick.AddListener(_OnClickButton);

        // For any language other than KOR the button's image is overridden with a separately
        // loaded sprite.
        if(_setupButton.image != null && fcGameServiceType.LANGUAGE_TYPE != fcE_LANGUAGE_TYPE.KOR)
        {
            _setupButton.image.overrideSprite   = fcResourceManager.Load<Sprite>("UI_Notify_button_small_en");
        }
    }

    private void _OnClickButton()
    {
        if(fcKakao.p_instance != null)
        {
            fcKakao.p_instance.ShowAllowMessageSettingView();
        }
    }

    /// <summary>
    /// Nothing to wire or refresh here: the button is hooked in Awake and the panel stores no
    /// config value.
    /// </summary>
    protected override void SetListener()
    {

    }

    public override void UpdateOption()
    {

    }
}

/*
 * Coupon entry panel: the button sends the typed code through the system packet handler's
 * Packet_UseCouponReq and then clears the field.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class fcUI_GameOptionCoupon :fcUI_GameOptionBase
{
    [SerializeField]
    Text            _sub_title_coupon   = null;

    [SerializeField]
    Text            _label_coupon       = null;
    [SerializeField]
    InputField      _input_coupon       = null;
    [SerializeField]
    fcUIButton      _button_coupon      = null;
    [SerializeField]
    Text            _text_button_coupon = null;

    void Awake()
    {
        fcUI_TextExtend.SetTextKey(_sub_title_coupon, "UI_GameOption_Coupon_Title");
        fcUI_TextExtend.SetTextKey(_label_coupon, "UI_GameOption_Coupon_Input");
        fcUI_TextExtend.SetTextKey(_text_button_coupon, "UI_GameOption_Coupon_Button");
    }

    protected override void SetListener()
    {
        _button_coupon.onClick.AddListener(_Coupon);
    }

    private void _Coupon()
    {
        // An empty field sends nothing, and clearing after a send means a second click on the same
        // input finds it empty.
        if(_input_coupon.text != string.Empty)
        {
            fcSingleton<fcNetManager>.Instance.m_packetHandler_System.Packet_UseCouponReq(_input_coupon.text);
            _input_coupon.text = string.Empty;
        }
    }

    public override void UpdateOption()
    {
        // Each refresh from the options popup empties any half-typed code.
        _input_coupon.text = string.Empty;
    }
}

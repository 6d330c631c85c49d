/*
 * A popup with one input field for a coupon code. Yes sends the typed text through the system
 * packet handler and closes. No and the cover only close. Every close clears the input first, so a
 * reopened window starts empty.
 */
using UnityEngine;
using UnityEngine.Events;

public class fcUI_CouponWindow : fcUI_PopupBase
{
    [SerializeField]
    private fcUIButton _cover_close;
    [SerializeField]
    private fcUIButton _btn_No;
    [SerializeField]
    private fcUIButton _btn_Yes;
    [SerializeField]
    private fcUIInputField _input;

    public override fcE_UI_Type p_ui_type
    {
        get
        {
            return fcE_UI_Type.Popup_Common_CouponWindow_Type;
        }
    }

    public string p_input_text
    {
        get
        {
            // Returns empty text when no input field is assigned.
            return this._input != null ? this._input.text : string.Empty;
        }
    }

    protected override void OnAwake()
    {
        base.OnAwake();
        if (this._cover_close != null)
            this._cover_close.onClick.AddListener(new UnityAction(this._CloseWindow));
        if (this._btn_No != null)
            this._btn_No.onClick.AddListener(new UnityAction(this._CloseWindow));
        if (this._btn_Yes != null)
            this._btn_Yes.onClick.AddListener(new UnityAction(this._SendCoupon));
        // Button labels are set without the null checks used for the listeners, so both buttons
        // need to be assigned.
        fcUIUtil.SetGameTextToChild(this._btn_Yes.gameObject, "Text", "GT_Yes");
        fcUIUtil.SetGameTextToChild(this._btn_No.gameObject, "Text", "GT_No");
    }

    protected override void _OpenUI(object param = null)
    {
        base._OpenUI(param);
    }

    private void _SendCoupon()
    {
        // Sends the text as typed, including empty text, then closes without waiting for a reply.
        fcSingleton<fcNetManager>.Instance.m_packetHandler_System.Packet_UseCouponReq(this._input.text);
        this._CloseWindow();
    }

    protected override void _CloseWindow()
    {
        // The input is cleared before the base close, whichever button or the cover caused it.
        this._input.text = string.Empty;
        base._CloseWindow();
    }
}

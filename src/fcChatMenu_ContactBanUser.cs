/*
 * A popup that asks whether to ban a chat sender for a number of minutes typed into an input
 * field. It is opened with an fcChatItemUIInfo whose sender name fills the title template. Yes
 * parses the input as an int and sends a server ban request, converting the minutes into seconds,
 * then closes. No closes. Closing forgets the sender and clears the input, so each open starts
 * blank.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcChatMenu_ContactBanUser : fcUI_PopupBase, fcI_AutoSetUIComp
{
    /// <summary>
    /// Fields marked fcUIAttrAutoSetUIComp are bound to child objects by the given names. The
    /// second argument names the parent child to search under.
    /// </summary>
    [fcUIAttrAutoSetUIComp("Main_Text", "")]
    private UnityEngine.UI.Text _titleText;
    [fcUIAttrAutoSetUIComp("Main_Text2", "")]
    private UnityEngine.UI.Text _subText;
    [fcUIAttrAutoSetUIComp("Time_Input", "")]
    private fcUIInputField _timeInput;
    [fcUIAttrAutoSetUIComp("Btn_Yes", "")]
    private fcUIButton _btn_yes;
    [fcUIAttrAutoSetUIComp("Btn_No", "")]
    private fcUIButton _btn_no;
    [fcUIAttrAutoSetUIComp("Text", "Btn_Yes")]
    private Text _yes_text;
    [fcUIAttrAutoSetUIComp("Text", "Btn_No")]
    private Text _no_text;
    /// <summary>
    /// Set on each open and cleared on close. Yes does nothing while it is null.
    /// </summary>
    private fcChatItemUIInfo _currentUIInfo;

    public override fcE_UI_Type p_ui_type
    {
        get
        {
            return fcE_UI_Type.Popup_Common_ChatItemMenu_ContactBanUser;
        }
    }

    protected override void OnAwake()
    {
        base.OnAwake();
        this._btn_yes.onClick.AddListener(new UnityEngine.Events.UnityAction(this._OnClick_Yes));
        this._btn_no.onClick.AddListener(new UnityEngine.Events.UnityAction(this._OnClick_No));
        this._subText.text = fcSingleton<fcGameText>.Instance.GetText("UI_ChatMenu_ContactbanUser_Desc2", true);
        this._yes_text.text = fcSingleton<fcGameText>.Instance.GetText("UI_SYSTEM_Yes", true);
        this._no_text.text = fcSingleton<fcGameText>.Instance.GetText("UI_SYSTEM_No", true);
    }

    protected override void _OpenUI(object param = null)
    {
        // The base gets null, and the sender info is kept only in this class.
        base._OpenUI(null);
        this._currentUIInfo = (param as fcChatItemUIInfo);
        // A missing or wrongly typed parameter closes the popup at once.
        if (this._currentUIInfo == null)
        {
            this._CloseWindow();
        }
        else
        {
            string text = fcSingleton<fcGameText>.Instance.GetText("UI_ChatMenu_ContactbanUser_Desc1", true);
            this._titleText.text = text.Replace("{name}", this._currentUIInfo.p_Sender_name);
        }
    }

    protected override void _CloseWindow()
    {
        base._CloseWindow();
        this._currentUIInfo = null;
        this._timeInput.text = string.Empty;
    }

    private void _OnClick_Yes()
    {
        // Empty or non-numeric input leaves the popup open without sending anything.
        if (this._currentUIInfo == null || this._timeInput.text == string.Empty)
            return;
        int result;
        if (!int.TryParse(this._timeInput.text, out result))
            return;
        // The input is read as minutes and sent as seconds, for example 30 becomes 1800.
        fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.SetServerBanReq(this._currentUIInfo.Sender_player_No, result * 60);
        this._CloseWindow();
    }

    private void _OnClick_No()
    {
        this._CloseWindow();
    }
}

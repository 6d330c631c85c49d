/*
 * Sits on a chat line's object and keeps that line's sender in an fcChatItemUIInfo. Clicks are
 * allowed only for lines from another player with a non-zero player number. A click opens the chat
 * item menu with this sender info and moves the menu under this line at zero offset.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class fcChatMessageInfo : MonoBehaviour
{
    public fcChatItemUIInfo _chatItemUIInfo = new fcChatItemUIInfo();
    private fcUIButton _chatBtn;
    private Text _chatMessage;

    private void Awake()
    {
        // Adds an fcUIButton when none exists, so the click listener always has a button to attach
        // to.
        this._chatBtn = this.GetComponent<fcUIButton>();
        if (this._chatBtn == null)
            this._chatBtn = this.gameObject.AddComponent<fcUIButton>();
        this._chatMessage = this.GetComponent<Text>();
        this._chatBtn.onClick.AddListener(new UnityAction(this._OnClick));
    }

    public void SetData(fcChatItemBase chatItem)
    {
        this._chatItemUIInfo.Reset();
        this._chatItemUIInfo.SetData(chatItem.p_Sender_name, chatItem.p_Send_player_no);
        if (!(this._chatMessage != null))
            return;
        // Lines that can't open the menu stop taking raycasts on their Text. _OnClick still checks
        // again.
        this._chatMessage.raycastTarget = this._CanUI_Open();
    }

    private bool _CanUI_Open()
    {
        // Zero, as used for system lines, and the local player's own number both return false.
        if (this._chatItemUIInfo.Sender_player_No != 0UL)
            return this._chatItemUIInfo.Sender_player_No != fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.player_no;
        return false;
    }

    private void _OnClick()
    {
        if (!this._CanUI_Open())
            return;
        fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Common_ChatItemMenu, this._chatItemUIInfo, fcE_Canvas_SortOrder.Chatting);
        fcChatItemMenu ui = fcSingleton<fcUIManager>.Instance.GetUI<fcChatItemMenu>(fcE_UI_Type.Popup_Common_ChatItemMenu);
        if (!(ui != null))
            return;
        // Reparents the shared menu under this line and puts it at the line's anchor, so it
        // appears beside the clicked message.
        ui.transform.SetParent(this.transform, false);
        ui.GetComponent<RectTransform>().anchoredPosition = (Vector2) Vector3.zero;
    }
}

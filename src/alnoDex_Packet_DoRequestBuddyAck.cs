/// <summary>
/// Handles the server's reply to a friend request this player sent. SetData copies the result code
/// and the target player number out of the decoded packet, and Update acts on them afterwards. On
/// code 0, Update moves the target's entry from the Search list into the DoRequest list, or from
/// the Recommend list if Search lacks it, and refreshes the friend popup. If the target is in
/// neither list but is a chat friend, Update removes it from the chat friends and shows a notice.
/// Codes 1 to 7 each show a game-text message box, and other codes do nothing.
/// </summary>
public class alnoDex_Packet_DoRequestBuddyAck : fcGameMessage
{
	private int _result;

	private ulong _buddy_player_no;

	public override void SetData(byte[] pData)
	{
		fcPacket_DoRequestBuddyAck packet = new fcPacket_DoRequestBuddyAck();
		packet.ByteToPacket(pData);
		this._result = packet._result;
		this._buddy_player_no = packet._buddy_player_no;
	}

	public override bool Update()
	{
		switch (this._result)
		{
		case 0:
		{
			// Search is checked first, so a player in both Search and Recommend is taken from
			// Search and stays in Recommend.
			fcE_Buddy_Type buddyType = fcE_Buddy_Type.Search;
			BuddyInfo buddyInfo = fcSingleton<fcPlayerInfo>.Instance.p_community_info.GetBuddyInfo(buddyType, this._buddy_player_no);
			if (buddyInfo == null)
			{
				buddyType = fcE_Buddy_Type.Recommend;
				buddyInfo = fcSingleton<fcPlayerInfo>.Instance.p_community_info.GetBuddyInfo(buddyType, this._buddy_player_no);
			}
			if (buddyInfo != null)
			{
				// The flag is set before the entry goes into DoRequest, so the DoRequest list
				// holds it already marked.
				buddyInfo._do_request = true;
				fcSingleton<fcPlayerInfo>.Instance.p_community_info.AddBuddyInfo(fcE_Buddy_Type.DoRequest, buddyInfo);
				// The removal comes after the add and uses the buddyType that found the entry, so
				// the entry leaves the list it was taken from.
				fcSingleton<fcPlayerInfo>.Instance.p_community_info.RemovBuddyInfo(buddyType, this._buddy_player_no);
				fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_Lobby_Friend, 0);
			}
			else if (fcSingleton<fcPlayerInfo>.Instance.p_community_info.ContainChatFriendPlayer(this._buddy_player_no))
			{
				// Reached only when the target was in neither Search nor Recommend. A target in
				// neither list and not a chat friend gets no feedback.
				fcSingleton<fcPlayerInfo>.Instance.p_community_info.RemoveChatFriendPlayer(this._buddy_player_no);
				fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_ChatMenu_AddFriend_Desc1", true), fcE_MESSAGEBOX_TYPE.OK, null, 0f);
			}
			break;
		}
		case 1:
			fcSingleton<fcUIManager>.Instance.ShowSystemMessageBosFromGameText("UI_FriendPopup_Aleady_Friend", fcE_MESSAGEBOX_TYPE.OK, null, 0f);
			break;
		case 2:
			fcSingleton<fcUIManager>.Instance.ShowSystemMessageBosFromGameText("UI_FriendPopup_Aleady_Do_Request_Friend", fcE_MESSAGEBOX_TYPE.OK, null, 0f);
			break;
		case 3:
			fcSingleton<fcUIManager>.Instance.ShowSystemMessageBosFromGameText("UI_FriendPopup_Aleady_Request_Friend", fcE_MESSAGEBOX_TYPE.OK, null, 0f);
			break;
		case 4:
			fcSingleton<fcUIManager>.Instance.ShowSystemMessageBosFromGameText("UI_FriendPopup_NotTarget", fcE_MESSAGEBOX_TYPE.OK, null, 0f);
			break;
		case 5:
			// Codes 5 and 7 show the same text key.
			fcSingleton<fcUIManager>.Instance.ShowSystemMessageBosFromGameText("UI_FriendPopup_DoRequestFriend_OverCount", fcE_MESSAGEBOX_TYPE.OK, null, 0f);
			break;
		case 6:
			fcSingleton<fcUIManager>.Instance.ShowSystemMessageBosFromGameText("UI_FriendPopup_RequestFriend_OverCount", fcE_MESSAGEBOX_TYPE.OK, null, 0f);
			break;
		case 7:
			fcSingleton<fcUIManager>.Instance.ShowSystemMessageBosFromGameText("UI_FriendPopup_DoRequestFriend_OverCount", fcE_MESSAGEBOX_TYPE.OK, null, 0f);
			break;
		}
		return false;
	}
}

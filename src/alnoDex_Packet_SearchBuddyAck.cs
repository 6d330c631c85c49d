/// <summary>
/// Shows the result of searching for a player. SetData builds a BuddyInfo from the packet only on
/// result 0, and Update then adds it to the Search list. Codes 1 to 4, 100 and 101 each show their
/// own game-text message box, and other codes show nothing. Every result ends by refreshing the
/// friend popup.
/// </summary>
public class alnoDex_Packet_SearchBuddyAck : fcGameMessage
{
	private int _result;

	private BuddyInfo _buddy_info;

	public override void SetData(byte[] pData)
	{
		fcPacket_SearchBuddyAck packet = new fcPacket_SearchBuddyAck();
		packet.ByteToPacket(pData);
		this._result = packet._result;
		if (this._result == 0)
		{
			// On other results this stays null; only case 0 reads it.
			this._buddy_info = new BuddyInfo(packet._buddy_info);
		}
	}

	public override bool Update()
	{
		switch (this._result)
		{
		case 0:
			fcSingleton<fcPlayerInfo>.Instance.p_community_info.AddBuddyInfo(fcE_Buddy_Type.Search, this._buddy_info);
			break;
		case 1:
			fcSingleton<fcUIManager>.Instance.ShowMessageBoxFromGameText("UI_FriendPopup_Not_Found_User", fcE_MESSAGEBOX_TYPE.OK, null, 0f, string.Empty);
			break;
		case 2:
			fcSingleton<fcUIManager>.Instance.ShowMessageBoxFromGameText("UI_FriendPopup_Aleady_Friend", fcE_MESSAGEBOX_TYPE.OK, null, 0f, string.Empty);
			break;
		case 3:
			fcSingleton<fcUIManager>.Instance.ShowMessageBoxFromGameText("UI_FriendPopup_Aleady_Do_Request_Friend", fcE_MESSAGEBOX_TYPE.OK, null, 0f, string.Empty);
			break;
		case 4:
			fcSingleton<fcUIManager>.Instance.ShowMessageBoxFromGameText("UI_FriendPopup_Aleady_Request_Friend", fcE_MESSAGEBOX_TYPE.OK, null, 0f, string.Empty);
			break;
		case 100:
			fcSingleton<fcUIManager>.Instance.ShowMessageBoxFromGameText("UI_FriendPopup_NickName_Over_Length", fcE_MESSAGEBOX_TYPE.OK, null, 0f, string.Empty);
			break;
		case 101:
			fcSingleton<fcUIManager>.Instance.ShowMessageBoxFromGameText("UI_FriendPopup_Do_Not_Request_Me", fcE_MESSAGEBOX_TYPE.OK, null, 0f, string.Empty);
			break;
		}
		// This sits outside the switch, so the popup is refreshed after success and after every
		// error alike.
		fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_Lobby_Friend, 0);
		return false;
	}
}

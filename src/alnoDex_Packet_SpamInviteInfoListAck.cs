/// <summary>
/// Receives the invite list in relayed parts. Each Update adds the part's entries to the player
/// info, passing IsRelayStart of the relay state. The friend popup is messaged only for a part
/// where IsRelayEnd holds.
/// </summary>
public class alnoDex_Packet_SpamInviteInfoListAck : fcGameMessage
{
	fcPacket_SpamInviteInfoListAck _ack = new fcPacket_SpamInviteInfoListAck();

	public alnoDex_Packet_SpamInviteInfoListAck()
	{
	}
	
	public override void SetData(byte[] pData)
	{
		_ack.ByteToPacket(pData);
	}
	
	public override bool Update()
	{
		fcSingleton<fcPlayerInfo>.Instance.AddSpamInviteInfo(_ack.spam_invite_info, _ack.spam_invite_info_cnt, IsRelayStart(_ack.relay_packet_state));
		if(IsRelayEnd(_ack.relay_packet_state))fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_Lobby_Friend, (int)fcE_FriendPopupMessage.SpamInvite);

		return false;
	}
}

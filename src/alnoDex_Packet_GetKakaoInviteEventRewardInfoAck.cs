/// <summary>
/// Applies the server's invite event reward status. SetData decodes the bytes into the held packet.
/// Update passes its is_rewarded data to the player info and sends the friend popup its invite
/// reward message.
/// </summary>
public class alnoDex_Packet_GetKakaoInviteEventRewardInfoAck : fcGameMessage
{
	fcPacket_GetKakaoInviteEventRewardInfoAck _ack = new fcPacket_GetKakaoInviteEventRewardInfoAck();

	public alnoDex_Packet_GetKakaoInviteEventRewardInfoAck()
	{
	}
	
	public override void SetData(byte[] pData)
	{
		_ack.ByteToPacket(pData);
	}
	
	public override bool Update()
	{
		fcSingleton<fcPlayerInfo>.Instance.AddKaKaoInviteRewardInfo(_ack.is_rewarded);

		fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_Lobby_Friend, (int)fcE_FriendPopupMessage.KakaoInviteReward);

		return false;
	}
}

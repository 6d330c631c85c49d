/// <summary>
/// Applies a claimed invite event reward. On result 0, Update passes the packet's step with true to
/// the player info and sends the friend popup its invite reward message. Any other result changes
/// nothing.
/// </summary>
public class alnoDex_Packet_ReceiveKakaoInviteEventRewardAck : fcGameMessage
{
	fcPacket_ReceiveKakaoInviteEventRewardAck _ack = new fcPacket_ReceiveKakaoInviteEventRewardAck();

	public alnoDex_Packet_ReceiveKakaoInviteEventRewardAck()
	{
	}
	
	public override void SetData(byte[] pData)
	{
		_ack.ByteToPacket(pData);
	}
	
	public override bool Update()
	{
		if(0 == _ack.result)
		{
			fcSingleton<fcPlayerInfo>.Instance.UpdateKaKaoInviteRewardInfo(_ack.step, true);

			fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_Lobby_Friend, (int)fcE_FriendPopupMessage.KakaoInviteReward);
		}
		else
		{

		}

		return false;
	}
}

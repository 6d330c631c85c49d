/// <summary>
/// Applies the reply to setting an invite event. On result 0, Update passes the packet's invite
/// event info to the player info and messages the friend popup. Other results are ignored.
/// </summary>
public class alnoDex_Packet_SetKakaoInviteEventAck : fcGameMessage
{
	fcPacket_SetKakaoInviteEventAck _ack = new fcPacket_SetKakaoInviteEventAck();

	public alnoDex_Packet_SetKakaoInviteEventAck()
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
			fcSingleton<fcPlayerInfo>.Instance.UpdateKaKaoInviteUserInfo(_ack.kakao_invite_event_info);

			fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_Lobby_Friend, (int)fcE_FriendPopupMessage.KakaoInvite);
		}
		else
		{
			
		}

		return false;
	}
}

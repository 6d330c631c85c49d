/// <summary>
/// Applies an updated invite entry. On result 0, Update passes the packet's invite info to the
/// player info and messages the friend popup. Other results are ignored.
/// </summary>
public class alnoDex_Packet_UpdateSpamInviteInfoAck : fcGameMessage
{
	fcPacket_UpdateSpamInviteInfoAck _ack = new fcPacket_UpdateSpamInviteInfoAck();

	public alnoDex_Packet_UpdateSpamInviteInfoAck()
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
			fcSingleton<fcPlayerInfo>.Instance.UpdateSpamInviteInfo(_ack.spam_invite_info);

			fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_Lobby_Friend, (int)fcE_FriendPopupMessage.SpamInvite);
		}
		else
		{
			
		}
		
		return false;
	}
}

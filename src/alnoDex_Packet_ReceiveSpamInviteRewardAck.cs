/// <summary>
/// Applies a claimed invite reward looked up by key. On result 0, Update finds the player's
/// matching invite entry, marks it complete and messages the friend popup. If no entry has that
/// key, nothing happens, not even the popup message.
/// </summary>
public class alnoDex_Packet_ReceiveSpamInviteRewardAck : fcGameMessage
{
	byte				_result;
	int					_key;

	public alnoDex_Packet_ReceiveSpamInviteRewardAck()
	{
	}
	
	public override void SetData(byte[] pData)
	{
		fcPacket_ReceiveSpamInviteRewardAck ack = new fcPacket_ReceiveSpamInviteRewardAck();
		ack.ByteToPacket(pData);
		
		_result = ack.result;
		_key = ack.key;
	}
	
	public override bool Update()
	{
		if(0 == _result)
		{
			fcSpamInviteInfo spamInfo = fcSingleton<fcPlayerInfo>.Instance.GetSpamInviteInfo(_key);
			if(spamInfo != null)
			{
				spamInfo.UpdateComplete(true);

				fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_Lobby_Friend, (int)fcE_FriendPopupMessage.SpamInvite);
			}
		}
		else
		{
			
		}
		
		return false;
	}
}

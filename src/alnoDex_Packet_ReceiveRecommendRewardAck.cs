/// <summary>
/// Applies a claimed recommend reward. On result 0, Update passes the packet's index with true to
/// the player info and sends the friend popup its Recommend message. Other results are ignored.
/// </summary>
public class alnoDex_Packet_ReceiveRecommendRewardAck : fcGameMessage
{
	fcPacket_ReceiveRecommendRewardAck _ack = new fcPacket_ReceiveRecommendRewardAck();

	public alnoDex_Packet_ReceiveRecommendRewardAck()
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
			fcSingleton<fcPlayerInfo>.Instance.UpdateRecommendRewardInfo((int)_ack.index, true);

			fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_Lobby_Friend, (int)fcE_FriendPopupMessage.Recommend);
		}
		else
		{
			
		}

		return false;
	}
}

/// <summary>
/// Loads the recommend reward info from a server reply into the player info. It then sends a new
/// tag message to the lobby slide and the Recommend message to the friend popup. SetData only
/// decodes the bytes.
/// </summary>
public class alnoDex_Packet_RecommendRewardInfoAck : fcGameMessage
{
	fcPacket_RecommendRewardInfoAck _ack = new fcPacket_RecommendRewardInfoAck();

	public alnoDex_Packet_RecommendRewardInfoAck()
	{
	}
	
	public override void SetData(byte[] pData)
	{
		_ack.ByteToPacket(pData);
	}
	
	public override bool Update()
	{
		fcSingleton<fcPlayerInfo>.Instance.UpdateRecommendRewardInfo(_ack.recommend_reward_info);

		fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Hero_Lobby, (int)fcE_SlideHeroLobbyMessage.NewTag);
		fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_Lobby_Friend, (int)fcE_FriendPopupMessage.Recommend);

		return false;
	}
}

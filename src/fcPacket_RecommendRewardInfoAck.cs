/// <summary>
/// Reads the reply body into one RecommendRewardInfo object, which is created with the packet and
/// reused on each read.
/// </summary>
public class fcPacket_RecommendRewardInfoAck : fcPacketBase_Ack
{
    public RecommendRewardInfo recommend_reward_info = new RecommendRewardInfo();
	public fcPacket_RecommendRewardInfoAck()
	{
	}
	
	public override fcPacketType type { get { return fcPacketType.Packet_RecommendRewardInfoAck; } } 
	protected override void	_ByteToPacket( ref fcByteStream stream )
	{
	    recommend_reward_info.Deserialize(ref stream);
	}
}

/// <summary>
/// Reads the world boss reward reply: an int result followed by four uints, reward_carat,
/// result_reward_carat, gold and result_gold, in that order, each amount followed by its result_
/// counterpart.
/// </summary>
public class fcPacket_GetWorldBossRewardAck : fcPacketBase_Ack
{
	public int result = 0;
	public uint reward_carat = 0;
	public uint result_reward_carat = 0;
	public uint gold = 0;
	public uint result_gold = 0;
	
	public fcPacket_GetWorldBossRewardAck()
	{
	}
	
	public override fcPacketType type { get { return fcPacketType.Packet_GetWorldBossRewardAck; } } 
	protected override void	_ByteToPacket( ref fcByteStream stream )
	{
		Deserialize(ref stream, ref result);
		Deserialize(ref stream, ref reward_carat);
		Deserialize(ref stream, ref result_reward_carat);
		Deserialize(ref stream, ref gold);
		Deserialize(ref stream, ref result_gold);
	}
}

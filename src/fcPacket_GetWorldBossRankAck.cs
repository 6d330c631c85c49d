/// <summary>
/// Reads the result byte and boss key, then always exactly 100 WorldBossRankInfo records, replacing
/// every array slot with a new object each time the packet is read.
/// </summary>
public class fcPacket_GetWorldBossRankAck : fcPacketBase_Ack
{
	public byte result = 0;
	public ushort boss_key = 0;
	public WorldBossRankInfo[] _world_boss_rank_infos = new WorldBossRankInfo[100];
	
	public fcPacket_GetWorldBossRankAck()
	{
	}
	
	public override fcPacketType type { get { return fcPacketType.Packet_GetWorldBossRankAck; } } 
	protected override void	_ByteToPacket( ref fcByteStream stream )
	{
		Deserialize(ref stream, ref result);
		Deserialize(ref stream, ref boss_key);
		
		for(int i = 0 ; i < 100 ; ++i)
		{
			_world_boss_rank_infos[i] = new WorldBossRankInfo();
			_world_boss_rank_infos[i].Deserialize(ref stream);
		}
	}
}

/// <summary>
/// Reads world boss status: first the WorldBossInfo block, then max_damage, current_ranking,
/// complete_reward and max_ranking, in that wire order, which differs from the field declaration
/// order. complete_reward stays true until read.
/// </summary>
public class fcPacket_GetWorldBossInfoAck : fcPacketBase_Ack
{
	public int max_damage = 0;
	public int current_ranking = 0;
	public int max_ranking = 0;
	public WorldBossInfo world_boss_info = new WorldBossInfo();
	public bool complete_reward = true;
	
	public fcPacket_GetWorldBossInfoAck()
	{
	}
	
	public override fcPacketType type { get { return fcPacketType.Packet_GetWorldBossInfoAck; } } 
	protected override void	_ByteToPacket( ref fcByteStream stream )
	{
		world_boss_info.Deserialize(ref stream);
		Deserialize(ref stream, ref max_damage);
		Deserialize(ref stream, ref current_ranking);
		Deserialize(ref stream, ref complete_reward);
		Deserialize(ref stream, ref max_ranking);
	}
}

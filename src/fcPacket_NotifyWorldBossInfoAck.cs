/// <summary>
/// Reads a bool flag into the private send_all_player first, then the WorldBossInfo block; the flag
/// must be read first to stay aligned with the stream.
/// </summary>
public class fcPacket_NotifyWorldBossInfoAck : fcPacketBase_Ack
{
	private bool send_all_player = false;
	public WorldBossInfo world_boss_info = new WorldBossInfo();
	public fcPacket_NotifyWorldBossInfoAck()
	{
	}
	
	public override fcPacketType type { get { return fcPacketType.Packet_NotifyWorldBossInfoAck; } } 
	protected override void	_ByteToPacket( ref fcByteStream stream )
	{
		Deserialize(ref stream, ref send_all_player);
		world_boss_info.Deserialize(ref stream);
	}
}

/// <summary>
/// Reads the world boss power-up notice: an int berserk step, then a float score, in that order.
/// </summary>
public class fcPacket_NotifyWorldBossPowerUpAck : fcPacketBase_Ack
{
	public int berserk_step = 0;
	public float world_boss_score = 0f;
	
	public fcPacket_NotifyWorldBossPowerUpAck()
	{
	}
	
	public override fcPacketType type { get { return fcPacketType.Packet_NotifyWorldBossPowerUpAck; } } 
	protected override void	_ByteToPacket( ref fcByteStream stream )
	{
		Deserialize(ref stream, ref berserk_step);
		Deserialize(ref stream, ref world_boss_score);
	}
}

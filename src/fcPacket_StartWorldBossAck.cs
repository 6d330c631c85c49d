/// <summary>
/// Reads the world boss start reply in wire order: result byte, ushort stage key, battle speed
/// byte, int berserk step and float score; changing this order would misread every later field.
/// </summary>
public class fcPacket_StartWorldBossAck : fcPacketBase_Ack
{
	public byte result = 0;
	public ushort stage_key = 0;
	public byte battle_speed_type = 0;
	public int berserk_step = 0;
	public float world_boss_score = 0f;
	
	public fcPacket_StartWorldBossAck()
	{
	}
	
	public override fcPacketType type { get { return fcPacketType.Packet_StartWorldBossAck; } } 
	protected override void	_ByteToPacket( ref fcByteStream stream )
	{
		Deserialize(ref stream, ref result);
		Deserialize(ref stream, ref stage_key);
		Deserialize(ref stream, ref battle_speed_type);
		Deserialize(ref stream, ref berserk_step);
		Deserialize(ref stream, ref world_boss_score);
	}
}

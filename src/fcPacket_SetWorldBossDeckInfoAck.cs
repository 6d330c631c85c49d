/// <summary>
/// Reads a single result byte as the reply to a world boss deck update.
/// </summary>
public class fcPacket_SetWorldBossDeckInfoAck : fcPacketBase_Ack
{
	public byte result = 0;
	
	public fcPacket_SetWorldBossDeckInfoAck()
	{
	}
	
	public override fcPacketType type { get { return fcPacketType.Packet_SetWorldBossDeckInfoAck; } } 
	protected override void	_ByteToPacket( ref fcByteStream stream )
	{
		Deserialize(ref stream, ref result);
	}
}

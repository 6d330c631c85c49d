/// <summary>
/// Reads the world boss deck as an array of ten hero numbers, the same size the deck request sends.
/// </summary>
public class fcPacket_GetWorldBossDeckInfoAck : fcPacketBase_Ack
{
	public ulong[] hero_no_list = new ulong[10];
	
	public fcPacket_GetWorldBossDeckInfoAck()
	{
	}
	
	public override fcPacketType type { get { return fcPacketType.Packet_GetWorldBossDeckInfoAck; } } 
	protected override void	_ByteToPacket( ref fcByteStream stream )
	{
		Deserialize(ref stream, ref hero_no_list);
	}
}

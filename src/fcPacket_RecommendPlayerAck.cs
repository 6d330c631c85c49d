/// <summary>
/// Reads one result byte as the whole reply to a player recommendation request.
/// </summary>
public class fcPacket_RecommendPlayerAck : fcPacketBase_Ack
{
    public byte result = 0;
    
	public fcPacket_RecommendPlayerAck()
	{
	}
	
	public override fcPacketType type { get { return fcPacketType.Packet_RecommendPlayerAck; } }
	protected override void	_ByteToPacket( ref fcByteStream stream )
	{
		Deserialize(ref stream, ref result );
	}
}

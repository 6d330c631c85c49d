/// <summary>
/// Reads the result byte, then the index byte, of the recommend reward reply.
/// </summary>
public class fcPacket_ReceiveRecommendRewardAck : fcPacketBase_Ack
{
    public byte result = 0;
    public byte index = 0;
	public fcPacket_ReceiveRecommendRewardAck()
	{
	}
	
	public override fcPacketType type { get { return fcPacketType.Packet_ReceiveRecommendRewardAck; } } 
	protected override void	_ByteToPacket( ref fcByteStream stream )
	{
		Deserialize(ref stream, ref result);
		Deserialize(ref stream, ref index);
	}
}

/// <summary>
/// Reads a result byte and then an int key; the key is four bytes wide, unlike the byte-sized
/// result.
/// </summary>
public class fcPacket_ReceiveSpamInviteRewardAck : fcPacketBase_Ack
{
    public byte result = 0;
    public int key = 0;
	public fcPacket_ReceiveSpamInviteRewardAck()
	{
	}
	
	public override fcPacketType type { get { return fcPacketType.Packet_ReceiveSpamInviteRewardAck; } } 
	protected override void	_ByteToPacket( ref fcByteStream stream )
	{
		Deserialize(ref stream, ref result);
		Deserialize(ref stream, ref key);
	}
}

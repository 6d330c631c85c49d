/// <summary>
/// Reads two bytes from the invite event reward reply, the result first and then the step.
/// </summary>
public class fcPacket_ReceiveKakaoInviteEventRewardAck : fcPacketBase_Ack
{
	public byte result = 0;
	public byte step = 0;
	
	public fcPacket_ReceiveKakaoInviteEventRewardAck()
	{
	}
	
	public override fcPacketType type { get { return fcPacketType.Packet_ReceiveKakaoInviteEventRewardAck; } } 
	protected override void	_ByteToPacket( ref fcByteStream stream )
	{
		Deserialize(ref stream, ref result);
		Deserialize(ref stream, ref step);
	}
}

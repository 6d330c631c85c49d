/// <summary>
/// Reads the invite event reward flags: Deserialize fills the four-element is_rewarded array, one
/// flag per entry.
/// </summary>
public class fcPacket_GetKakaoInviteEventRewardInfoAck : fcPacketBase_Ack
{
	public bool[] is_rewarded = new bool[4];
	
	public fcPacket_GetKakaoInviteEventRewardInfoAck()
	{
	}
	
	public override fcPacketType type { get { return fcPacketType.Packet_GetKakaoInviteEventRewardInfoAck; } } 
	protected override void	_ByteToPacket( ref fcByteStream stream )
	{
		Deserialize(ref stream, ref is_rewarded);
	}
}

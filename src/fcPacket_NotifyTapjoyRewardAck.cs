/// <summary>
/// Reads a single ulong player number from the reward notification; nothing else is in the body.
/// </summary>
public class fcPacket_NotifyTapjoyRewardAck : fcPacketBase_Ack
{
	public ulong player_no = 0;
	public fcPacket_NotifyTapjoyRewardAck()
	{
	}
	
	public override fcPacketType type { get { return fcPacketType.Packet_NotifyTapjoyRewardAck; } } 
	protected override void	_ByteToPacket( ref fcByteStream stream )
	{
		Deserialize(ref stream, ref player_no);
	}
}

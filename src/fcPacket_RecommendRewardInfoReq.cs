/// <summary>
/// Request for recommend reward info; it has no fields, so no body bytes are written.
/// </summary>
public class fcPacket_RecommendRewardInfoReq : fcPacketBase_Req
{
	public fcPacket_RecommendRewardInfoReq()
	{
	}
	
	public override fcPacketType type { get { return fcPacketType.Packet_RecommendRewardInfoReq; } }
	protected override void	_PacketToByte( ref fcByteStream stream )
	{
	}
}

/// <summary>
/// Writes only the one-byte index field as the request body, so its range is 0 to 255.
/// </summary>
public class fcPacket_ReceiveRecommendRewardReq : fcPacketBase_Req
{
    public byte index = 0;
	public fcPacket_ReceiveRecommendRewardReq()
	{
	}
	
	public override fcPacketType type { get { return fcPacketType.Packet_ReceiveRecommendRewardReq; } }
	protected override void	_PacketToByte( ref fcByteStream stream )
	{
		Serialize(ref stream, index );
	}
}

/// <summary>
/// Writes the single step byte as the body; the caller sets step before the request is sent.
/// </summary>
public class fcPacket_ReceiveKakaoInviteEventRewardReq : fcPacketBase_Req
{
	public byte step = 0;
	public fcPacket_ReceiveKakaoInviteEventRewardReq()
	{
	}
	
	public override fcPacketType type { get { return fcPacketType.Packet_ReceiveKakaoInviteEventRewardReq; } }
	protected override void	_PacketToByte( ref fcByteStream stream )
	{
		Serialize(ref stream, step);
	}
}

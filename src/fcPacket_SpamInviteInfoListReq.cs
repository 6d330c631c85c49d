/// <summary>
/// Request for the spam invite info list; it has no fields, so no body bytes are written.
/// </summary>
public class fcPacket_SpamInviteInfoListReq : fcPacketBase_Req
{
	public fcPacket_SpamInviteInfoListReq()
	{
	}
	
	public override fcPacketType type { get { return fcPacketType.Packet_SpamInviteInfoListReq; } }
	protected override void	_PacketToByte( ref fcByteStream stream )
	{
	}
}

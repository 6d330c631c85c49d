/// <summary>
/// Request for the invite event list; it has no fields, so _PacketToByte writes no body bytes.
/// </summary>
public class fcPacket_GetKakaoInviteEventListReq : fcPacketBase_Req
{
	public fcPacket_GetKakaoInviteEventListReq()
	{
	}
	
	public override fcPacketType type { get { return fcPacketType.Packet_GetKakaoInviteEventListReq; } }
	protected override void	_PacketToByte( ref fcByteStream stream )
	{
	}
}

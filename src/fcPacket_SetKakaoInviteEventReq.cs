/// <summary>
/// Writes the whole 129-element provider_id char array as the body; the caller fills it before
/// sending.
/// </summary>
public class fcPacket_SetKakaoInviteEventReq : fcPacketBase_Req
{
	public char[] provider_id = new char[129];

	public fcPacket_SetKakaoInviteEventReq()
	{
	}
	
	public override fcPacketType type { get { return fcPacketType.Packet_SetKakaoInviteEventReq; } }
	protected override void	_PacketToByte( ref fcByteStream stream )
	{
    	Serialize(ref stream, provider_id );
	}
}

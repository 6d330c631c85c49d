/// <summary>
/// Reads the result byte, then one KakaoInviteEventInfo record into the instance created with the
/// packet; the two reads must stay in this order.
/// </summary>
public class fcPacket_SetKakaoInviteEventAck : fcPacketBase_Ack
{
	public byte result = 0;
	public KakaoInviteEventInfo kakao_invite_event_info = new KakaoInviteEventInfo();
	public fcPacket_SetKakaoInviteEventAck()
	{
	}
	
	public override fcPacketType type { get { return fcPacketType.Packet_SetKakaoInviteEventAck; } } 
	protected override void	_ByteToPacket( ref fcByteStream stream )
	{
		Deserialize(ref stream, ref result);
		kakao_invite_event_info.Deserialize(ref stream);
	}
}

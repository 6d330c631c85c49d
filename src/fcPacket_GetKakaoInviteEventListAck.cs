/// <summary>
/// Reads the invite event list reply: always ten KakaoInviteEventInfo records, each slot replaced
/// by a new object, then the count byte and relay_packet_state byte. All ten are read whatever the
/// count says, so the stream stays aligned.
/// </summary>
public class fcPacket_GetKakaoInviteEventListAck : fcPacketBase_Ack
{
	public byte kakao_invite_event_info_cnt = 0;
	public byte relay_packet_state = 0;
	public KakaoInviteEventInfo[] kakao_invite_event_info = new KakaoInviteEventInfo[10];
	public fcPacket_GetKakaoInviteEventListAck()
	{
	
	}
	
	public override fcPacketType type { get { return fcPacketType.Packet_GetKakaoInviteEventListAck; } } 
	protected override void	_ByteToPacket( ref fcByteStream stream )
	{
		for(int i = 0; i<kakao_invite_event_info.Length ;++i)
		{
			kakao_invite_event_info[i] = new KakaoInviteEventInfo();
			kakao_invite_event_info[i].Deserialize(ref stream);
		}
		
		Deserialize(ref stream, ref kakao_invite_event_info_cnt);
		Deserialize(ref stream, ref relay_packet_state);
	}
}

/// <summary>
/// Reads always five SpamInviteInfo records, then the count byte and relay_packet_state byte. All
/// five slots are replaced with new objects whatever the count, and relay_packet_state stays 1
/// until read.
/// </summary>
public class fcPacket_SpamInviteInfoListAck : fcPacketBase_Ack
{
    public byte spam_invite_info_cnt = 0;
    public SpamInviteInfo[] spam_invite_info = new SpamInviteInfo[5];
    public byte relay_packet_state = 1;
	public fcPacket_SpamInviteInfoListAck()
	{
	}
	
	public override fcPacketType type { get { return fcPacketType.Packet_SpamInviteInfoListAck; } } 
	protected override void	_ByteToPacket( ref fcByteStream stream )
	{
		for (byte i = 0 ; i < 5 ; ++i )
		{
			spam_invite_info[i] = new SpamInviteInfo(); 
			spam_invite_info[i].Deserialize(ref stream);
		}

		Deserialize(ref stream, ref spam_invite_info_cnt );
		Deserialize(ref stream, ref relay_packet_state);
	}
}

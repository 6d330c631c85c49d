/// <summary>
/// Reads the result byte and then one SpamInviteInfo record into the instance allocated with the
/// packet.
/// </summary>
public class fcPacket_UpdateSpamInviteInfoAck : fcPacketBase_Ack
{
    public byte result = 0;
    public SpamInviteInfo spam_invite_info = new SpamInviteInfo();
	public fcPacket_UpdateSpamInviteInfoAck()
	{
	}
	
	public override fcPacketType type { get { return fcPacketType.Packet_UpdateSpamInviteInfoAck; } } 
	protected override void	_ByteToPacket( ref fcByteStream stream )
	{
		Deserialize(ref stream, ref result);
		spam_invite_info.Deserialize(ref stream);
	}
}

/// <summary>
/// Writes the int key followed by the add_value byte; add_value is a byte, so it can only carry 0
/// to 255.
/// </summary>
public class fcPacket_UpdateSpamInviteInfoReq : fcPacketBase_Req
{
    public int key = 0;
    public byte add_value = 0;
	public fcPacket_UpdateSpamInviteInfoReq()
	{
	}
	
	public override fcPacketType type { get { return fcPacketType.Packet_UpdateSpamInviteInfoReq; } }
	protected override void	_PacketToByte( ref fcByteStream stream )
	{
		Serialize(ref stream, key);
		Serialize(ref stream, add_value );
	}
}

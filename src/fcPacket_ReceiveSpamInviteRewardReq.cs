/// <summary>
/// Writes the int key as the only body field of this request.
/// </summary>
public class fcPacket_ReceiveSpamInviteRewardReq : fcPacketBase_Req
{
    public int key = 0;
	public fcPacket_ReceiveSpamInviteRewardReq()
	{
	}
	
	public override fcPacketType type { get { return fcPacketType.Packet_ReceiveSpamInviteRewardReq; } }
	protected override void	_PacketToByte( ref fcByteStream stream )
	{
		Serialize(ref stream, key);
	}
}

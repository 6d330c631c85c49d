/// <summary>
/// Writes the ten-element hero_no_list array as the body; the caller fills all ten entries before
/// sending.
/// </summary>
public class fcPacket_SetWorldBossDeckInfoReq : fcPacketBase_Req
{
	public ulong[] hero_no_list = new ulong[10];
	
	public fcPacket_SetWorldBossDeckInfoReq()
	{
	}
	
	public override fcPacketType type { get { return fcPacketType.Packet_SetWorldBossDeckInfoReq; } }
	protected override void	_PacketToByte( ref fcByteStream stream )
	{
		Serialize(ref stream, hero_no_list);
	}
}

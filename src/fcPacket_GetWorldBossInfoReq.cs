/// <summary>
/// Request for world boss info; it has no fields, so no body bytes are written.
/// </summary>
internal class fcPacket_GetWorldBossInfoReq : fcPacketBase_Req
{
	public fcPacket_GetWorldBossInfoReq()
	{
	}
	
	public override fcPacketType type { get { return fcPacketType.Packet_GetWorldBossInfoReq; } }
	protected override void	_PacketToByte( ref fcByteStream stream )
	{
	}
}

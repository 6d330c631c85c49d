/// <summary>
/// Request for world boss ranking; it has no fields, so _PacketToByte writes no body bytes.
/// </summary>
internal class fcPacket_GetWorldBossRankReq : fcPacketBase_Req
{
	public fcPacket_GetWorldBossRankReq()
	{
	}
	
	public override fcPacketType type { get { return fcPacketType.Packet_GetWorldBossRankReq; } }
	protected override void	_PacketToByte( ref fcByteStream stream )
	{
	}
}

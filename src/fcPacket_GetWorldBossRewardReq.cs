/// <summary>
/// Request for the world boss reward; it has no fields, so no body bytes are written.
/// </summary>
internal class fcPacket_GetWorldBossRewardReq : fcPacketBase_Req
{
	public fcPacket_GetWorldBossRewardReq()
	{
	}
	
	public override fcPacketType type { get { return fcPacketType.Packet_GetWorldBossRewardReq; } }
	protected override void	_PacketToByte( ref fcByteStream stream )
	{
	}
}

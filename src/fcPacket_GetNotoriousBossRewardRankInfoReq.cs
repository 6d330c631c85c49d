/// <summary>
/// Internal request that writes no payload fields, like the damage rank request, and differs from
/// it only in its type value.
/// </summary>
internal class fcPacket_GetNotoriousBossRewardRankInfoReq : fcPacketBase_Req
{
    public fcPacket_GetNotoriousBossRewardRankInfoReq() { }

    public override fcPacketType type { get { return fcPacketType.Packet_GetNotoriousBossRewardRankInfoReq; } }

    protected override void _PacketToByte(ref fcByteStream stream) { }
}

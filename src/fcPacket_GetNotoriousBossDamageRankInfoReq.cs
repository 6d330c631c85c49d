/// <summary>
/// Internal request that writes no payload fields; its type value is its only distinguishing
/// member.
/// </summary>
internal class fcPacket_GetNotoriousBossDamageRankInfoReq : fcPacketBase_Req
{
    public fcPacket_GetNotoriousBossDamageRankInfoReq() { }

    public override fcPacketType type { get { return fcPacketType.Packet_GetNotoriousBossDamageRankInfoReq; } }

    protected override void _PacketToByte(ref fcByteStream stream) { }
}

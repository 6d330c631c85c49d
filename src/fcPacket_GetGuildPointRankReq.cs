/// <summary>
/// Internal request whose only payload is player_no. Code in this assembly must set it before
/// sending, or zero is written.
/// </summary>
internal class fcPacket_GetGuildPointRankReq : fcPacketBase_Req
{
    public ulong player_no;
    public fcPacket_GetGuildPointRankReq() { }

    public override fcPacketType type { get { return fcPacketType.Packet_GetGuildPointRankReq; } }

    protected override void _PacketToByte(ref fcByteStream stream)
    {
        Serialize(ref stream, player_no);
    }
}

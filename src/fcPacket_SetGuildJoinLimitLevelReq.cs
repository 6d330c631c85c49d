/// <summary>
/// Internal request writing player_no, guild_no and limit_level in order. limit_level is a byte, so
/// values above 255 cannot be sent.
/// </summary>
internal class fcPacket_SetGuildJoinLimitLevelReq : fcPacketBase_Req
{
    public ulong player_no;
    public long guild_no;
    public byte limit_level;

    public fcPacket_SetGuildJoinLimitLevelReq() { }

    public override fcPacketType type { get { return fcPacketType.Packet_SetGuildJoinLimitLevelReq; } }

    protected override void _PacketToByte(ref fcByteStream stream)
    {
        Serialize(ref stream, player_no);
        Serialize(ref stream, guild_no);
        Serialize(ref stream, limit_level);
    }
}

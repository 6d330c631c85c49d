/// <summary>
/// Request for a guild's battle summary, writing player, guild, gameplay and world numbers in that
/// order. fcPacket_GetGuildBattleGuildInfoAck reads back player, guild and gameplay but has no
/// world field.
/// </summary>
public class fcPacket_GetGuildBattleGuildInfoReq : fcPacketBase_Req
{
    public ulong _player_no;
    public long _guild_no;
    public short _gameplay;
    public short _world_no;

    public fcPacket_GetGuildBattleGuildInfoReq() { }
    public override fcPacketType type { get { return fcPacketType.Packet_GetGuildBattleGuildInfoReq; } }

    protected override void _PacketToByte(ref fcByteStream stream)
    {
        Serialize(ref stream, _player_no);
        Serialize(ref stream, _guild_no);
        Serialize(ref stream, _gameplay);
        Serialize(ref stream, _world_no);
    }
}

/// <summary>
/// Pairs a match state request with its reply. The request writes player, guild and gameplay
/// numbers. The reply reads the same three back, followed by an int _guild_match_state. A change to
/// either layout must be mirrored on the other side of the wire.
/// </summary>
public class fcPacket_GuildBattleMatchStateReq : fcPacketBase_Req
{
    public ulong _player_no;                                                      // 플레이어 번호
    public long _guild_no;
    public short _gameplay_no;                                                   //문명

    public fcPacket_GuildBattleMatchStateReq() { }
    public override fcPacketType type { get { return fcPacketType.Packet_GuildBattleMatchStateReq; } }

    protected override void _PacketToByte(ref fcByteStream stream)
    {
        Serialize(ref stream, _player_no);
        Serialize(ref stream, _guild_no);
        Serialize(ref stream, _gameplay_no);
    }
}
//응답 PACK
public class fcPacket_GuildBattleMatchStateAck : fcPacketBase_Ack
{
    public ulong _player_no;                                                      // 플레이어 번호
    public long _guild_no;
    public short _gameplay_no;                                                   //문명
    /// <summary>
    /// Read last, after the three echoed identifiers; this class defines no mapping for its values.
    /// </summary>
    public int _guild_match_state;

    public fcPacket_GuildBattleMatchStateAck() { }
    public override fcPacketType type { get { return fcPacketType.Packet_GuildBattleMatchStateAck; } }

    /// <summary>
    /// Reads in declaration order; the first three fields have the same types and order that the
    /// request writes.
    /// </summary>
    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref _player_no);
        Deserialize(ref stream, ref _guild_no);
        Deserialize(ref stream, ref _gameplay_no);
        Deserialize(ref stream, ref _guild_match_state);
    }
}

/// <summary>
/// Decodes a guild's battle summary: three identifiers, the battle points, and the win and loss
/// counts.
/// </summary>
public class fcPacket_GetGuildBattleGuildInfoAck : fcPacketBase_Ack
{
    public ulong _player_no;
    public long _guild_no;
    public short _gameplay;

    public long _battle_point;
    public byte _win_count;
    public byte _lose_count;

    public fcPacket_GetGuildBattleGuildInfoAck() { }
    public override fcPacketType type { get { return fcPacketType.Packet_GetGuildBattleGuildInfoAck; } }

    /// <summary>
    /// Six reads in declaration order. Because the win and loss counts are bytes, each holds 0 to
    /// 255.
    /// </summary>
    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref _player_no);
        Deserialize(ref stream, ref _guild_no);
        Deserialize(ref stream, ref _gameplay);
        Deserialize(ref stream, ref _battle_point);
        Deserialize(ref stream, ref _win_count);
        Deserialize(ref stream, ref _lose_count);
    }
}

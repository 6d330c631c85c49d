/// <summary>
/// Decodes a rank change notice: the identifiers, then the rank before and after, both ints, read
/// in that order.
/// </summary>
public class fcPacket_GuildBattleRankSwapAck : fcPacketBase_Ack
{
    public ulong _player_no;
    public long _guild_no;
    public short _gameplay_no;

    public int _before_rank;
    public int _after_rank;
    public fcPacket_GuildBattleRankSwapAck() { }
    public override fcPacketType type { get { return fcPacketType.Packet_GuildBattleRankSwapAck; } }

    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref _player_no);
        Deserialize(ref stream, ref _guild_no);
        Deserialize(ref stream, ref _gameplay_no);
        // _before_rank is read ahead of _after_rank; swapping these reads would silently invert
        // the change.
        Deserialize(ref stream, ref _before_rank);
        Deserialize(ref stream, ref _after_rank);
    }
}

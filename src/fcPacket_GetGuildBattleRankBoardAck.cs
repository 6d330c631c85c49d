/// <summary>
/// Decodes a rank board reply: three identifying fields, then exactly 100 rank entries. Each entry
/// is a fresh fcGuildBattleRankBoard that decodes itself.
/// </summary>
public class fcPacket_GetGuildBattleRankBoardAck : fcPacketBase_Ack
{
    public ulong _player_no;
    public long _guild_no;
    public short _gameplay;

    public fcGuildBattleRankBoard[] _guild_battle_rank_board = new fcGuildBattleRankBoard[100];

    public fcPacket_GetGuildBattleRankBoardAck() { }
    public override fcPacketType type { get { return fcPacketType.Packet_GetGuildBattleRankBoardAck; } }

    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref _player_no);
        Deserialize(ref stream, ref _guild_no);
        Deserialize(ref stream, ref _gameplay);

        // The 100 bound duplicates the array size, so both must change together. The sender must
        // always supply all 100 entries, since no count precedes them.
        for (int i = 0; i < 100; ++i)
        {
            _guild_battle_rank_board[i] = new fcGuildBattleRankBoard();
            _guild_battle_rank_board[i].Deserialize(ref stream);
        }
    }
}

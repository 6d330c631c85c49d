/// <summary>
/// Decodes the season reward ranking. It reads the identifiers, the _complete_reward flag and the
/// guild's rank, then 100 fcGuildBattleRankBoard entries that each decode themselves.
/// </summary>
public class fcPacket_GetGuildBattleSeasonRewardRankAck : fcPacketBase_Ack
{
    public ulong _player_no;
    public long _guild_no;
    public short _gameplay;

    public bool _complete_reward;
    public int _guild_rank;

    public fcGuildBattleRankBoard[] _guild_battle_rank_board = new fcGuildBattleRankBoard[100];

    public fcPacket_GetGuildBattleSeasonRewardRankAck() { }
    public override fcPacketType type { get { return fcPacketType.Packet_GetGuildBattleSeasonRewardRankAck; } }

    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref _player_no);
        Deserialize(ref stream, ref _guild_no);
        Deserialize(ref stream, ref _gameplay);
        Deserialize(ref stream, ref _complete_reward);
        Deserialize(ref stream, ref _guild_rank);

        // Same fixed 100-entry layout as the rank board reply. The scalar header here is two
        // fields longer, so the entries start later in the stream.
        for (int i = 0; i < 100; ++i)
        {
            _guild_battle_rank_board[i] = new fcGuildBattleRankBoard();
            _guild_battle_rank_board[i].Deserialize(ref stream);
        }
    }
}

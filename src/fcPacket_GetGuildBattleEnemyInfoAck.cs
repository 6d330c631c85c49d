/// <summary>
/// Decodes an enemy lookup reply. It reads the requested player's identity and result, then the
/// enemy's number and battle flag, then a deck object that decodes itself, and finally a 6-by-81
/// byte grid.
/// </summary>
public class fcPacket_GetGuildBattleEnemyInfoAck : fcPacketBase_Ack
{
    //요청 당한자
    public ulong _player_no;
    public long _guild_no;
    public short _gameplay_no;
    public short _world_no;

    public byte _result;     // fcGlobal.STAGE_RESULT_INFO

    //요청한 상대방
    public ulong _enemy_player_no;
    public bool _enemy_is_playing_battle;
    public fcGuildBattleEnemyDeck _guild_battle_enemy_deck = new fcGuildBattleEnemyDeck();
    /// <summary>
    /// These dimensions must stay in step with the 6 and 81 loop bounds in _ByteToPacket, which
    /// hard-code them rather than reading GetLength.
    /// </summary>
    public byte[,] trantPoint = new byte[6, 81];

    public fcPacket_GetGuildBattleEnemyInfoAck() { }
    public override fcPacketType type { get { return fcPacketType.Packet_GetGuildBattleEnemyInfoAck; } }

    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref _player_no);
        Deserialize(ref stream, ref _guild_no);
        Deserialize(ref stream, ref _gameplay_no);
        Deserialize(ref stream, ref _world_no);
        Deserialize(ref stream, ref _result);

        Deserialize(ref stream, ref _enemy_player_no);
        Deserialize(ref stream, ref _enemy_is_playing_battle);
        _guild_battle_enemy_deck.Deserialize(ref stream);

        // Reads 6 × 81 = 486 values row by row: trantPoint[0,0..80] first, then row 1, and so on.
        // The sender must lay out the grid in the same row-major order.
        for (int arr1D = 0; arr1D < 6; ++arr1D)
        {
            for (int arr2D = 0; arr2D < 81; ++arr2D)
            {
                // Each cell is cleared to 0 just before its read.
                trantPoint[arr1D, arr2D] = 0;
                Deserialize(ref stream, ref trantPoint[arr1D, arr2D]);
            }
        }
    }
}

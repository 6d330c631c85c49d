/// <summary>
/// Decodes the guild battle enemy list. It reads both guilds' points, names and world numbers, the
/// win and loss tallies, and the reward and time fields, then exactly 20 enemy entries that each
/// decode themselves.
/// </summary>
public class fcPacket_GetGuildBattleEnemyListAck : fcPacketBase_Ack
{
    public ulong _player_no;
    public long _guild_no;                                                     
    public short _gameplay_no; 
                                                         
    public bool _is_playing_battle;                                        

    public long _guild_Battle_point;

    /// <summary>
    /// Allocated with 25 chars before decoding; the array is handed by ref to Deserialize.
    /// </summary>
    public char[] _guild_name = new char[25]; 

    public short _world_no;         // 본인 guild가 속한 월드 번호
    public long _target_guild_Battle_point;
    public char[] _target_guild_name = new char[25];                               

    public short _target_world_no;     // 타겟 guild가 속한 월드 번호

    public int _guild_battle_count;
    public byte _win_count;
    public byte _lose_count;
    public byte _enemy_win_count;
    public byte _enemy_lose_count;

    public bool _complete_reward;
    public long _battle_finish_time_sec;
    public long _reward_finish_time_sec;

    public fcGuildBattleEnemyInfo[] _battle_userInfo = new fcGuildBattleEnemyInfo[20];

    public fcPacket_GetGuildBattleEnemyListAck() { }
    public override fcPacketType type { get { return fcPacketType.Packet_GetGuildBattleEnemyListAck; } }

    /// <summary>
    /// Reads the header fields in the exact order listed. Own and target values (points, name,
    /// world) are interleaved rather than grouped by type. Any change here must be mirrored by the
    /// sender.
    /// </summary>
    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref _player_no);
        Deserialize(ref stream, ref _guild_no);
        Deserialize(ref stream, ref _gameplay_no);
        Deserialize(ref stream, ref _is_playing_battle);
        Deserialize(ref stream, ref _guild_Battle_point);
        Deserialize(ref stream, ref _guild_name);       
        Deserialize(ref stream, ref _world_no);      
        Deserialize(ref stream, ref _target_guild_Battle_point);
        Deserialize(ref stream, ref _target_guild_name);
        Deserialize(ref stream, ref _target_world_no);       
        Deserialize(ref stream, ref _guild_battle_count);
        Deserialize(ref stream, ref _win_count);
        Deserialize(ref stream, ref _lose_count);
        Deserialize(ref stream, ref _enemy_win_count);
        Deserialize(ref stream, ref _enemy_lose_count);
        Deserialize(ref stream, ref _complete_reward);
        Deserialize(ref stream, ref _battle_finish_time_sec);
        Deserialize(ref stream, ref _reward_finish_time_sec);
        // Always decodes all 20 slots into fresh objects, replacing whatever the array held. No
        // count is read, so the list length on the wire is fixed at 20.
        for (int i = 0; i < 20; ++i)
        {
            _battle_userInfo[i] = new fcGuildBattleEnemyInfo();
            _battle_userInfo[i].Deserialize(ref stream);
        }
    }
}

/// <summary>
/// Decodes the season state: the identifiers, an int state code, and the season's start and finish
/// times as 64-bit values, read in that order.
/// </summary>
public class fcPacket_GuildBattleSeasonStateAck : fcPacketBase_Ack
{
    public ulong _player_no;                                                      // 플레이어 번호
    public long _guild_no;
    public short _gameplay;

    public int _guild_battle_season_state;
    public long _start_season_time_sec;
    public long _finish_season_time_sec;

    public fcPacket_GuildBattleSeasonStateAck() { }
    public override fcPacketType type { get { return fcPacketType.Packet_GuildBattleSeasonStateAck; } }

    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref _player_no);
        Deserialize(ref stream, ref _guild_no);
        Deserialize(ref stream, ref _gameplay);
        // The state is read before the two times, and the start time precedes the finish time on
        // the wire.
        Deserialize(ref stream, ref _guild_battle_season_state);
        Deserialize(ref stream, ref _start_season_time_sec);
        Deserialize(ref stream, ref _finish_season_time_sec);
    }
}

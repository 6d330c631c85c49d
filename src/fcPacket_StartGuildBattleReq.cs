/// <summary>
/// Pairs the battle start request with its reply. The request writes the identifiers, the enemy
/// player number, a speed type byte and the deck point. The reply reads a result byte, a stage key,
/// two float spawn wait times, the echoed speed type and a battle count.
/// </summary>
public class fcPacket_StartGuildBattleReq : fcPacketBase_Req
{
    public ulong _player_no;
    public long _guild_no;
    public short _gameplay_no;

    public ulong enemy_player_no;
    /// <summary>
    /// A single byte, so speed types range 0 to 255; the reply carries its own battle_speed_type
    /// byte.
    /// </summary>
    public byte battle_speed_type;
    public int guild_battle_deck_point;

    public fcPacket_StartGuildBattleReq() { }
    public override fcPacketType type { get { return fcPacketType.Packet_StartGuildBattleReq; } }

    protected override void _PacketToByte(ref fcByteStream stream)
    {
        Serialize(ref stream, _player_no);
        Serialize(ref stream, _guild_no);
        Serialize(ref stream, _gameplay_no);
        Serialize(ref stream, enemy_player_no);
        Serialize(ref stream, battle_speed_type);
        Serialize(ref stream, guild_battle_deck_point);
    }
}
//응답 PACK
public class fcPacket_StartGuildBattleAck : fcPacketBase_Ack
{
    public byte _result;     // fcGlobal.STAGE_RESULT_INFO
    public ushort stage_key;
    public float player_spawn_wait_time_sec;
    public float enemy_spawn_wait_time_sec;
    public byte battle_speed_type;
    public int guild_battle_cnt;

    public fcPacket_StartGuildBattleAck() { }
    public override fcPacketType type { get { return fcPacketType.Packet_StartGuildBattleAck; } }

    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        // Reads in declaration order. The two floats sit between the stage key and the speed type,
        // so sender and reader must agree on their encoding as well.
        Deserialize(ref stream, ref _result);
        Deserialize(ref stream, ref stage_key);
        Deserialize(ref stream, ref player_spawn_wait_time_sec);
        Deserialize(ref stream, ref enemy_spawn_wait_time_sec);
        Deserialize(ref stream, ref battle_speed_type);
        Deserialize(ref stream, ref guild_battle_cnt);
    }
}

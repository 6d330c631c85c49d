/// <summary>
/// Pairs the match registration request with its reply. The request writes the identifiers, the Elo
/// point, the gameplay and world numbers, then the name and the level. The reply reads a result
/// byte first, then echoes the player, guild and gameplay numbers.
/// </summary>
public class fcPacket_RegisterGuildBattleMatchReq : fcPacketBase_Req
{
    public ulong _player_no;                                                      // 플레이어 번호
    public long _guild_no;
    public int _elo_point;                                                   //엘로 포인트
    public short _gameplay_no;                                                   //문명
    public short _world_no;
    public int _guild_level;
    public char[] _guild_name = new char[25];

    public fcPacket_RegisterGuildBattleMatchReq() { }
    public override fcPacketType type { get { return fcPacketType.Packet_RegisterGuildBattleMatchReq; } }

    protected override void _PacketToByte(ref fcByteStream stream)
    {
        Serialize(ref stream, _player_no);
        Serialize(ref stream, _guild_no);
        Serialize(ref stream, _elo_point);
        Serialize(ref stream, _gameplay_no);
        Serialize(ref stream, _world_no);
        // The name is written before _guild_level even though the level is declared first; the
        // server reads in this write order.
        Serialize(ref stream, _guild_name);
        Serialize(ref stream, _guild_level);
    }
}
//응답 PACK
public class fcPacket_RegisterGuildBattleMatchAck : fcPacketBase_Ack
{
    public byte _result; // fcGlobal::STAGE_RESULT_INFO  
    public ulong _player_no;              
    public long _guild_no;                                 
    public short _gameplay_no;        

    public fcPacket_RegisterGuildBattleMatchAck() { }
    public override fcPacketType type { get { return fcPacketType.Packet_RegisterGuildBattleMatchAck; } }

    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        // The result comes before the echoed identifiers, the same four-field layout as the
        // unregister reply.
        Deserialize(ref stream, ref _result);
        Deserialize(ref stream, ref _player_no);
        Deserialize(ref stream, ref _guild_no);
        Deserialize(ref stream, ref _gameplay_no);
    }
}

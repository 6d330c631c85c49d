/// <summary>
/// Pairs the match unregistration request with its reply. The request writes player, guild and
/// gameplay numbers; the reply reads a result byte, then the same three identifiers.
/// </summary>
public class fcPacket_UnregisterGuildBattleMatchReq : fcPacketBase_Req
{
    public ulong _player_no;                                                      // 플레이어 번호
    public long _guild_no;
    public short _gameplay_no;                                                   //문명

    public fcPacket_UnregisterGuildBattleMatchReq() { }
    public override fcPacketType type { get { return fcPacketType.Packet_UnregisterGuildBattleMatchReq; } }

    protected override void _PacketToByte(ref fcByteStream stream)
    {
        Serialize(ref stream, _player_no);
        Serialize(ref stream, _guild_no);
        Serialize(ref stream, _gameplay_no);
    }
}
//응답 PACK
public class fcPacket_UnregisterGuildBattleMatchAck : fcPacketBase_Ack
{
    public byte _result; // fcGlobal::STAGE_RESULT_INFO 
    public ulong _player_no;                                                      // 플레이어 번호
    public long _guild_no;
    public short _gameplay_no;                                                   //문명

    public fcPacket_UnregisterGuildBattleMatchAck() { }
    public override fcPacketType type { get { return fcPacketType.Packet_UnregisterGuildBattleMatchAck; } }

    /// <summary>
    /// Same four-field layout as the registration reply, with the result first. A change to this
    /// layout must touch both readers.
    /// </summary>
    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref _result);
        Deserialize(ref stream, ref _player_no);
        Deserialize(ref stream, ref _guild_no);
        Deserialize(ref stream, ref _gameplay_no);
    }
}

/// <summary>
/// Season state request writing player, guild and gameplay numbers in that order.
/// fcPacket_GuildBattleSeasonStateAck reads the same three back first.
/// </summary>
public class fcPacket_GuildBattleSeasonStateReq : fcPacketBase_Req
{
    public ulong _player_no;                                                      // 플레이어 번호
    public long _guild_no;
    public short _gameplay;

    public fcPacket_GuildBattleSeasonStateReq() { }
    public override fcPacketType type { get { return fcPacketType.Packet_GuildBattleSeasonStateReq; } }

    protected override void _PacketToByte(ref fcByteStream stream)
    {
        Serialize(ref stream, _player_no);
        Serialize(ref stream, _guild_no);
        Serialize(ref stream, _gameplay);
    }
}

/// <summary>
/// Season reward rank request that writes the identifiers, the world number and the
/// _complete_reward flag, in that order. fcPacket_GetGuildBattleSeasonRewardRankAck reads the flag
/// back right after its three identifiers.
/// </summary>
public class fcPacket_GetGuildBattleSeasonRewardRankReq : fcPacketBase_Req
{
    public ulong _player_no;
    public long _guild_no;
    public short _gameplay;
    public short _world_no;
    public bool _complete_reward;

    public fcPacket_GetGuildBattleSeasonRewardRankReq() { }
    public override fcPacketType type { get { return fcPacketType.Packet_GetGuildBattleSeasonRewardRankReq; } }

    protected override void _PacketToByte(ref fcByteStream stream)
    {
        Serialize(ref stream, _player_no);
        Serialize(ref stream, _guild_no);
        Serialize(ref stream, _gameplay);
        Serialize(ref stream, _world_no);
        Serialize(ref stream, _complete_reward);
    }
}

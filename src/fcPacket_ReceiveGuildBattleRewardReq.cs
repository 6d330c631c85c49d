/// <summary>
/// Reward claim request writing player, guild and gameplay numbers in that order; unset fields go
/// out as zero.
/// </summary>
public class fcPacket_ReceiveGuildBattleRewardReq : fcPacketBase_Req
{
    public ulong _player_no;
    public long _guild_no;
    public short _gameplay;

    public fcPacket_ReceiveGuildBattleRewardReq() { }
    public override fcPacketType type { get { return fcPacketType.Packet_ReceiveGuildBattleRewardReq; } }

    protected override void _PacketToByte(ref fcByteStream stream)
    {
        Serialize(ref stream, _player_no);
        Serialize(ref stream, _guild_no);
        Serialize(ref stream, _gameplay);
    }
}

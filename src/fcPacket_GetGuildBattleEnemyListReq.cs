/// <summary>
/// Builds the enemy list request from the player, guild and gameplay numbers plus the
/// _complete_reward flag, written in declaration order. Unset fields go out as zero or false.
/// </summary>
public class fcPacket_GetGuildBattleEnemyListReq : fcPacketBase_Req
{
    public ulong _player_no;
    public long _guild_no;
    public short _gameplay_no;

    public bool _complete_reward;

    public fcPacket_GetGuildBattleEnemyListReq() { }
    public override fcPacketType type { get { return fcPacketType.Packet_GetGuildBattleEnemyListReq; } }

    protected override void _PacketToByte(ref fcByteStream stream)
    {
        Serialize(ref stream, _player_no);
        Serialize(ref stream, _guild_no);
        Serialize(ref stream, _gameplay_no);
        Serialize(ref stream, _complete_reward);
    }
}

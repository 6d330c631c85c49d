/// <summary>
/// Builds the request for an enemy's info. It writes the caller's player, guild, gameplay and world
/// numbers, then the enemy's player and guild numbers, in that order.
/// </summary>
public class fcPacket_GetGuildBattleEnemyInfoReq : fcPacketBase_Req
{
    public ulong _player_no;
    public long _guild_no;
    public short _gameplay_no;
    public short _world_no;

    public ulong _enemy_player_no;
    public long _enemy_guild_no;

    public fcPacket_GetGuildBattleEnemyInfoReq() { }
    public override fcPacketType type { get { return fcPacketType.Packet_GetGuildBattleEnemyInfoReq; } }

    /// <summary>
    /// The write order must match the server's read order. Any field left unset goes out as its
    /// default zero.
    /// </summary>
    protected override void _PacketToByte(ref fcByteStream stream)
    {
        Serialize(ref stream, _player_no);
        Serialize(ref stream, _guild_no);
        Serialize(ref stream, _gameplay_no);
        Serialize(ref stream, _world_no);
        Serialize(ref stream, _enemy_player_no);
        Serialize(ref stream, _enemy_guild_no);
    }
}

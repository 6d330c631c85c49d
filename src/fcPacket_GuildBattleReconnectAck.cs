/// <summary>
/// Decodes reconnect data: the enemy nickname and guild name as 21-char arrays, then an enemy deck
/// that decodes itself.
/// </summary>
public class fcPacket_GuildBattleReconnectAck : fcPacketBase_Ack
{
    public char[] _enemy_nick_name = new char[21];
    /// <summary>
    /// Both names start at 21 chars, shorter than the 25-char guild names in other guild battle
    /// packets.
    /// </summary>
    public char[] _enemy_guild_name = new char[21];
    public fcGuildBattleEnemyDeck _enemy_deck = new fcGuildBattleEnemyDeck();

    public fcPacket_GuildBattleReconnectAck() { }
    public override fcPacketType type { get { return fcPacketType.Packet_GuildBattleReconnectAck; } }

    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref _enemy_nick_name);
        Deserialize(ref stream, ref _enemy_guild_name);
        _enemy_deck.Deserialize(ref stream);
    }
}

/// <summary>
/// Decodes a boss guild rank reply. Unlike most replies here, the result byte comes first, followed
/// by player, guild, rank and rank user count.
/// </summary>
public class fcPacket_GetNotoriousBossGuildRankInfoAck : fcPacketBase_Ack
{
    public byte result;
    public ulong player_no = 0;              
    public long guild_no = 0;
    public int guild_rank = 0;
    public int guild_rank_user_count = 0;

    public fcPacket_GetNotoriousBossGuildRankInfoAck() { }

    public override fcPacketType type { get { return fcPacketType.Packet_GetNotoriousBossGuildRankInfoAck; } }

    protected override void _ByteToPacket(ref fcByteStream stream)
    {        
        // The result must be read first; moving this read would misalign every later field.
        Deserialize(ref stream, ref result);
        Deserialize(ref stream, ref player_no);
        Deserialize(ref stream, ref guild_no);
        Deserialize(ref stream, ref guild_rank);
        Deserialize(ref stream, ref guild_rank_user_count);
    }
}

/// <summary>
/// Decodes a boss damage ranking: the player's guild rank, exactly ten NotoriousBossDamageRankInfo
/// entries, then a byte count and a completion flag.
/// </summary>
public class fcPacket_GetNotoriousBossDamageRankInfoAck : fcPacketBase_Ack
{
    public int player_guild_rank = 0;            // 내 길드 순위
    public NotoriousBossDamageRankInfo[] info = new NotoriousBossDamageRankInfo[10];

    /// <summary>
    /// Read after the ten entries, so it does not limit how many are decoded; the loop always reads
    /// ten.
    /// </summary>
    public byte info_count;
    public bool send_complete = false;      // 99999 보상과 같은 가상 유저 보상을 보냈는지

    public fcPacket_GetNotoriousBossDamageRankInfoAck() { }

    public override fcPacketType type { get { return fcPacketType.Packet_GetNotoriousBossDamageRankInfoAck; } }

    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref player_guild_rank);

        for (int i = 0; i < 10; ++i)
        {
            info[i] = new NotoriousBossDamageRankInfo();
            info[i].Deserialize(ref stream);
        }

        Deserialize(ref stream, ref info_count);
        Deserialize(ref stream, ref send_complete);
    }
}

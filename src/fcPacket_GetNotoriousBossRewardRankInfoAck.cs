/// <summary>
/// Reward ranking reply with a fixed block of ten entries.
/// </summary>
public class fcPacket_GetNotoriousBossRewardRankInfoAck : fcPacketBase_Ack
{
    public int player_guild_rank = 0;            // 내 길드 순위
    public int player_guild_participant_cnt = 0; // 내 길드 보스 대미지 참여 횟수
    public NotoriousBossRewardRankInfo[] info = new NotoriousBossRewardRankInfo[10];

    /// <summary>
    /// Sent as a byte rather than a bool, per the existing note; the default of 2 stays until the
    /// stream overwrites it.
    /// </summary>
    public byte complete_reward = 2; // int bool 전송 방식으로 byte 사용
    public byte info_count;
    public bool send_complete = false;      // 99999 보상과 같은 가상 유저 보상을 보냈는지

    public fcPacket_GetNotoriousBossRewardRankInfoAck() { }

    public override fcPacketType type { get { return fcPacketType.Packet_GetNotoriousBossRewardRankInfoAck; } }

    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref player_guild_rank);
        Deserialize(ref stream, ref player_guild_participant_cnt);
        // complete_reward comes before the entry block here, unlike the damage ranking reply.
        Deserialize(ref stream, ref complete_reward);

        // Ten entries are always read; info_count after them tells how many are meaningful.
        for (int i = 0; i < 10; ++i)
        {
            info[i] = new NotoriousBossRewardRankInfo();
            info[i].Deserialize(ref stream);
        }

        Deserialize(ref stream, ref info_count);
        Deserialize(ref stream, ref send_complete);
    }
}

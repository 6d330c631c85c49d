/// <summary>
/// Decodes a fixed block of ten ActiveQuestInfo entries, then quest_info_cnt and
/// relay_packet_state. The constructor fills every slot so the foreach in _ByteToPacket can call
/// Deserialize on each one. Repeated decodes reuse those same ten instances.
/// </summary>
public class fcPacket_GetActiveQuestInfoListAck : fcPacketBase_Ack
{
    public byte quest_info_cnt;

    public byte relay_packet_state;

    public ActiveQuestInfo[] quest_info = new ActiveQuestInfo[10];

    public fcPacket_GetActiveQuestInfoListAck()
    {
        for (int i = 0; i < 10; i++)
        {
            quest_info[i] = new ActiveQuestInfo();
        }
    }

    public override fcPacketType type { get { return fcPacketType.Packet_GetActiveQuestInfoListAck; } }

    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        foreach (ActiveQuestInfo info in quest_info)
        {
            info.Deserialize(ref stream);
        }

        Deserialize(ref stream, ref quest_info_cnt);
        Deserialize(ref stream, ref relay_packet_state);
    }
}

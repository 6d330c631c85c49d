/// <summary>
/// Decodes the active quest of one region: region_quest_no, continent and region first, then an
/// ActiveRegionQuestInfo. This is the same layout as the region quest reward acknowledgement, but
/// without its leading result byte.
/// </summary>
public class fcPacket_GetActiveRegionQuestInfoAck : fcPacketBase_Ack
{
    public ulong region_quest_no;
    public byte continent;
    public byte region;

    public ActiveRegionQuestInfo active_region_quest_info = new ActiveRegionQuestInfo();

    public override fcPacketType type { get { return fcPacketType.Packet_GetActiveRegionQuestInfoAck; } }

    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref region_quest_no);
        Deserialize(ref stream, ref continent);
        Deserialize(ref stream, ref region);
        active_region_quest_info.Deserialize(ref stream);
    }
}

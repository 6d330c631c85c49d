/// <summary>
/// Decodes region quest info in two shapes and sends the request for a single region. The list
/// acknowledgement reads seven preallocated entries in place, then a count and a send_complete
/// flag. The single acknowledgement reads a result byte and one entry. The request writes continent
/// and then region.
/// </summary>
public class fcPacket_GetRegionQuestInfoListAck : fcPacketBase_Ack
{
    public byte region_quest_info_cnt;
    public bool send_complete;

    public RegionQuestInfo[] region_quest_info = new RegionQuestInfo[7];

    /// <summary>
    /// All seven slots are filled up front because _ByteToPacket calls Deserialize on each element
    /// through foreach, and that call would throw on a null slot. Decoding the same packet object
    /// again overwrites these instances instead of replacing them.
    /// </summary>
    public fcPacket_GetRegionQuestInfoListAck()
    {
        for (int i = 0; i < 7; i++)
        {
            region_quest_info[i] = new RegionQuestInfo();
        }
    }

    public override fcPacketType type { get { return fcPacketType.Packet_GetRegionQuestInfoListAck; } }

    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        foreach (RegionQuestInfo info in region_quest_info)
        {
            info.Deserialize(ref stream);
        }

        // The count is read only after all seven entries, at a fixed position behind them.
        Deserialize(ref stream, ref region_quest_info_cnt);
        Deserialize(ref stream, ref send_complete);
    }
}

public class fcPacket_GetRegionQuestInfoReq : fcPacketBase_Req
{
    public byte continent;
    public byte region;

    public override fcPacketType type { get { return fcPacketType.Packet_GetRegionQuestInfoReq; } }

    protected override void _PacketToByte(ref fcByteStream stream)
    {
        Serialize(ref stream, continent);
        Serialize(ref stream, region);
    }
}

public class fcPacket_GetRegionQuestInfoAck : fcPacketBase_Ack
{
    public byte result;
    public RegionQuestInfo region_quest_info = new RegionQuestInfo();

    public override fcPacketType type { get { return fcPacketType.Packet_GetRegionQuestInfoAck; } }

    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref result);
        region_quest_info.Deserialize(ref stream);
    }
}

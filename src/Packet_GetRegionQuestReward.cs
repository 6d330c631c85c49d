/// <summary>
/// Claims a region quest reward and decodes the reply. The request writes region_quest_no,
/// continent, region and quest_key, in that order. The acknowledgement reads result, then
/// region_quest_no, continent and region, and ends with an ActiveRegionQuestInfo decoded into the
/// instance created with the packet. The reply does not echo quest_key.
/// </summary>
public class fcPacket_GetRegionQuestRewardReq : fcPacketBase_Req
{
    public ulong region_quest_no;
    public byte continent;
    public byte region;
    public int quest_key;

    public override fcPacketType type { get { return fcPacketType.Packet_GetRegionQuestRewardReq; } }

    protected override void _PacketToByte(ref fcByteStream stream)
    {
        Serialize(ref stream, region_quest_no);
        Serialize(ref stream, continent);
        Serialize(ref stream, region);
        Serialize(ref stream, quest_key);
    }
}

public class fcPacket_GetRegionQuestRewardAck : fcPacketBase_Ack
{
    public byte result;
    public ulong region_quest_no;
    public byte continent;
    public byte region;

    public ActiveRegionQuestInfo active_region_quest_info = new ActiveRegionQuestInfo();

    public override fcPacketType type { get { return fcPacketType.Packet_GetRegionQuestRewardAck; } }

    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref result);
        Deserialize(ref stream, ref region_quest_no);
        Deserialize(ref stream, ref continent);
        Deserialize(ref stream, ref region);
        active_region_quest_info.Deserialize(ref stream);
    }
}

/// <summary>
/// Requests a quest reward by key and decodes the reply. The request writes only quest_key, and the
/// acknowledgement reads a result byte followed by the quest_key it applies to.
/// </summary>
public class fcPacket_GetQuestRewardReq : fcPacketBase_Req
{
    public int quest_key;

    public override fcPacketType type { get { return fcPacketType.Packet_GetQuestRewardReq; } }

    protected override void _PacketToByte(ref fcByteStream stream)
    {
        Serialize(ref stream, quest_key);
    }
}

public class fcPacket_GetQuestRewardAck : fcPacketBase_Ack
{
    public byte result;
    public int quest_key;

    public override fcPacketType type { get { return fcPacketType.Packet_GetQuestRewardAck; } }

    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref result);
        Deserialize(ref stream, ref quest_key);
    }
}

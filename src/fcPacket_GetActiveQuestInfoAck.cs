/// <summary>
/// Decodes one ActiveQuestInfo into the instance created with the packet; the payload holds nothing
/// else.
/// </summary>
public class fcPacket_GetActiveQuestInfoAck : fcPacketBase_Ack
{
    public ActiveQuestInfo quest_info = new ActiveQuestInfo();

    public override fcPacketType type { get { return fcPacketType.Packet_GetActiveQuestInfoAck; } }

    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        quest_info.Deserialize(ref stream);
    }
}

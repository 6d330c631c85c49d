/// <summary>
/// Decodes a single long into premium_end_time; the payload holds nothing else.
/// </summary>
public class fcPacket_GetPremiumEndTimeAck : fcPacketBase_Ack
{
    public long premium_end_time;

    public override fcPacketType type { get { return fcPacketType.Packet_GetPremiumEndTimeAck; } }

    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref premium_end_time);
    }
}

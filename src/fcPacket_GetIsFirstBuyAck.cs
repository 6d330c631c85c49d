/// <summary>
/// Decodes a single bool, is_first_buy, with no result byte or any other field.
/// </summary>
public class fcPacket_GetIsFirstBuyAck : fcPacketBase_Ack
{
    public bool is_first_buy;

    public override fcPacketType type { get { return fcPacketType.Packet_GetIsFirstBuyAck; } }

    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref is_first_buy);
    }
}

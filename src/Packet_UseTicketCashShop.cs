/// <summary>
/// Redeems a ticket item for a cash shop product. The request writes product_key as a short and
/// then item_no as a ulong. The acknowledgement reads result and then the product_key it applies
/// to, and it does not echo item_no.
/// </summary>
public class fcPacket_UseTicketCashShopReq : fcPacketBase_Req
{
    public short product_key;
    public ulong item_no;

    public override fcPacketType type { get { return fcPacketType.Packet_UseTicketCashShopReq; } }

    protected override void _PacketToByte(ref fcByteStream stream)
    {
        Serialize(ref stream, product_key);
        Serialize(ref stream, item_no);
    }
}

public class fcPacket_UseTicketCashShopAck : fcPacketBase_Ack
{
    public byte result;
    public short product_key;

    public override fcPacketType type { get { return fcPacketType.Packet_UseTicketCashShopAck; } }

    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref result);
        Deserialize(ref stream, ref product_key);
    }
}

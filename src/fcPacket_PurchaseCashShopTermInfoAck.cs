/// <summary>
/// Decodes a result byte, followed by one CashShopTermInfo read into the instance that exists from
/// construction.
/// </summary>
public class fcPacket_PurchaseCashShopTermInfoAck : fcPacketBase_Ack
{
    public byte result;
    public CashShopTermInfo cash_shop_term_info = new CashShopTermInfo();

    public override fcPacketType type { get { return fcPacketType.Packet_PurchaseCashShopTermInfoAck; } }

    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref result);
        cash_shop_term_info.Deserialize(ref stream);
    }
}

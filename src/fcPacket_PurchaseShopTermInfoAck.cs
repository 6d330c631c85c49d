/// <summary>
/// Decodes a result byte and then one ShopTermInfo into the instance created with the packet.
/// </summary>
public class fcPacket_PurchaseShopTermInfoAck : fcPacketBase_Ack
{
    public byte result;
    public ShopTermInfo shop_term_info = new ShopTermInfo();

    public override fcPacketType type { get { return fcPacketType.Packet_PurchaseShopTermInfoAck; } }

    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref result);
        shop_term_info.Deserialize(ref stream);
    }
}

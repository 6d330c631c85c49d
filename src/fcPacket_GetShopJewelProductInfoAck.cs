/// <summary>
/// Decodes one ShopJewelProductInfo into the instance created with the packet. It is the same entry
/// type the jewel shop total-info acknowledgement reads twelve of.
/// </summary>
public class fcPacket_GetShopJewelProductInfoAck : fcPacketBase_Ack
{
    public ShopJewelProductInfo shop_jewel_product_info = new ShopJewelProductInfo();

    public override fcPacketType type { get { return fcPacketType.Packet_GetShopJewelProductInfoAck; } }

    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        shop_jewel_product_info.Deserialize(ref stream);
    }
}

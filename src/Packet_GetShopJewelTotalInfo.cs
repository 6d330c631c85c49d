/// <summary>
/// Requests the full jewel shop state with an empty payload and decodes the reply. The reply holds
/// a status byte in reuslt, one ShopJewelMainInfo, and then the product entries, each allocated
/// fresh while reading.
/// </summary>
public class fcPacket_GetShopJewelTotalInfoReq : fcPacketBase_Req
{
    public override fcPacketType type { get { return fcPacketType.Packet_GetShopJewelTotalInfoReq; } }

    protected override void _PacketToByte(ref fcByteStream stream)
    {
    }
}

public class fcPacket_GetShopJewelTotalInfoAck : fcPacketBase_Ack
{
    public byte reuslt;
    public ShopJewelMainInfo shop_jewel_main_info = new ShopJewelMainInfo();
    public ShopJewelProductInfo[] shop_jewel_product_info = new ShopJewelProductInfo[12];

    public override fcPacketType type { get { return fcPacketType.Packet_GetShopJewelTotalInfoAck; } }

    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref reuslt);
        shop_jewel_main_info.Deserialize(ref stream);

        // The product count of 12 is fixed in code, not read from the stream, so the reader always
        // consumes twelve entries after the main info.
        for (int i = 0; i < 12; i++)
        {
            shop_jewel_product_info[i] = new ShopJewelProductInfo();
            shop_jewel_product_info[i].Deserialize(ref stream);
        }
    }
}

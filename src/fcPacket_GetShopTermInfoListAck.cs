/// <summary>
/// Decodes five ShopTermInfo entries, each freshly allocated, then shop_term_info_cnt and
/// send_complete. This matches the cash shop term list, with the same fixed five-entry block before
/// the count.
/// </summary>
public class fcPacket_GetShopTermInfoListAck : fcPacketBase_Ack
{
    public byte shop_term_info_cnt;
    public bool send_complete;

    public ShopTermInfo[] shop_term_info = new ShopTermInfo[5];

    public override fcPacketType type { get { return fcPacketType.Packet_GetShopTermInfoListAck; } }

    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        for (int i = 0; i < 5; i++)
        {
            shop_term_info[i] = new ShopTermInfo();
            shop_term_info[i].Deserialize(ref stream);
        }

        Deserialize(ref stream, ref shop_term_info_cnt);
        Deserialize(ref stream, ref send_complete);
    }
}

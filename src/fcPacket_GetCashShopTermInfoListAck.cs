/// <summary>
/// Decodes five CashShopTermInfo entries, each freshly allocated, followed by
/// cash_shop_term_info_cnt and send_complete. The reader always consumes five entries whatever the
/// count says, so the count and the flag sit at a fixed position after them.
/// </summary>
public class fcPacket_GetCashShopTermInfoListAck : fcPacketBase_Ack
{
    public byte cash_shop_term_info_cnt;
    public bool send_complete;

    public CashShopTermInfo[] cash_shop_term_info = new CashShopTermInfo[5];

    public override fcPacketType type { get { return fcPacketType.Packet_GetCashShopTermInfoListAck; } }

    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        for (int i = 0; i < 5; i++)
        {
            cash_shop_term_info[i] = new CashShopTermInfo();
            cash_shop_term_info[i].Deserialize(ref stream);
        }

        Deserialize(ref stream, ref cash_shop_term_info_cnt);
        Deserialize(ref stream, ref send_complete);
    }
}

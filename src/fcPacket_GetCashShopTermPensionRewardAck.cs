/// <summary>
/// Decodes a result byte, then one CashShopTermPensionInfo read into the instance created with the
/// packet.
/// </summary>
public class fcPacket_GetCashShopTermPensionRewardAck : fcPacketBase_Ack
{
    public byte result;
    public CashShopTermPensionInfo cash_shop_term_pension_info = new CashShopTermPensionInfo();

    public override fcPacketType type { get { return fcPacketType.Packet_GetCashShopTermPensionRewardAck; } }

    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref result);
        cash_shop_term_pension_info.Deserialize(ref stream);
    }
}

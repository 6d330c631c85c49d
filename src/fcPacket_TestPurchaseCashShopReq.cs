/// <summary>
/// Sends player_no as a ulong, store_type as a byte and product_key as a short, in that order. The
/// receiver must read them in the same sequence.
/// </summary>
public class fcPacket_TestPurchaseCashShopReq : fcPacketBase_Req
{
    public ulong player_no;
    public byte store_type;
    public short product_key;

    public override fcPacketType type { get { return fcPacketType.Packet_TestPurchaseCashShopReq; } }

    protected override void _PacketToByte(ref fcByteStream stream)
    {
        Serialize(ref stream, player_no);
        Serialize(ref stream, store_type);
        Serialize(ref stream, product_key);
    }
}

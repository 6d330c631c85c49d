/// <summary>
/// Sends a single uint, use_carat, as the whole payload of the reset request.
/// </summary>
public class fcPacket_ResetShopJewelTotalInfoReq : fcPacketBase_Req
{
    public uint use_carat;

    public override fcPacketType type { get { return fcPacketType.Packet_ResetShopJewelTotalInfoReq; } }

    protected override void _PacketToByte(ref fcByteStream stream)
    {
        Serialize(ref stream, use_carat);
    }
}

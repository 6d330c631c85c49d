/// <summary>
/// Sends a deck as ten hero numbers (5*2), the same array size that the deck info reply reads.
/// </summary>
public class fcPacket_SetGuildBattleDeckInfoReq : fcPacketBase_Req
{
    public ulong[] hero_no_list = new ulong[5*2];
    public fcPacket_SetGuildBattleDeckInfoReq() { }

    public override fcPacketType type { get { return fcPacketType.Packet_SetGuildBattleDeckInfoReq; } }

    protected override void _PacketToByte(ref fcByteStream stream)
    {
        Serialize(ref stream, hero_no_list);
    }
}

/// <summary>
/// Decodes a deck reply into hero_no_list, an array of 5*2 = 10 hero numbers filled by one array
/// Deserialize call.
/// </summary>
public class fcPacket_GetGuildBattleDeckInfoAck : fcPacketBase_Ack
{
    public ulong[] hero_no_list = new ulong[5*2];
    public fcPacket_GetGuildBattleDeckInfoAck() { }

    public override fcPacketType type { get { return fcPacketType.Packet_GetGuildBattleDeckInfoAck; } }

    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref hero_no_list);
    }
}

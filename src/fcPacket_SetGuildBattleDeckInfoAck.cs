/// <summary>
/// Decodes the deck save reply, which carries a single result byte.
/// </summary>
public class fcPacket_SetGuildBattleDeckInfoAck : fcPacketBase_Ack
{
    public byte _result;

    public fcPacket_SetGuildBattleDeckInfoAck() { }
    public override fcPacketType type { get { return fcPacketType.Packet_SetGuildBattleDeckInfoAck; } }

    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref _result);
    }
}

/// <summary>
/// Decodes a reply whose only payload value is a single player number.
/// </summary>
public class fcPacket_DisconnectGuildBattleProxyAck : fcPacketBase_Ack
{
    public ulong _player_no;

    public fcPacket_DisconnectGuildBattleProxyAck() { }
    public override fcPacketType type { get { return fcPacketType.Packet_DisconnectGuildBattleProxyAck; } }

    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref _player_no);
    }
}

/// <summary>
/// Request that adds no payload of its own: _PacketToByte writes nothing, and its type value is its
/// only distinguishing member.
/// </summary>
public class fcPacket_GetGuildBattleDeckInfoReq : fcPacketBase_Req
{
    public fcPacket_GetGuildBattleDeckInfoReq(){}
    public override fcPacketType type { get { return fcPacketType.Packet_GetGuildBattleDeckInfoReq; } }

    protected override void _PacketToByte(ref fcByteStream stream)
    {
    }
}

/// <summary>
/// Request with an empty payload; _PacketToByte writes no fields.
/// </summary>
public class fcPacket_GetGuildBattleMemberListReq : fcPacketBase_Req
{
    public fcPacket_GetGuildBattleMemberListReq() { }

    public override fcPacketType type { get { return fcPacketType.Packet_GetGuildBattleMemberListReq; } }

    protected override void _PacketToByte(ref fcByteStream stream)
    {
    }
}

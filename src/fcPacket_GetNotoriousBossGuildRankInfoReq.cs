/// <summary>
/// Request writing player_no then guild_no. fcPacket_GetNotoriousBossGuildRankInfoAck reads the
/// same two values after its result byte.
/// </summary>
public class fcPacket_GetNotoriousBossGuildRankInfoReq : fcPacketBase_Req
{
    public ulong player_no;
    public long guild_no;
    public fcPacket_GetNotoriousBossGuildRankInfoReq() { }

    public override fcPacketType type { get { return fcPacketType.Packet_GetNotoriousBossGuildRankInfoReq; } }

    protected override void _PacketToByte(ref fcByteStream stream)        
    {                            
        Serialize(ref stream, player_no);
        Serialize(ref stream, guild_no);
    }
}

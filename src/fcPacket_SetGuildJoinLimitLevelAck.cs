/// <summary>
/// Decodes the join level limit reply: the player number, a result byte and the limit_level byte,
/// in that order. limit_level holds 0 to 255.
/// </summary>
public class fcPacket_SetGuildJoinLimitLevelAck : fcPacketBase_Ack
{
    public ulong player_no = 0;              
    public byte result = 0;
    public byte limit_level = 0;
    

    public fcPacket_SetGuildJoinLimitLevelAck() { }

    public override fcPacketType type { get { return fcPacketType.Packet_SetGuildJoinLimitLevelAck; } }

    protected override void _ByteToPacket(ref fcByteStream stream)
    {        
        Deserialize(ref stream, ref player_no);
        Deserialize(ref stream, ref result);
        Deserialize(ref stream, ref limit_level);
    }
}

/// <summary>
/// Decodes the server's reply that adds guild points. It fills the reward fields and two point
/// values from the stream through the base class's Deserialize overloads.
/// </summary>
public class fcPacket_AddGuildPointAck : fcPacketBase_Ack
{
    public uint reward_no = 0;                                     // (고유)보상번호
    public int contents_reward_type;                        // 보상타입
    public ushort reward_reason;
    public byte result;                                     // Result Bit Mask
    public uint guild_point;
    public uint result_guild_point;


    public fcPacket_AddGuildPointAck() {}

    public override fcPacketType type { get { return fcPacketType.Packet_AddGuildPointAck; } }

    /// <summary>
    /// Reads reward_no, reward type, reason, result, then the two point values. The order must
    /// match the sender's layout exactly, or every later value is misread.
    /// </summary>
    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref reward_no);
        Deserialize(ref stream, ref contents_reward_type);
        Deserialize(ref stream, ref reward_reason);
        Deserialize(ref stream, ref result);
        Deserialize(ref stream, ref guild_point);
        Deserialize(ref stream, ref result_guild_point);
    }
}

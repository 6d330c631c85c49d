/// <summary>
/// Decodes the reply that grants a hero. It reads the reward identifiers and a nested HeroInfo,
/// which decodes itself from the same stream.
/// </summary>
public class fcPacket_AddHeroAck : fcPacketBase_Ack
{
    public uint reward_no = 0;                                     // (고유)보상번호
    public int contents_reward_type;                        // 보상타입
    public ushort reward_reason;  // 보상지급사유
    public uint herald_message_no = 0;                                      // 지급 메시지 번호    
    public HeroInfo heroinfo = new HeroInfo();


    public fcPacket_AddHeroAck() {}

    public override fcPacketType type { get { return fcPacketType.Packet_AddHeroAck; } }

    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref reward_no);
        Deserialize(ref stream, ref contents_reward_type);
        Deserialize(ref stream, ref reward_reason);        
        // The nested HeroInfo is read before herald_message_no, the opposite of declaration order;
        // the wire order, not the field order, governs.
        heroinfo.Deserialize(ref stream);
        Deserialize(ref stream, ref herald_message_no);
    }
}

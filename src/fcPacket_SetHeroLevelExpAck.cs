/// <summary>
/// Decodes a hero level and experience update by handing the stream to a single HeroLevelExpInfo
/// object.
/// </summary>
public class fcPacket_SetHeroLevelExpAck : fcPacketBase_Ack
{
    public HeroLevelExpInfo hero_level_exp = new HeroLevelExpInfo();
    
    public fcPacket_SetHeroLevelExpAck() { }

    public override fcPacketType type { get { return fcPacketType.Packet_SetHeroLevelExpAck; } }

    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        hero_level_exp.Deserialize(ref stream);
    }
}

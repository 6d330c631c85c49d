/// <summary>
/// Decodes a hero list page: all 20 HeroInfo slots first, then info_count and send_complete.
/// </summary>
public class fcPacket_GetHeroListAck : fcPacketBase_Ack
{
    public byte info_count;    
    public byte send_complete;
    public HeroInfo[] hero_info = new HeroInfo[20];

    public fcPacket_GetHeroListAck() {}

    public override fcPacketType type { get { return fcPacketType.Packet_GetHeroListAck; } }

    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        for (int i = 0; i < 20; ++i)
        {
            hero_info[i] = new HeroInfo();
            hero_info[i].Deserialize(ref stream);
        }
    
        // Both values come after the entries, so they are only known once all 20 slots have been
        // read.
        Deserialize(ref stream, ref info_count);
        Deserialize(ref stream, ref send_complete);
    }
}

/// <summary>
/// Pairs a request and an acknowledgement that each carry exactly five HeroBreakInfo records. The
/// request writes the five records to the stream in index order. The acknowledgement reads a result
/// byte first and then five records in that same order.
/// </summary>
public class fcPacket_BreakHeroReq : fcPacketBase_Req
{
    public HeroBreakInfo[] _hero_break_Info = new HeroBreakInfo[5];    // Max: 5


    public fcPacket_BreakHeroReq()
    {

    }


    #region abstract

    public override fcPacketType type { get { return (fcPacketType.Packet_BreakHeroReq); } }


    protected override void _PacketToByte(ref fcByteStream stream)
    {

        for(int i = 0; i < 5; i++)
        {
            // The caller must set all five slots before writing, because the array is created with
            // null entries and the loop always visits five.
            _hero_break_Info[i].Serialize(ref stream);
        }

    }
    #endregion
}


public class fcPacket_BreakHeroAck : fcPacketBase_Ack
{
    public byte result;
    
    public HeroBreakInfo[] _hero_break_Info = new HeroBreakInfo[5];    // Max: 5

    public fcPacket_BreakHeroAck()
    {

    }

    #region abstract

    public override fcPacketType type { get { return (fcPacketType.Packet_BreakHeroAck); } }
    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        this.Deserialize(ref stream, ref this.result);

        for(int i = 0; i < 5; i++)
        {
            // A new record is created for each slot before its fields are read, since the array
            // starts with null entries.
            _hero_break_Info[i] = new HeroBreakInfo();
            _hero_break_Info[i].Deserialize(ref stream);
        }
    }
    #endregion


}

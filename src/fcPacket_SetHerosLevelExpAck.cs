/// <summary>
/// Decodes twenty HeroLevelExpInfo records in order, creating each one before reading it. There is
/// no count field, so all twenty are always read from the stream.
/// </summary>
public class fcPacket_SetHerosLevelExpAck : fcPacketBase_Ack
{
                           // Max:20
    public HeroLevelExpInfo[] hero_level_exp = new HeroLevelExpInfo[20]; 

    public fcPacket_SetHerosLevelExpAck()
    {
    }

    #region abstract

    public override fcPacketType type { get { return (fcPacketType.Packet_SetHerosLevelExpAck); } }
    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        for( int i = 0; i < 20; i++)
        {
            hero_level_exp[i] = new HeroLevelExpInfo();
            hero_level_exp[i].Deserialize(ref stream);
        }


    }
    #endregion

}

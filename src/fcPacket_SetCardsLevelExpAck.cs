/// <summary>
/// Decodes twenty CardLevelExpInfo records in order, creating each one before reading it. There is
/// no count field, so all twenty are always read from the stream.
/// </summary>
public class fcPacket_SetCardsLevelExpAck : fcPacketBase_Ack
{
                          // Max:20
    public CardLevelExpInfo[] card_level_exp = new CardLevelExpInfo[20];

    public fcPacket_SetCardsLevelExpAck()
    {
    }

    #region abstract

    public override fcPacketType type { get { return (fcPacketType.Packet_SetCardsLevelExpAck); } }
    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        for( int i = 0; i < 20; i++)    
        {
            card_level_exp[i] = new CardLevelExpInfo();
            card_level_exp[i].Deserialize(ref stream);
        }
    }

    #endregion

}

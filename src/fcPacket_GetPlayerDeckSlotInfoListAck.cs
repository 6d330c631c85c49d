/// <summary>
/// Decodes fifteen PlayerDeckSlotInfo records in slot order, with no count or flag around them.
/// Each slot gets a new object before its fields are read from the stream.
/// </summary>
public class fcPacket_GetPlayerDeckSlotInfoListAck : fcPacketBase_Ack
{
    public PlayerDeckSlotInfo[] playerDeckSlotInfo = new PlayerDeckSlotInfo[15];  // Max:15


    public fcPacket_GetPlayerDeckSlotInfoListAck()
    {

    }

    #region abstract

    public override fcPacketType type { get { return (fcPacketType.Packet_GetPlayerDeckSlotInfoListAck); } }
    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        for (int i = 0; i < 15; i++)
        {
            playerDeckSlotInfo[i] = new PlayerDeckSlotInfo();
            playerDeckSlotInfo[i].Deserialize(ref stream);
        }
    }
    #endregion

}

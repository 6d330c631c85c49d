/// <summary>
/// Decodes one batch of costumes: always five CostumeInfo records, then a count byte and a bool
/// flag. All five records are read whatever list_cnt holds, and both trailing fields are read only
/// after the records.
/// </summary>
public class fcPacket_GetCostumeListAck : fcPacketBase_Ack
{
    public CostumeInfo[] costume_info_list = new CostumeInfo[5];

    public byte list_cnt;
    public bool send_complete;

    public fcPacket_GetCostumeListAck()
    {

    }

    #region abstract

    public override fcPacketType type { get { return (fcPacketType.Packet_GetCostumeListAck); } }
    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        for (int i = 0; i < 5; i++)
        {
            // A new record is created for each slot before reading, since the array is created
            // with null entries.
            costume_info_list[i] = new CostumeInfo();
            costume_info_list[i].Deserialize(ref stream);
        }

        this.Deserialize(ref stream, ref this.list_cnt);
        this.Deserialize(ref stream, ref this.send_complete);
    }
    #endregion

}

/// <summary>
/// Decodes a batch of ten JewelInfo records followed by a count byte and a bool flag. All ten
/// records are read before either trailing field, whatever the count says.
/// </summary>
public class fcPacket_GetJewelListAck : fcPacketBase_Ack
{
                                  // MAX:10 
    public JewelInfo[] _jewelinfos = new JewelInfo[10];

    public byte _listCount;
    public bool _send_complete;


    public fcPacket_GetJewelListAck()
    {

    }

    #region abstract

    public override fcPacketType type { get { return (fcPacketType.Packet_GetJewelListAck); } }
    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        for(int i = 0; i < 10; i++)
        {
            // A new object is needed for each slot because the array is created with null entries.
            _jewelinfos[i] = new JewelInfo();
            _jewelinfos[i].Deserialize(ref stream);
        }

        this.Deserialize(ref stream, ref this._listCount);
        this.Deserialize(ref stream, ref this._send_complete);

    }
    #endregion

}

/*
 * Writes an enhancement request for one jewel and decodes the reply. The request writes the jewel
 * number, the gold cost and then two JewelEnhanceSourceInfo records in slot order. The reply reads
 * a result byte, a gold amount, a full JewelInfo and two source records, so both sides share a
 * fixed two-source layout.
 */
using System;

class fcPacket_EnhanceJewelReq : fcPacketBase_Req
{
    public UInt64 jewel_no;
    public UInt32 cost_gold;
    public JewelEnhanceSourceInfo[] sourceinfos = new JewelEnhanceSourceInfo[2];  // MAX:2

    public fcPacket_EnhanceJewelReq()
    {

    }


    #region abstract

    public override fcPacketType type { get { return (fcPacketType.Packet_EnhanceJewelReq); } }

    protected override void _PacketToByte(ref fcByteStream stream)
    {
        Serialize(ref stream, jewel_no);
        Serialize(ref stream, cost_gold); 
        // Both slots must be filled by the caller before writing, because the array starts with
        // null entries and the loop always writes two.
        for (int i = 0; i < 2; i++)
            sourceinfos[i].Serialize(ref stream);

    }
    #endregion
}

public class fcPacket_EnhanceJewelAck : fcPacketBase_Ack
{

    public byte result;
    public UInt32 result_gold;
    
    public JewelInfo jewelinfo = new JewelInfo();
                                  // MAX:2
    public JewelEnhanceSourceInfo[] sourceinfos = new JewelEnhanceSourceInfo[2];  


    public fcPacket_EnhanceJewelAck()
    {

    }

    #region abstract

    public override fcPacketType type { get { return (fcPacketType.Packet_EnhanceJewelAck); } }
    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        this.Deserialize(ref stream, ref this.result);
        this.Deserialize(ref stream, ref this.result_gold);

        // jewelinfo is built once at construction and refilled in place on each decode.
        jewelinfo.Deserialize(ref stream);

        for (int i = 0; i < 2; i++)
        {
            // A fresh record is made for each slot before reading, because the reply's array also
            // starts with null entries.
            sourceinfos[i] = new JewelEnhanceSourceInfo();
            sourceinfos[i].Deserialize(ref stream);
        }

    }
    #endregion

}

/*
 * Exchanges a fixed ten-slot array of UInt64 jewel numbers. The request writes the whole array
 * through the base array serializer. The acknowledgement reads a result byte and then the array in
 * that order.
 */
using System;

class fcPacket_BreakJewelReq : fcPacketBase_Req
{
                              // MAX:10
    public UInt64[] jewelNo = new UInt64[10];

    public fcPacket_BreakJewelReq()
    {

    }


    #region abstract

    public override fcPacketType type { get { return (fcPacketType.Packet_BreakJewelReq); } }

    protected override void _PacketToByte(ref fcByteStream stream)
    {
        // Any entries the caller leaves unset keep the array's default of 0.
        Serialize(ref stream, jewelNo);
    }
    #endregion
}

public class fcPacket_BreakJewelAck : fcPacketBase_Ack
{
    public byte result;

                              // MAX:10
    public UInt64[] jewelNo = new UInt64[10];

    public fcPacket_BreakJewelAck()
    {

    }

    #region abstract

    public override fcPacketType type { get { return (fcPacketType.Packet_BreakJewelAck); } }
    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        this.Deserialize(ref stream, ref this.result);
        // The result byte comes first on the wire, so this read starts right after it.
        this.Deserialize(ref stream, ref this.jewelNo);

    }
    #endregion

}

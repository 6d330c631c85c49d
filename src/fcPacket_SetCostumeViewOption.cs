/*
 * Writes a hero number (UInt64) and a view option byte. The reply reads a result byte and then
 * echoes both fields in the same order.
 */
using System;

class fcPacket_SetCostumeViewOptionReq : fcPacketBase_Req
{
    public UInt64 hero_no;
    public byte costume_view_option;

    public fcPacket_SetCostumeViewOptionReq()
    {

    }


    #region abstract

    public override fcPacketType type { get { return (fcPacketType.Packet_SetCostumeViewOptionReq); } }

    protected override void _PacketToByte(ref fcByteStream stream)
    {
        Serialize(ref stream, hero_no);
        // The option byte follows the hero number, and the reply reads them in that same order.
        Serialize(ref stream, costume_view_option);
    }
    #endregion
}

public class fcPacket_SetCostumeViewOptionAck : fcPacketBase_Ack
{
    public byte result;
    public UInt64 hero_no;
    public byte costume_view_option;

    public fcPacket_SetCostumeViewOptionAck()
    {
        
    }

    #region abstract

    public override fcPacketType type { get { return (fcPacketType.Packet_SetCostumeViewOptionAck); } }
    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        // The result byte precedes the echoed fields, so it must be read first.
        this.Deserialize(ref stream, ref this.result);
        this.Deserialize(ref stream, ref this.hero_no);
        this.Deserialize(ref stream, ref this.costume_view_option);
    }
    #endregion
}

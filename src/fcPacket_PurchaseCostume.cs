/*
 * Writes a costume purchase as a hero key (UInt16) and a costume key (Int32). The reply reads a
 * result byte followed by the same two fields in the same order.
 */
using System;

class fcPacket_PurchaseCostumeReq : fcPacketBase_Req
{
    public UInt16 hero_key;
    public Int32 costume_key;

    public fcPacket_PurchaseCostumeReq()
    {

    }


    #region abstract

    public override fcPacketType type { get { return (fcPacketType.Packet_PurchaseCostumeReq); } }

    protected override void _PacketToByte(ref fcByteStream stream)
    {
        Serialize(ref stream, hero_key);
        // The hero key precedes the costume key, and the reply reads them in that same order.
        Serialize(ref stream, costume_key);
    }
    #endregion
}

public class fcPacket_PurchaseCostumeAck : fcPacketBase_Ack
{

    public byte result;
    public UInt16 hero_key;
    public Int32 costume_key;

    public fcPacket_PurchaseCostumeAck()
    {

    }

    #region abstract

    public override fcPacketType type { get { return (fcPacketType.Packet_PurchaseCostumeAck); } }
    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        // The result byte comes first, ahead of the echoed keys.
        this.Deserialize(ref stream, ref this.result);
        this.Deserialize(ref stream, ref this.hero_key);
        this.Deserialize(ref stream, ref this.costume_key);

    }
    #endregion

}

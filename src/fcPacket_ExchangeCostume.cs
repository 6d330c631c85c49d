/*
 * Writes a costume swap for one hero slot and decodes the reply. The request writes the hero key,
 * the slot number, the costume key to equip and the costume key to unequip. The acknowledgement
 * reads a result byte followed by the same four fields in the same order, so the two layouts must
 * be changed together.
 */
using System;

class fcPacket_ExchangeCostumeReq : fcPacketBase_Req
{
    public UInt16 hero_key;
    public byte costume_slot_no;
    public Int32 equip_costume_Key;
    public Int32 unequip_costume_key;

    public fcPacket_ExchangeCostumeReq()
    {

    }

    #region abstract

    public override fcPacketType type { get { return (fcPacketType.Packet_ExchangeCostumeReq); } }

    protected override void _PacketToByte(ref fcByteStream stream)
    {
        Serialize(ref stream, hero_key);
        Serialize(ref stream, costume_slot_no);
        // The equip key is written before the unequip key, and the reply reads them in that same
        // order.
        Serialize(ref stream,equip_costume_Key);
        Serialize(ref stream,unequip_costume_key);
    }
    #endregion
}

public class fcPacket_ExchangeCostumeAck : fcPacketBase_Ack
{

    public byte result;
    public UInt16 hero_key;
    public byte costume_slot_no;
    public Int32 equip_costume_Key;
    public Int32 unequip_costume_key;

    public fcPacket_ExchangeCostumeAck()
    {

    }

    #region abstract

    public override fcPacketType type { get { return (fcPacketType.Packet_ExchangeCostumeAck); } }
    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        // The result byte precedes the echoed fields, so the reply layout is the request layout
        // with one byte in front.
        this.Deserialize(ref stream, ref this.result);
        this.Deserialize(ref stream, ref this.hero_key);
        this.Deserialize(ref stream, ref this.costume_slot_no);
        this.Deserialize(ref stream, ref this.equip_costume_Key);
        this.Deserialize(ref stream, ref this.unequip_costume_key);

    }
    #endregion

}

/*
 * Writes a request to place a costume in one of a hero's slots and decodes the reply. The request
 * writes the hero key (UInt16), the slot number (byte) and the costume key (Int32) in that order.
 * The acknowledgement reads a result byte and then the same three fields in the same order.
 */
using System;

class fcPacket_EquipCostumeReq : fcPacketBase_Req
{
    public UInt16 hero_key;
    public byte costume_slot_no;
    public Int32 costumeKey;

    public fcPacket_EquipCostumeReq()
    {

    }

    #region abstract

    public override fcPacketType type { get { return (fcPacketType.Packet_EquipCostumeReq); } }

    protected override void _PacketToByte(ref fcByteStream stream)
    {
        Serialize(ref stream, hero_key);
        Serialize(ref stream, costume_slot_no);
        Serialize(ref stream,costumeKey);
    }
    #endregion
}

public class fcPacket_EquipCostumeAck : fcPacketBase_Ack
{

    public byte result;
    public UInt16 hero_key;
    public byte costume_slot_no;
    public Int32 costume_key;

    public fcPacket_EquipCostumeAck()
    {

    }

    #region abstract

    public override fcPacketType type { get { return (fcPacketType.Packet_EquipCostumeAck); } }
    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        this.Deserialize(ref stream, ref this.result);
        this.Deserialize(ref stream, ref this.hero_key);
        this.Deserialize(ref stream, ref this.costume_slot_no);
        // Wire order is fixed, so reordering any of these reads would shift every value after it.
        this.Deserialize(ref stream, ref this.costume_key);

    }
    #endregion

}

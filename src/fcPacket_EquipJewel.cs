/*
 * Writes a jewel-equip request and decodes its reply. The request writes the hero key, the costume
 * key and the jewel number. The acknowledgement reads a result byte, those same three values, and
 * then a second jewel number.
 */
using System;

class fcPacket_EquipJewelReq : fcPacketBase_Req
{
    public UInt16 hero_key;
    public Int32 costume_key;
    public UInt64 equip_jewel_no;

    public fcPacket_EquipJewelReq()
    {

    }

    #region abstract

    public override fcPacketType type { get { return (fcPacketType.Packet_EquipJewelReq); } }

    protected override void _PacketToByte(ref fcByteStream stream)
    {
        Serialize(ref stream, hero_key);
        Serialize(ref stream, costume_key);
        Serialize(ref stream, equip_jewel_no);
    }
    #endregion
}

public class fcPacket_EquipJewelAck : fcPacketBase_Ack
{

    public byte result;
    public UInt16 hero_key;
    public Int32 costume_key;
    public UInt64 equip_jewel_no;
    public UInt64 unequip_jewel_no;

    public fcPacket_EquipJewelAck()
    {

    }

    #region abstract

    public override fcPacketType type { get { return (fcPacketType.Packet_EquipJewelAck); } }
    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        this.Deserialize(ref stream, ref this.result);
        this.Deserialize(ref stream, ref this.hero_key);
        this.Deserialize(ref stream, ref this.costume_key);
        this.Deserialize(ref stream, ref this.equip_jewel_no);
        // This is the last field, and the request has no matching field, so its value only ever
        // comes from the reply.
        this.Deserialize(ref stream, ref this.unequip_jewel_no);

    }
    #endregion

}

/*
 * Writes a hero key and a costume key. The reply reads a result byte, echoes both keys and then
 * adds a UInt64 jewel number that the request does not carry.
 */
using System;

class fcPacket_UnEquipJewelReq : fcPacketBase_Req
{
    public UInt16 hero_key;
    public Int32 costume_key;

    public fcPacket_UnEquipJewelReq()
    {

    }

    #region abstract

    public override fcPacketType type { get { return (fcPacketType.Packet_UnEquipJewelReq); } }

    protected override void _PacketToByte(ref fcByteStream stream)
    {
        Serialize(ref stream, hero_key);
        // The costume key follows the hero key, and the reply reads them in that same order.
        Serialize(ref stream, costume_key);
    }
    #endregion
}

public class fcPacket_UnEquipJewelAck : fcPacketBase_Ack
{

    public byte result;
    public UInt16 hero_key;
    public Int32 costume_key;
    public UInt64 unequip_jewel_no;


    public fcPacket_UnEquipJewelAck()
    {

    }

    #region abstract

    public override fcPacketType type { get { return (fcPacketType.Packet_UnEquipJewelAck); } }
    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        this.Deserialize(ref stream, ref this.result);
        this.Deserialize(ref stream, ref this.hero_key);
        this.Deserialize(ref stream, ref this.costume_key);
        // This is the last field on the wire and appears only in the reply.
        this.Deserialize(ref stream, ref this.unequip_jewel_no);

    }
    #endregion

}

/*
 * Writes a single UInt64 player number. The acknowledgement reads a result byte and then a player
 * number in that order.
 */
using System;

class fcPacket_UnregisterHeroDefenseMatchInfoReq : fcPacketBase_Req
{
    public UInt64 player_no;

    public fcPacket_UnregisterHeroDefenseMatchInfoReq()
    {

    }


    #region abstract

    public override fcPacketType type { get { return (fcPacketType.Packet_UnregisterHeroDefenseMatchInfoReq); } }

    protected override void _PacketToByte(ref fcByteStream stream)
    {
        // The player number is the whole payload of this request.
        Serialize(ref stream, player_no);
    }
    #endregion
}

public class fcPacket_UnregisterHeroDefenseMatchInfoAck : fcPacketBase_Ack
{

    public byte result;
    public UInt64 player_no;

    public fcPacket_UnregisterHeroDefenseMatchInfoAck()
    {

    }

    #region abstract

    public override fcPacketType type { get { return (fcPacketType.Packet_UnregisterHeroDefenseMatchInfoAck); } }
    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        // The result byte comes before the player number on the wire.
        this.Deserialize(ref stream, ref this.result);
        this.Deserialize(ref stream, ref this.player_no);

    }
    #endregion

}

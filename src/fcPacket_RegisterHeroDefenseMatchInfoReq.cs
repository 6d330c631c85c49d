/*
 * Writes a player number, an Int32 rating and a gameplay byte in that order. The acknowledgement
 * reads a result byte and a player number, which can be compared against the player number in the
 * request.
 */
using System;

class fcPacket_RegisterHeroDefenseMatchInfoReq : fcPacketBase_Req
{
    public UInt64 player_no;
    public Int32 elo_point;
    public byte gameplay_no;

    public fcPacket_RegisterHeroDefenseMatchInfoReq()
    {

    }


    #region abstract

    public override fcPacketType type { get { return (fcPacketType.Packet_RegisterHeroDefenseMatchInfoReq); } }

    protected override void _PacketToByte(ref fcByteStream stream)
    {
        Serialize(ref stream, player_no);
        Serialize(ref stream, elo_point);
        // The gameplay byte is the last field written.
        Serialize(ref stream, gameplay_no);
    }
    #endregion
}

public class fcPacket_RegisterHeroDefenseMatchInfoAck : fcPacketBase_Ack
{

    public byte result;
    public UInt64 player_no;

    public fcPacket_RegisterHeroDefenseMatchInfoAck()
    {

    }

    #region abstract

    public override fcPacketType type { get { return (fcPacketType.Packet_RegisterHeroDefenseMatchInfoAck); } }
    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        // The result byte comes first, followed by the echoed player number.
        this.Deserialize(ref stream, ref this.result);
        this.Deserialize(ref stream, ref this.player_no);

    }
    #endregion

}

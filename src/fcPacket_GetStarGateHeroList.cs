/*
 * Pairs an empty request with an acknowledgement that reads ten UInt16 hero keys, then a count
 * byte, then a bool flag, in that order.
 */
using System;

public class fcPacket_GetStarGateHeroListReq : fcPacketBase_Req
{


    public fcPacket_GetStarGateHeroListReq()
    {

    }


    #region abstract

    public override fcPacketType type { get { return (fcPacketType.Packet_GetStarGateHeroListReq); } }
    /// <summary>
    /// There is no payload; only the packet type distinguishes this request.
    /// </summary>
    protected override void _PacketToByte(ref fcByteStream stream)
    {
    }
    #endregion
}

public class fcPacket_GetStarGateHeroListAck : fcPacketBase_Ack
{
                           // MAX:10
    public UInt16[] heroKey_list = new UInt16[10];

    public byte _hero_key_list_cnt;
    /// <summary>
    /// This starts as true, but _ByteToPacket always overwrites it, so the initial value only holds
    /// for a packet that is never decoded.
    /// </summary>
    public bool send_complete = true;


    public fcPacket_GetStarGateHeroListAck()
    {

    }




    #region abstract

    public override fcPacketType type { get { return (fcPacketType.Packet_GetStarGateHeroListAck); } }
    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        this.Deserialize(ref stream, ref this.heroKey_list);
        this.Deserialize(ref stream, ref this._hero_key_list_cnt);
        this.Deserialize(ref stream, ref this.send_complete);

    }
    #endregion
}

/// <summary>
/// Pairs an empty request with an acknowledgement whose whole payload is one StarGateInfo, which
/// reads itself from the stream through its own Deserialize.
/// </summary>
public class fcPacket_GetStarGateInfoReq : fcPacketBase_Req
{

    public fcPacket_GetStarGateInfoReq()
    {

    }


    #region abstract

    public override fcPacketType type { get { return (fcPacketType.Packet_GetStarGateInfoReq); } }
    protected override void _PacketToByte(ref fcByteStream stream)
    {
    }
    #endregion
}

public class fcPacket_GetStarGateInfoAck : fcPacketBase_Ack
{

    /// <summary>
    /// Created with the packet and filled in place on decode, so the same object is kept rather
    /// than replaced.
    /// </summary>
    public StarGateInfo stargateinfo = new StarGateInfo();

    public fcPacket_GetStarGateInfoAck()
    {

    }

    #region abstract

    public override fcPacketType type { get { return (fcPacketType.Packet_GetStarGateInfoAck); } }
    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        stargateinfo.Deserialize(ref stream);
    }
    #endregion

}

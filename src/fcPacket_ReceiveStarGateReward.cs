/*
 * Writes a group key together with a ten-slot UInt16 array of hero keys. The reply reads a result
 * byte followed by a ten-slot hero key array.
 */
using System;

class fcPacket_ReceiveStarGateRewardReq : fcPacketBase_Req
{
    public int start_gate_group_key;
                               // MAX:10
    public UInt16[] heroKey_list = new UInt16[10];

    public fcPacket_ReceiveStarGateRewardReq()
    {

    }


    #region abstract

    public override fcPacketType type { get { return (fcPacketType.Packet_ReceiveStarGateRewardReq); } }

    protected override void _PacketToByte(ref fcByteStream stream)
    {
        Serialize(ref stream, start_gate_group_key);
        // Any slots the caller leaves unset keep the array's default of 0.
        Serialize(ref stream, heroKey_list); 
    }
    #endregion
}

public class fcPacket_ReceiveStarGateRewardAck : fcPacketBase_Ack
{

    public byte result;
                              // MAX:10
    public UInt16[] heroKey_list = new UInt16[10];

    public fcPacket_ReceiveStarGateRewardAck()
    {

    }

    #region abstract

    public override fcPacketType type { get { return (fcPacketType.Packet_ReceiveStarGateRewardAck); } }
    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        // The result byte is read before the array, so the array starts one byte into the payload.
        this.Deserialize(ref stream, ref this.result);
        this.Deserialize(ref stream, ref this.heroKey_list);

    }
    #endregion
}

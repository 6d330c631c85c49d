/*
 * Reads one acknowledgement payload: three scalar fields come off the byte stream in the order
 * declared, followed by a JewelInfo record that reads its own fields from the same stream.
 */
using System;

public class fcPacket_AddJewelAck : fcPacketBase_Ack
{

    public UInt32 reward_no;
    public Int32 contents_reward_type;
    public UInt16 reward_reason;

    public JewelInfo jewelinfo = new JewelInfo();

    public fcPacket_AddJewelAck()
    {

    }

    #region abstract

    public override fcPacketType type { get { return (fcPacketType.Packet_AddJewelAck); } }
    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        this.Deserialize(ref stream, ref this.reward_no);
        this.Deserialize(ref stream, ref this.contents_reward_type);
        this.Deserialize(ref stream, ref this.reward_reason);

        // Must come after the three scalar reads. jewelinfo is created with the packet and filled
        // in place rather than replaced.
        jewelinfo.Deserialize(ref stream);

    }
    #endregion

}

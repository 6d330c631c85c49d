/*
 * Writes an upgrade request as a hero number, a gold cost and a card count. The reply reads a
 * result byte, a resulting gold amount and then a full HeroInfo. The cost goes out as a signed
 * Int32, while result_gold comes back as a UInt32.
 */
using System;

class fcPacket_UpgradeHeroReq : fcPacketBase_Req
{
    public UInt64 hero_no;
    public Int32 cost_gold;
    public UInt16 card_count;

    public fcPacket_UpgradeHeroReq()
    {

    }


    #region abstract

    public override fcPacketType type { get { return (fcPacketType.Packet_UpgradeHeroReq); } }
    protected override void _PacketToByte(ref fcByteStream stream)
    {
        Serialize(ref stream, this.hero_no);
        Serialize(ref stream, this.cost_gold);
        // The card count (UInt16) is the last field written.
        Serialize(ref stream, this.card_count);
    }
    #endregion
}

public class fcPacket_UpgradeHeroAck : fcPacketBase_Ack
{

    public byte result;
    public UInt32 result_gold;

    /// <summary>
    /// Created with the packet and filled in place on decode.
    /// </summary>
    public HeroInfo hero_info = new HeroInfo();
    

    public fcPacket_UpgradeHeroAck()
    {
        
    }

    #region abstract

    public override fcPacketType type { get { return (fcPacketType.Packet_UpgradeHeroAck); } }
    protected override void _ByteToPacket(ref fcByteStream stream)
    {

        this.Deserialize(ref stream, ref this.result);
        this.Deserialize(ref stream, ref this.result_gold);

        // The HeroInfo is read after both scalar fields, so those two fields must be read first.
        this.hero_info.Deserialize(ref stream);

    }
    #endregion

}

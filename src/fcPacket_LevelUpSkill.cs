/*
 * Writes a skill level-up request and decodes its reply. The request writes the hero number, the
 * gold cost, the skill key and the level. The reply reads a result byte, the hero number, the
 * skill key, a resulting level and a resulting gold amount. The cost goes out as a signed Int32,
 * while result_gold comes back as a UInt32.
 */
using System;

class fcPacket_LevelUpSkillReq : fcPacketBase_Req
{
    public UInt64 hero_no;
    public Int32 cost_gold;
    public Int32 skill_key;
    public byte level;

    public fcPacket_LevelUpSkillReq()
    {

    }


    #region abstract

    public override fcPacketType type { get { return (fcPacketType.Packet_LevelUpSkillReq); } }

    protected override void _PacketToByte(ref fcByteStream stream)
    {
        Serialize(ref stream, this.hero_no);
        Serialize(ref stream, this.cost_gold);
        Serialize(ref stream, this.skill_key);
        // The level byte is written last, after the skill key.
        Serialize(ref stream, this.level);
    }
    #endregion
}

public class fcPacket_LevelUpSkillAck : fcPacketBase_Ack
{

    public byte result;
    public UInt64 hero_no;
    public Int32 skill_key;
    public byte result_level;
    public UInt32 result_gold;

    public fcPacket_LevelUpSkillAck()
    {

    }

    #region abstract

    public override fcPacketType type { get { return (fcPacketType.Packet_LevelUpSkillAck); } }
    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        this.Deserialize(ref stream, ref this.result);
        this.Deserialize(ref stream, ref this.hero_no);
        this.Deserialize(ref stream, ref this.skill_key);
        // The reply puts the level before the gold, whereas the request writes the gold before the
        // skill key and the level.
        this.Deserialize(ref stream, ref this.result_level);
        this.Deserialize(ref stream, ref this.result_gold);
    }
    #endregion

}

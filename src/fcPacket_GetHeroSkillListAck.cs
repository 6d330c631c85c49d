/// <summary>
/// Decodes a batch of thirty HeroSkillInfo records followed by a count byte and a bool flag. The
/// loop always reads all thirty, and info_cnt, read afterward, does not limit it.
/// </summary>
public class fcPacket_GetHeroSkillListAck : fcPacketBase_Ack
{
	                          // MAX:30
    public HeroSkillInfo[] hero_skill_infos = new HeroSkillInfo[30];

    public byte info_cnt;
    public bool send_complete;

    public fcPacket_GetHeroSkillListAck()
    {

    }

    #region abstract

    public override fcPacketType type { get { return (fcPacketType.Packet_GetHeroSkillListAck); } }
    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        for(int i = 0; i < 30; i++)
        {
            // Each slot gets a new object before reading, because the array starts with null
            // entries.
            hero_skill_infos[i] = new HeroSkillInfo();
            hero_skill_infos[i].Deserialize(ref stream);
        }

        this.Deserialize(ref stream, ref this.info_cnt);
        this.Deserialize(ref stream, ref this.send_complete);
    }
    #endregion

}

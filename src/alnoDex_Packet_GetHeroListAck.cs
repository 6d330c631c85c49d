/*
 * Loads the player's hero list. SetData copies the non-null entries among the first info_count of
 * the packet's hero_info, keeping info_count and send_complete as public fields. Update then
 * merges each hero into the player info and rechecks the hero-ownership tutorial condition.
 */
using System.Collections.Generic;

public class alnoDex_Packet_GetHeroListAck : fcGameMessage
{
    public int info_count = 0;
    public byte send_complete = 0;
    public List<HeroInfo> hero_list = new List<HeroInfo>();

    public alnoDex_Packet_GetHeroListAck()
    {
    }

    public override void SetData(byte[] pData)
    {
        fcPacket_GetHeroListAck packet = new fcPacket_GetHeroListAck();
        packet.ByteToPacket(pData);

        info_count = packet.info_count;
        send_complete = packet.send_complete;

        for (int i = 0; i < info_count; ++i)
        {
            if (packet.hero_info[i] != null)
            {
                hero_list.Add(packet.hero_info[i]);
            }
        }
    }

    public override bool Update()
    {
        for (int i = 0; i < hero_list.Count; ++i)
        {
            fcSingleton<fcPlayerInfo>.Instance.AddHeroInfo(hero_list[i]);
        }

        fcSingleton<fcTutorialManager>.Instance.CheckConditionType(fcE_Tutorial_Condition_Type.HeroInfo_HasHero);        

        return false;
    }
}

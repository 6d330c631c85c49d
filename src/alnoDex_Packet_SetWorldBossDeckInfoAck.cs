/*
 * Answers a world boss deck save. On result 0, Update tells the hero list slide to update its
 * world boss attacker list. On any other result it tells the slide to load hero data for that
 * usage instead.
 */
using UnityEngine;

public class alnoDex_Packet_SetWorldBossDeckInfoAck : fcGameMessage
{
	fcPacket_SetWorldBossDeckInfoAck _ack = new fcPacket_SetWorldBossDeckInfoAck();

	public alnoDex_Packet_SetWorldBossDeckInfoAck()
	{
	}
	
	public override void SetData(byte[] pData)
	{
		_ack.ByteToPacket(pData);
	}
	
	public override bool Update()
	{
		if(0 == _ack.result)
		{
			fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Hero_List, (int)fcE_SlideHeroList.UpdateHeroList, (int)fcE_Enum_HeroUsage.WorldBossAttacker);
		}
		else
		{
			fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Hero_List, (int)fcE_SlideHeroList.LoadHeroData, (int)fcE_Enum_HeroUsage.WorldBossAttacker);
		}

		return false;
	}
}

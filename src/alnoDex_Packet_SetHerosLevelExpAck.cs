/*
 * Applies up to 20 hero level and exp entries at once. SetData copies the packet's array into a
 * fixed 20-slot array, leaving missing slots null. Update skips null entries, zero hero_no entries
 * and unowned heroes, passes each hero's old state to the battle result info, then writes its
 * level and exp. For each hero whose level changed, it recalculates stats and refreshes the top
 * player info. After the loop, the ability and preview refreshes are sent once, only in the main
 * scene, and the hero level tutorial condition is always checked.
 */
using UnityEngine;
//==============================
// 자신의 영웅들의 레벨 경험치를 셋업한다.
//==============================
public class alnoDex_Packet_SetHerosLevelExpAck : fcGameMessage
{
	private HeroLevelExpInfo[] hero_level_exp = new HeroLevelExpInfo[20];

	public alnoDex_Packet_SetHerosLevelExpAck()
	{
	
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_SetHerosLevelExpAck packet = new fcPacket_SetHerosLevelExpAck();
		packet.ByteToPacket(pData);
		for (int i = 0; i < 20; ++i)
		{
			if (packet.hero_level_exp.Length > i)
			{
				hero_level_exp[i] = packet.hero_level_exp[i];
			}
		}
	}

	public override bool Update()
	{
		bool changeLevel = false;
		for (int i = 0; i < 20; ++i)
		{
			if (hero_level_exp[i] == null)
				continue;
			if (hero_level_exp[i].hero_no == 0)
				continue;

			bool levelUp = false;

			HeroInfo heroInfo = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfo(hero_level_exp[i].hero_no);
			if (heroInfo != null)
			{
				fcSingleton<fcBattleManager>.Instance.battleResultInfo.SetHeroLevelExpInfo(heroInfo, hero_level_exp[i]);

				if (!levelUp)
				{
					levelUp = heroInfo.level != hero_level_exp[i].level;
				}

				heroInfo.level = hero_level_exp[i].level;
				heroInfo.exp = hero_level_exp[i].exp;
			}

			if (levelUp)
			{
				changeLevel = true;

				// levelUp can only become true inside the heroInfo != null branch, so heroInfo is
				// non-null here.
				heroInfo.CalcStat();
				fcUIManager.SendUIMessage(fcE_UI_Type.Top_PlayerInfo, (int)fcUI_PlayerInfo.fcE_Sub_Type.Refresh, Vector3.zero, true);
			}
		}

		if (changeLevel && fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.MainScene)
		{
            fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.HeroPanel_UpdateAbilityInfo));
            fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_List_Preview, (int)fcUI_HeroList_Preview.ReqMsg_Type.Update_HeroInfo, true);
		}

		fcSingleton<fcTutorialManager>.Instance.CheckConditionType(fcE_Tutorial_Condition_Type.HeroInfo_HeroLevel);

		return false;
	}
}

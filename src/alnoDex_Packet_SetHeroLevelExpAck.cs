//==============================
// 한 영웅의 레벨 경험치를 셋업한다.
//==============================
public class alnoDex_Packet_SetHeroLevelExpAck : fcGameMessage
{
	public HeroLevelExpInfo hero_level_exp = new HeroLevelExpInfo();

	public alnoDex_Packet_SetHeroLevelExpAck()
	{
	
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_SetHeroLevelExpAck packet = new fcPacket_SetHeroLevelExpAck();
		packet.ByteToPacket(pData);

		hero_level_exp = packet.hero_level_exp;
	}

	public override bool Update()
	{
		// Heroes the player does not own are ignored entirely, including the tutorial check.
		HeroInfo heroInfo = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfo(hero_level_exp.hero_no);
		if (heroInfo != null)
		{
			// Called before level and exp are overwritten, so the battle result info receives the
			// old values alongside the new ones.
			fcSingleton<fcBattleManager>.Instance.battleResultInfo.SetHeroLevelExpInfo(heroInfo, hero_level_exp);
			bool levelUp = heroInfo.level != hero_level_exp.level;

			heroInfo.level = hero_level_exp.level;
			heroInfo.exp = hero_level_exp.exp;

			if (levelUp && fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.MainScene)
			{
				// Stats are recalculated only when the level changed and the main scene is active;
				// an exp-only change skips this step.
				heroInfo.CalcStat();

                fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.HeroPanel_UpdateAbilityInfo));
				fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_List_Preview, (int)fcUI_HeroList_Preview.ReqMsg_Type.Update_HeroInfo, true);
			}

			// Runs for every owned hero, whatever the level change or scene.
			fcSingleton<fcTutorialManager>.Instance.CheckConditionType(fcE_Tutorial_Condition_Type.HeroInfo_HeroLevel);
		}
		return false;
	}
}

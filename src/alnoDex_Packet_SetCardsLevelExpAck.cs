//==============================
// 카드 레벨 및 경험치 패킷을 클라이언트에게 보낸다. (카드 갯수 보정)
//==============================
public class alnoDex_Packet_SetCardsLevelExpAck : fcGameMessage
{
	/// <summary>
	/// Holds a fixed 20 entries. SetData fills only as many as the packet array holds, and the rest
	/// stay null.
	/// </summary>
	private CardLevelExpInfo[] card_level_exp = new CardLevelExpInfo[20];

	public alnoDex_Packet_SetCardsLevelExpAck()
	{
	
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_SetCardsLevelExpAck packet = new fcPacket_SetCardsLevelExpAck();
		packet.ByteToPacket(pData);

		for (int i = 0; i < 20; ++i)
		{
			// Guards against a packet array shorter than 20; any packet entries beyond 20 are
			// ignored.
			if (packet.card_level_exp.Length > i)
			{
				card_level_exp[i] = packet.card_level_exp[i];
			}
		}	
	}

	public override bool Update()
	{
		
        for (int i = 0; i < 20; ++i)
        {
            // Entries that are null or have a zero hero_no are skipped.
            if (card_level_exp[i] == null)
            {
                continue;
            }

            if (card_level_exp[i].hero_no == 0)
                continue;

            HeroInfo hero_info = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfo(card_level_exp[i].hero_no);
            bool bChangeCheck = false;
            if (hero_info != null)
            {
                // The battle result info receives the hero before its card level and exp are
                // overwritten, so it still sees the old values.
                fcSingleton<fcBattleManager>.Instance.battleResultInfo.SetHeroCardLevelExpInfo(hero_info, card_level_exp[i]);

                // Compares the old and new levels before assignment; for example, card level 3
                // with packet level 4 gives true.
                bool bChangeLevel = hero_info.card_level != card_level_exp[i].level;

                hero_info.card_exp = card_level_exp[i].exp;
                hero_info.card_level = card_level_exp[i].level;

                if (!bChangeCheck)
                {
                    bChangeCheck = bChangeLevel;
                }
                // Card-count stats are recalculated for every owned hero in the packet, whether or
                // not its level changed.
                hero_info.CalcCardCountStat();
            }

			// bChangeCheck starts false for each entry. So the ability refresh and preview update
			// are sent once per hero whose card level changed, and only in the main scene.
			if(bChangeCheck == true && fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.MainScene)
            {
                fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.HeroPanel_UpdateAbilityInfo));
                fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_List_Preview, (int)fcUI_HeroList_Preview.ReqMsg_Type.Update_HeroInfo, true);
			}
        }

        return false;
	}
}

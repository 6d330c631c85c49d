//==============================
// 영웅의 등급을 올린다. 
//==============================
public class alnoDex_Packet_UpgradeHeroAck : fcGameMessage
{
	/// <summary>
	/// A nonzero value makes Update return without touching gold or heroes.
	/// </summary>
	private byte _result = 0;               // 결과
	/// <summary>
	/// Holds the gold total after the upgrade; Update assigns it to CurrentGold.
	/// </summary>
	private uint _result_gold = 0;
	/// <summary>
	/// Replaced in SetData by the packet's upgraded hero.
	/// </summary>
	private HeroInfo _hero_info = null;

	public alnoDex_Packet_UpgradeHeroAck()
	{
	
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_UpgradeHeroAck packet = new fcPacket_UpgradeHeroAck();
		packet.ByteToPacket(pData);
		
		this._result		= packet.result;
		this._result_gold   = packet.result_gold;
		this._hero_info = packet.hero_info;
	}

	public override bool Update()
	{
		if (_result != 0)
		{
			return false;
		}

        // The old gold is read before being overwritten, so the main-scene branch can show the
        // change; for example, 10000 to 7000 shows -3000.
        long beforeGold = fcSingleton<fcPlayerInfo>.Instance.CurrentGold;
        fcSingleton<fcPlayerInfo>.Instance.CurrentGold = _result_gold;
		// The upgraded hero is merged into the player info before any of the UI updates below.
		fcSingleton<fcPlayerInfo>.Instance.AddHeroInfo(_hero_info);

		fcSingleton<fcTutorialManager>.Instance.CheckConditionType(fcE_Tutorial_Condition_Type.HeroInfo_HasHero);

		// Outside the main scene, gold and hero data are still updated, but no UI messages are
		// sent.
		if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.MainScene)
        {
            fcSingleton<fcUIManager>.Instance.SetPlayerStatus_AddGold((int)fcSingleton<fcPlayerInfo>.Instance.CurrentGold - beforeGold);

            fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_List_Preview, (int)fcUI_HeroList_Preview.ReqMsg_Type.Require_HeroInfo, _hero_info.hero_no );
            // The advancement popup receives the whole hero info to play its animation. After
            // that, the company panel and hero list refresh, and the preview's card count bar
            // updates.
            fcUIManager.SendUIMessage( fcE_UI_Type.Popup_Hero_List_Preview_Advancement, (int)fcUI_HeroInfo_AdvancementPopup.fcE_Sub_Type.PlayAnimationAdvancemen, _hero_info );
            fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Npc_Panel, (int)fcUI_CompanyPanel.fcE_Sub_Type.Refresh);
            fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Hero_List, (int)fcUI_HeroSettingPanel.fcE_Sub_Type.Refresh);
            fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_List_Preview, (int)fcUI_HeroList_Preview.ReqMsg_Type.Update_CardCount_InfoBar , false, 0, true);
		}

		return false;
	}
}

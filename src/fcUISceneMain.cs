/*
 * Main lobby scene UI. Preload first picks the mission difficulty, then uses it to queue each
 * region mini map of the selected continent. It also queues the lobby panels, the shop, mission
 * and NPC UI, the lobby settings data, and the character and costume assets of every hero in the
 * normal-stage deck. LoadSceneUI instantiates the hero position object, loads the global bars and
 * opens the main slide panel. Start prepares rewarded video ads. The difficulty is stored on the
 * battle manager, and both the region lookup and the later battle flow read it from there.
 */
using UnityEngine;

public class fcUISceneMain : fcUIScene
{
	public override fcE_GAME_SCENE_TYPE p_scene_type
	{
		get
		{
			return fcE_GAME_SCENE_TYPE.MainScene;
		}
	}

	public override void Preload()
	{
		// This must run before the mini map loop, which indexes by the difficulty it sets.
		SetSelectMissionDifficulty();
		
		//Retrieve the list of maps for preload.
		System.Collections.Generic.List<fcDataInfoStageRegion> list = null;
		// A continent with no region data gets an empty list, so no mini map is queued.
		if( fcSingleton<fcDataManager>.Instance._dataStageRegion.TryGetValue( fcSingleton<fcBattleManager>.Instance.p_select_continent, out list ) == false )
		{
			list = new System.Collections.Generic.List<fcDataInfoStageRegion>();
		}

		//mini_map_resource
		int select_difficulty	= fcSingleton<fcBattleManager>.Instance.selectMissionDifficulty;
		// Clamped so the index below is never negative: difficulty 0 gives index 0, and difficulty
		// 3 gives index 2.
		if( select_difficulty < 1 )
		{
			select_difficulty = 1;
		}
		for( int i = 0; i < list.Count; ++i )
		{
			fcResourceManager.AddPreloadPrefab( fcE_Preload_Type.Main, list[i]._mini_map_resource[select_difficulty-1] );
		}

		fcResourceManager.AddPreloadPrefab( fcE_Preload_Type.Main, fcE_UI_Type.Slide_Main_Panel );
        fcResourceManager.AddPreload(fcE_Preload_Type.Main, AssetName.GameData.LOBBY_SETTING_VALUES, typeof(TextAsset));

		//global ui
		fcResourceManager.AddPreloadPrefab( fcE_Preload_Type.Main, "UX_Global_Top" );
		fcResourceManager.AddPreloadPrefab( fcE_Preload_Type.Main, "UX_Global_Tooltip" );
		fcResourceManager.AddPreloadPrefab( fcE_Preload_Type.Main, fcE_UI_Type.Panel_Main_Bottom );

		fcResourceManager.AddPreloadPrefab( fcE_Preload_Type.Main, "UX_Shop" );
		fcResourceManager.AddPreloadPrefab( fcE_Preload_Type.Main, "UX_ShopTab" );
		fcResourceManager.AddPreloadPrefab( fcE_Preload_Type.Main, "UX_ShopDragItem" );

		fcResourceManager.AddPreloadPrefab( fcE_Preload_Type.Main, "UX_Battle" );
		fcResourceManager.AddPreloadPrefab( fcE_Preload_Type.Main, "UX_MissionSelect" );
		fcResourceManager.AddPreloadPrefab( fcE_Preload_Type.Main, "UX_Npc" );
		fcResourceManager.AddPreloadPrefab( fcE_Preload_Type.Main, "UX_NPCTab_V" );
		fcResourceManager.AddPreloadPrefab( fcE_Preload_Type.Main, "UI_LobbyHeroPosition" );
		fcResourceManager.AddPreloadPrefab( fcE_Preload_Type.Main, "UI_Hero_LobbyPanel");
		fcResourceManager.AddPreloadPrefab( fcE_Preload_Type.Main, fcE_UI_Type.Slide_Mission_Minimap );

		fcResourceManager.AddPreloadPrefab( fcE_Preload_Type.Main, AssetName.Prefab.COMPANY_TAB_V );
		fcResourceManager.AddPreloadPrefab( fcE_Preload_Type.Main, AssetName.Prefab.COMPANY_RESULT_ITEM );

		//영웅.
		int use_deck_index = fcSingleton<fcPlayerInfo>.Instance.GetContentUseHeroDeckIndex(StageType.Normal);
		if( fcSingleton<fcPlayerInfo>.Instance.deckInfo[use_deck_index].Length > 0 )
		{
			for( int i = 0; i < fcSingleton<fcPlayerInfo>.Instance.deckInfo[use_deck_index].Length; ++i )
			{
				HeroInfo hero_info = fcSingleton<fcPlayerInfo>.Instance.deckInfo[use_deck_index][i];
				if( hero_info == null || hero_info.hero_no == 0L ) continue;
				fcDataInfoHero data_hero = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>(hero_info.hero_key, fcE_DATAINFO_TYPE.Hero );
				if( data_hero == null ) continue;

				// Characters and costumes are queued with preload type None, unlike the Main type
				// used for the lobby UI above.
				fcSingleton<fcBattleManager>.Instance.AddPreloadCharacter( fcE_Preload_Type.None, data_hero._hero_prefab );

				fcHeroEquipCostumeInfo hero_equip_info = fcSingleton<fcPlayerInfo>.Instance.GetHeroEquipCostuemInfo( hero_info.hero_no );
				fcSingleton<fcBattleManager>.Instance.AddPreloadCostume( fcE_Preload_Type.None, hero_equip_info.costume_key_list );
			}
		}
	}

	public override void LoadSceneUI()
	{
		// The hero position object is instantiated before the global bars and the main panel are
		// loaded.
		fcResourceManager.LoadPrefabAndInstantiate("UI_LobbyHeroPosition");
		fcSingleton<fcUIManager>.Instance.LoadUI( "UX_Global_Top", fcE_Canvas_SortOrder.TopUI, true );
		fcSingleton<fcUIManager>.Instance.LoadUI( "UX_Global_Tooltip", fcE_Canvas_SortOrder.TopUI, true );
		fcSingleton<fcUIManager>.Instance.LoadUI( fcE_UI_Type.Panel_Main_Bottom, fcE_Canvas_SortOrder.BaseUI, true, false);

		// The main slide panel is opened here rather than only loaded, so it is visible as the
		// scene starts.
		fcSingleton<fcUIManager>.Instance.OpenUI( fcE_UI_Type.Slide_Main_Panel, null, fcE_Canvas_SortOrder.SlideUI );
	}

	public override void Start()
	{
		fcGoogleMobileAds.Init_RewardBasedVideoAd();
		// A new rewarded video is requested only if none is loaded yet.
		if( !fcGoogleMobileAds.IsLoaded_RewardVideo() )
		{
			fcGoogleMobileAds.RequestRewardVideo( fcVersionInfo.s_ad_unit_id );
		}
	}

	public override void Update()
	{
	}
	public override void End()
	{
	}

	/// <summary>
	/// Picks the difficulty in priority order. First comes the last stage boss mini map entry, when
	/// its stage key is not 0. Next comes the last played mission stage, if it is a normal stage
	/// (type 0), enabled and on the selected continent. Last comes the stage record for the
	/// selected continent. If none applies, the current value is kept.
	/// </summary>
	private void SetSelectMissionDifficulty()
	{
		//이전 스테이지 보스 가 우선이다~~
		if( fcSingleton<fcPlayerInfo>.Instance._lastMiniMapInfo_StageBoss.p_LastStageBossStageKey != 0 )
		{
			fcSingleton<fcBattleManager>.Instance.selectMissionDifficulty = fcSingleton<fcPlayerInfo>.Instance._lastMiniMapInfo_StageBoss.p_Difficute;
			return;
		}




		fcDataInfoStage lastStage = null;
		if( fcSingleton<fcBattleManager>.Instance.lastPlayedMissionStage != 0 )
		{
			lastStage = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoStage>(fcSingleton<fcBattleManager>.Instance.lastPlayedMissionStage, fcE_DATAINFO_TYPE.Stage );
		}

		//마지막 스테이지 정보가 있고, 일반 스테이지이고 체크하면 활성 되고, 한번 이상 클리어했으면 마지막 난이도를 기준으로 한다.
		if( lastStage != null && lastStage._stageType == 0 && lastStage.IsEnableStage() == true && lastStage._continentGroupKey == fcSingleton<fcBattleManager>.Instance.p_select_continent )
		{
			fcSingleton<fcBattleManager>.Instance.selectMissionDifficulty = lastStage._difficulty;
		}
		else
		{
			//먼저 획득하고, 진행 했을 경우 자동 셋팅.
			//현재는 미니 맵 접근시 로컬 데이터 처리와 함께 데이터가 갱신 되고 있으나.
			//기존 처럼 난이도 선택에서 서버로 부터 받은 데이터로 보정 처리 위해 사용.
			StageRecordInfo stageRecord = fcSingleton<fcPlayerInfo>.Instance.GetStageRecord( fcSingleton<fcBattleManager>.Instance.p_select_continent );
			if( stageRecord != null )
			{
				fcSingleton<fcBattleManager>.Instance.selectMissionDifficulty = stageRecord._difficulty;
			}
		}
	}
}

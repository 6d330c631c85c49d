/*
 * Shows one region boss before battle: its level and name, HP left as a share of its max HP, plays
 * left, the finder's name, remaining time and stage features. _OpenUI takes an fcRegionBossData,
 * finds the stage data by the boss's stage key, passes that to the base popup, then fills the boss
 * details. _CheckButtonActive switches between a battle layout and a reward layout. Update ticks
 * the remaining time each frame, switches to the reward layout when the boss data reports a
 * reward, and counts down the reward button's label until the reward end time. The click handlers
 * check play count, deck and reward state before sending start or reward requests.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class fcUI_StageBossStartPopup : fcUI_StageInfoPopupBase
{
	[SerializeField] GameObject _goTalentPoint = null;
	[SerializeField] Text _monster_desc = null;
	[SerializeField] GameObject _monster_slot = null;
	[SerializeField] Slider _monster_hp = null;
	[SerializeField] Text _monster_hp_text = null;
	[SerializeField] Text _play_count = null;

	[SerializeField] fcUIButton _btn_reward_info = null;
	[SerializeField] Text _remain_time = null;
	[SerializeField] GameObject _timer = null;
	[SerializeField] Text _reward_text = null;
	[SerializeField] fcUI_StageBossStartScrollRect _scroll_rect = null;
	[SerializeField] GameObject _deck_info_object = null;

	[SerializeField] GameObject _total_ranking_object = null;
	[SerializeField] fcUI_StageBossStartScrollRect _total_rank_scroll_rect = null;
	[SerializeField] fcUIButton _btn_reward = null;

	[SerializeField] Text _label_finder = null;
	[SerializeField] Text _finder_name = null;

	// 스테이지 속성
	[SerializeField] GameObject _attribute_base = null;
	[SerializeField] GameObject _attribute = null;
	[SerializeField] Text _attribute_text = null;
	/// <summary>
	/// Three fixed slots, so _SetAttributeIcon shows at most three stage features and ignores any
	/// extra ones.
	/// </summary>
	[SerializeField] fcUI_StageAttributeInfo[] _stage_attribute_info = new fcUI_StageAttributeInfo[3];

	/// <summary>
	/// Assigned in _SetRegionBossDetailInfo. _CheckButtonActive, Update's layout switch and every
	/// click handler read it on the assumption that a valid boss has been opened.
	/// </summary>
	fcRegionBossData _region_boss_data = null;
	/// <summary>
	/// Created once inside _monster_slot on the first open and reused on later opens.
	/// </summary>
	fcUI_MonsterInfo _ui_monster_info = null;
	/// <summary>
	/// The label found under _btn_reward in OnAwake; Update rewrites it with the countdown.
	/// </summary>
	Text _reward_text_title = null;
	/// <summary>
	/// Latch for the reward countdown: false while the countdown text is being rewritten, set true
	/// once the reward end time passes so Update stops touching the label. It is reset on each
	/// open.
	/// </summary>
	bool _able_reward = false;

	public override fcE_UI_Type p_ui_type { get { return fcE_UI_Type.Popup_Common_StageBossStart; } }

	protected override void OnAwake()
	{
		base.OnAwake();

		if(_monster_desc != null) _monster_desc.text = string.Empty;

		// Unity object test, so a missing or destroyed button is skipped.
		if(_btnBattleStart)
		{
			fcUIUtil.SetGameTextToChild( _btnBattleStart.gameObject, "Text", "UI_Battle_Mission_Start" );
			_btnBattleStart.onClick.AddListener( _ClickBattleStart );
		}

		if(_btn_reward_info != null) _btn_reward_info.onClick.AddListener(_ClickRewardInfo);
		if(_reward_text != null) _reward_text.text = fcSingleton<fcGameText>.Instance.GetText("UI_RegionBoss_Reward_Text");
		if(_btn_reward != null)
		{
			_reward_text_title = fcUIUtil.FindComponent<Text>(_btn_reward.gameObject, "Text");
			_reward_text_title.text = fcSingleton<fcGameText>.Instance.GetText("UI_RegionBoss_Reward_Button");
			_btn_reward.onClick.AddListener(_ClickReward);
		}

		// Atrribute
		if ( _attribute_text != null )
			_attribute_text.text = fcSingleton<fcGameText>.Instance.GetText( "UI_Label_Property" );

		if(_label_finder != null) _label_finder.text = fcSingleton<fcGameText>.Instance.GetText("UI_RegionBoss_Finder");

		// Each slot's tooltip gets the same offset, anchored to _attribute.
		for( int i = 0; i < _stage_attribute_info.Length; ++i )
		{
			if ( _stage_attribute_info[ i ] )
				_stage_attribute_info[ i ].SetTooltipPos( _attribute, new Vector3( -130, 150 ) );
		}

		// Stays hidden until _SetAttributeIcon finds at least one feature.
		fcUIUtil.SetActive( _attribute_base, false );

		_SetPresetItem(1);
	}

	protected override void _OpenUI( object param = null )
	{
		// Cleared so the countdown label runs again for the newly opened boss.
		_able_reward = false;

		fcRegionBossData region_boss_data = param as fcRegionBossData;
		// A parameter that is not boss data, or an unknown stage key, returns before base._OpenUI,
		// so nothing on the popup is refreshed.
		if(region_boss_data == null) return;

		fcDataInfoStage dataStage = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoStage>(region_boss_data._data_region_boss._stage_key, fcE_DATAINFO_TYPE.Stage);
		if(dataStage == null) return;

		// The base popup receives stage data, not boss data; the boss-specific parts are filled
		// afterwards.
		base._OpenUI( dataStage );

		_SetRegionBossDetailInfo(region_boss_data);
	}

	void _SetRegionBossDetailInfo(fcRegionBossData region_boss_data)
	{
		_region_boss_data = region_boss_data;

		if(_monster_slot != null)
		{
			if(_ui_monster_info == null)
			{
				GameObject goMonsterInfo = null;
				// Instantiates the drag-info monster prefab as a child of the slot.
				fcUIUtil.CreateUIInstanceObject(out goMonsterInfo, fcResourceManager.LoadPrefab(AssetName.Prefab.MONSTERINFO_DRAGINFO), _monster_slot);
				_ui_monster_info = goMonsterInfo.GetComponent<fcUI_MonsterInfo>();
			}

			if(_ui_monster_info != null)
			{
				_ui_monster_info.SetData(region_boss_data._data_monster);
			}
		}

		if(_monster_desc != null)
		{
			_monster_desc.text = string.Format("Lv.{0} {1}", region_boss_data._region_boss_info._region_boss_level, region_boss_data._data_monster._name);
		}

		// Max HP is taken at the boss's level. For example, boss HP 2500 against a max of 10000
		// gives 0.25 on the slider and "25.0" in the text.
		float max_hp = region_boss_data._data_monster.GetStatValue(HERO_STAT_TYPE.MaxHp, (int)region_boss_data._region_boss_info._region_boss_level);
		float percent = region_boss_data._region_boss_detail_info._boss_hp / max_hp;

		if(_monster_hp != null)
		{
			_monster_hp.value = percent;
		}

		if(_monster_hp_text != null)
		{
			string text = fcSingleton<fcGameText>.Instance.GetText("UI_RegionReward_Clear_Percent");
			// Fills the {Value} placeholder with one decimal place.
			text = text.Replace("{Value}", (percent*100f).ToString("f1"));
			_monster_hp_text.text = text;
		}

		if(_finder_name != null)
		{
			_finder_name.text = fcNetManager.ConvertString(region_boss_data._region_boss_info._buddy_name);
		}

		if(_play_count != null)
		{
			// Plays left are the stamina cap minus plays used. For example, a cap of 3 with 1 play
			// used gives Count 2 and Max 3.
			int play_count = (int)fcSingleton<fcPlayerInfo>.Instance.MaxRegionBossStamina - region_boss_data._region_boss_info._play_cnt;
			string text = fcSingleton<fcGameText>.Instance.GetText("UI_RegionBoss_Play_Count_Detail");
			text = text.Replace("{Count}", play_count.ToString());
			text = text.Replace("{Max}", fcSingleton<fcPlayerInfo>.Instance.MaxRegionBossStamina.ToString());
			_play_count.text = text;
		}

		if(_remain_time != null)
		{
			// Measured against local DateTime.Now.
			TimeSpan time_span = _region_boss_data._region_boss_info._end_time - DateTime.Now;
			_remain_time.text = fcUIUtil.GetTimeSpanText(time_span);
		}

		// Must run after _region_boss_data is assigned, because it reads that field.
		_CheckButtonActive();

		// 보스 스테이지용 스테이지 feature 정보 가져오기
		fcSingleton<fcStageManager>.Instance.LoadStageInfoOnly( region_boss_data._data_region_boss._stage_key );

		// 스테이지 feature에 대한 정보 갱신
		_SetAttributeIcon( fcSingleton<fcStageManager>.Instance.sector );
	}

	void Update()
	{
		// The timer only ticks while the timer object is visible, which is only in the battle
		// layout; the boss data's Update returns the remaining time.
		if(_remain_time != null && _region_boss_data != null && _timer != null && _timer.activeSelf == true)
		{
			TimeSpan time_span = _region_boss_data.Update();
			_remain_time.text = fcUIUtil.GetTimeSpanText(time_span);

			// Switches layouts once when a reward becomes available. After the switch the ranking
			// object is active and the timer is hidden, so this branch does not repeat.
			if(_region_boss_data._region_boss_info._is_able_receive_reward == true &&
				_total_ranking_object != null && _total_ranking_object.activeSelf == false)
			{
				_CheckButtonActive();
			}
		}
		
		// Reward button text
		if(_region_boss_data != null && _reward_text_title != null && _region_boss_data._region_boss_info._is_able_receive_reward == true && _able_reward == false)
		{
			// Until the reward end time, the button shows the calculating text with the remaining
			// time on a second line. With 90 seconds left, the second line shows the text for a
			// 90-second span.
			TimeSpan time_span = _region_boss_data._region_boss_detail_info._reward_end_time - DateTime.Now;
			if(time_span.TotalSeconds > 0)
			{
				string str = fcUIUtil.GetTimeSpanText(time_span);
				_reward_text_title.text = string.Format("{0}\n({1})", fcSingleton<fcGameText>.Instance.GetText("UI_RegionBoss_Reward_Calculating"), str);
			}
			else
			{
				// After the end time, the latch is set and the plain label is restored, so later
				// frames skip this block.
				_able_reward = true;
				_reward_text_title.text = fcSingleton<fcGameText>.Instance.GetText("UI_RegionBoss_Reward_Button");
			}
		}
	}

	/// <summary>
	/// The two branches mirror each other. The reward layout hides the start button, deck, talent
	/// point, HP slider, rank scroll and timer, and shows the reward button and total ranking. The
	/// battle layout does the reverse.
	/// </summary>
	void _CheckButtonActive()
	{
		if(_region_boss_data._region_boss_info._is_able_receive_reward == true)
		{
			if(_btnBattleStart)
			{
				_btnBattleStart.gameObject.SetActive( false );
			}
			if(_btn_reward)
			{
				_btn_reward.gameObject.SetActive( true );
			}

			if(_deck_info_object)
			{
				_deck_info_object.gameObject.SetActive(false);
			}

			fcUIUtil.SetActive(_goTalentPoint, false);

			if(_total_ranking_object)
			{
				_total_ranking_object.gameObject.SetActive(true);
				if(_total_rank_scroll_rect != null)
				{
					// The ranking is refreshed after the object is activated, so the scroll rect
					// builds its rows at once instead of waiting for OnEnable.
					_total_rank_scroll_rect.Refresh(_region_boss_data._region_boss_no);
				}
			}

			if(_monster_hp)
			{
				_monster_hp.gameObject.SetActive(false);
			}
			if(_scroll_rect)
			{
				_scroll_rect.gameObject.SetActive(false);
			}

			if(_timer != null)
			{
				_timer.gameObject.SetActive(false);
			}
		}
		else
		{
			if(_btnBattleStart)
			{
				_btnBattleStart.gameObject.SetActive( true );
			}
			if(_btn_reward)
			{
				_btn_reward.gameObject.SetActive( false );
			}

			fcUIUtil.SetActive(_goTalentPoint, true);

			if(_deck_info_object)
			{
				_deck_info_object.gameObject.SetActive(true);
			}

			if(_total_ranking_object)
			{
				_total_ranking_object.gameObject.SetActive(false);
			}
			if(_monster_hp)
			{
				_monster_hp.gameObject.SetActive(true);
			}
			if(_scroll_rect)
			{
				_scroll_rect.gameObject.SetActive(true);
				// Activated just above, so this refresh runs right away.
				_scroll_rect.Refresh(_region_boss_data._region_boss_no);
			}

			if(_timer != null)
			{
				_timer.gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Does nothing once a reward is available. A finished boss is removed from player data, the
	/// minimap and lobby popup are told to refresh, and this window closes.
	/// </summary>
	void _ClickBattleStart()
	{
		if(_region_boss_data._region_boss_info._is_able_receive_reward == false)
		{
			if(_region_boss_data._game_over == true)
			{
				fcSingleton<fcUIManager>.Instance.ShowMessageBoxFromGameText("UI_RegionBoss_GameOver", fcE_MESSAGEBOX_TYPE.OK);

				fcSingleton<fcPlayerInfo>.Instance.RemoveRegionBossData(_region_boss_data._region_boss_no);
				fcSingleton<fcPlayerInfo>.Instance.RefreshRegionBossData();

				// 리전보스 정보 초기화
				fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Mission_Minimap, (int)fcUI_Battle_Mission.fcE_Sub_Type.RefreshRegionBoss);

				// 팝업 종료
				fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_Lobby_StageBoss, (int)fcUI_StageBossLobbyPopup.fcE_Sub_Type.Refresh);

				// 지역보스 시작창 종료
				_CloseWindow();
			}
			else
			{
				// Stops here if the deck does not pass the stage's deck-count check.
				if(!fcSingleton<fcPlayerInfo>.Instance.CheckStageEnterDeckCount(_stageData._stageType, _heroDeckIndex)) return;

				// Blocks when plays are used up. For example, play count 3 against a cap of 3
				// blocks the start.
				if(_region_boss_data._region_boss_info._play_cnt >= fcSingleton<fcPlayerInfo>.Instance.MaxRegionBossStamina)
				{
					fcSingleton<fcUIManager>.Instance.ShowMessageBoxFromGameText("UI_RegionBoss_Check_Play_Count", fcE_MESSAGEBOX_TYPE.OK);
					return;
				}

				// Counts the player's bosses that are over with a reward still pending. Five or
				// more such bosses block starting another battle.
				int count = 0;
				foreach(fcRegionBossData data in fcSingleton<fcPlayerInfo>.Instance._region_boss_info_list.Values)
				{
					if(data._game_over == true && data._region_boss_info._is_able_receive_reward == true)
					{
						count++;
					}
				}

				if(count >= 5)
				{
					fcSingleton<fcUIManager>.Instance.ShowMessageBoxFromGameText("UI_RegionBoss_Dont_Reward", fcE_MESSAGEBOX_TYPE.OK);
					return;
				}

				// 리전보스 정보 초기화
				fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Mission_Minimap, (int)fcUI_Battle_Mission.fcE_Sub_Type.SaveMiniMapPos);

				// 선택한 영웅 덱 인덱스를 메모리에 기록
				fcSingleton<fcPlayerInfo>.Instance.SetContentUseHeroDeckIndex(_stageData._stageType, _heroDeckIndex);

				// The request carries the boss number, deck index, current auto-play flag and
				// preset index.
				fcSingleton<fcNetManager>.Instance.m_packetHandler_RegionBoss.Packet_StartRegionBossReq(_region_boss_data._region_boss_no, _heroDeckIndex, fcSingleton<fcBattleManager>.Instance.isAutoPlay, false, _presetIndex);
			}
		}
	}

	/// <summary>
	/// Asks for the reward only after the reward end time; before that, a message is shown instead.
	/// This uses the same cutoff as Update's countdown label.
	/// </summary>
	void _ClickReward()
	{
		if(_region_boss_data._region_boss_info._is_able_receive_reward == true)
		{
			TimeSpan time_span = _region_boss_data._region_boss_detail_info._reward_end_time - DateTime.Now;
			if(time_span.TotalSeconds > 0)
			{
				fcSingleton<fcUIManager>.Instance.ShowMessageBoxFromGameText("UI_RegionBoss_Update_Reward", fcE_MESSAGEBOX_TYPE.OK);
				return;
			}

			fcSingleton<fcNetManager>.Instance.m_packetHandler_RegionBoss.Packet_GetRegionBossRewardReq(_region_boss_data._region_boss_no);
		}
	}

	void _ClickRewardInfo()
	{
		// Reward groups are looked up by the boss's group key and level; an empty list opens
		// nothing.
		List<int> total_ranking_reward_group = fcSingleton<fcDataManager>.Instance.GetRegionBossRankingRewardGroupKey(
			_region_boss_data._data_region_boss._group_key, _region_boss_data._region_boss_info._region_boss_level);

		if(total_ranking_reward_group.Count == 0) return;

		fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Common_StageInfo_Reward, total_ranking_reward_group, fcE_Canvas_SortOrder.Popup);
	}

	void _SetAttributeIcon( fcStageSector sector )
	{
		// A null sector counts as zero features.
		int _count = sector == null ? 0 : sector._stage_feature_types.Count;

		// Attribute on/off
		fcUIUtil.SetActive( _attribute_base, ( _count > 0 ) );

		// 최대 출력 수만큼 스테이지 유닛을 만든다
		if ( _count > 0 )
		{
			for ( int i = 0; i < _stage_attribute_info.Length; ++i )
			{
				// Slot i is shown only if there is a feature at index i and its key exists in
				// dicStageFeature. With two features and three slots, slot 2 is hidden; a feature
				// with an unknown key also hides its own slot.
				bool _flag = ( _count > i ) ? true : false;
				if ( _flag == true )
					_flag = ( fcSingleton<fcDataManager>.Instance._other_data.dicStageFeature.ContainsKey( sector._stage_feature_types[i] ) == true ) ? true : false;

				fcUIUtil.SetActive( _stage_attribute_info[ i ], _flag );

				if ( _flag == true )
					_stage_attribute_info[ i ].SetData( fcSingleton<fcDataManager>.Instance._other_data.dicStageFeature[ sector._stage_feature_types[ i ] ] );
			}
		}
	}
}

/*
 * Loads tutorial scripts from the tutorial data table, skipping keys already marked completed and
 * those whose script resource is missing, then indexes every condition of the loaded tutorials by
 * condition type. CheckConditionType re-evaluates one type's conditions against player, UI and
 * battle state and sets each condition's checked flag. Run then picks the first loaded tutorial
 * whose IsCompleteCondition holds, and Execute starts its first step. NextStep ends the current
 * step and starts the next, calling EndTutorial after the last one. The completed-key list, fed by
 * AddTutorialCompleteKey and RemoveTutorial, survives Init but is emptied by Clear.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class fcTutorialManager : fcSingleton<fcTutorialManager>
{
	private fcTutorialInfo _current_tutorial;
	private int _current_step = 0;
	private fcUI_TutorialSpeechBox _tutorial_speech_box;
	private Canvas _cursor_canvas;
	private fcUIButton _skip_button;
	private Dictionary<int, fcTutorialInfo> _tutorial_list = new Dictionary<int, fcTutorialInfo>();
	private Dictionary<fcE_Tutorial_Condition_Type, List<fcTutorialCondition>> _check_conditions = new Dictionary<fcE_Tutorial_Condition_Type, List<fcTutorialCondition>>();
	private List<int> _tutorial_complete_list = new List<int>();
	private bool _is_send_req = false;

	public fcTutorialInfo p_current_tutorial { get { return _current_tutorial; } }

	/// <summary>
	/// The tutorial layers stack above this base: background 1600, UI 1601, cursor 1602, speech
	/// 1603 and skip 1604, so the skip button draws above everything else.
	/// </summary>
	public int p_background_sorting_order { get { return 1600; } }
	public int p_ui_sorting_order { get { return p_background_sorting_order + 1; } }
	public int p_cursor_sorting_order { get { return p_background_sorting_order + 2; } }
	public int p_speech_sorting_order { get { return p_background_sorting_order + 3; } }
	public int p_skip_sorting_order { get { return p_background_sorting_order + 4; } }

	/// <summary>
	/// A pending completion request also counts as running, which keeps Run from starting another
	/// tutorial until RemoveTutorial, Init or Clear resets the flag.
	/// </summary>
	public bool p_is_run { get { return (_current_tutorial != null || _is_send_req); } }

	public void Init()
	{
		// Only the loaded tutorials are reset here. The completed list is kept, so keys added
		// through AddTutorialCompleteKey before Init are skipped by the check below.
		_tutorial_list.Clear();

		_is_send_req = false;

		Dictionary<int, fcDataInfoBase> data_info_list = fcSingleton<fcDataManager>.Instance.GetDataInfoList(fcE_DATAINFO_TYPE.Tutorial);
		foreach (fcDataInfoTutorial dataInfo in data_info_list.Values)
		{
			// 깨어진 튜토리얼은 넘긴다.
			if (_tutorial_complete_list.Contains(dataInfo._key))
				continue;

			if (!fcResourceManager.IsExistResource(dataInfo._tutorial_script))
				continue;

			fcTutorialInfo tutorial_info = new fcTutorialInfo();
			tutorial_info.Load(dataInfo._tutorial_script, true);
			tutorial_info._data_key = dataInfo._key;
			_tutorial_list.Add(tutorial_info._data_key, tutorial_info);
		}
	
		// The index must be rebuilt before the check, and every type is evaluated so the flags
		// match the current state before the first Run.
		_RefreshCondition();

		_CheckAllConditionType();
	}

	public void AddTutorialCompleteKey(List<int> tutorial_key_list)
	{
		// Duplicates are not filtered, which is harmless because the list is only read through
		// Contains.
		_tutorial_complete_list.AddRange(tutorial_key_list);
	}

	/// <summary>
	/// Returns the first pregame tutorial key, in the pregame data order, that is not yet
	/// completed, or 0 when none is left. For example, keys [101, 102] with 101 completed give 102.
	/// </summary>
	public int CheckPregame()
	{
		fcDataManager dataManager = fcSingleton<fcDataManager>.Instance;
		for (int i = 0; i < dataManager._other_data._pregame_data.Count; i++)
		{
			fcPregameData pregameData = dataManager._other_data._pregame_data[i];
			if (_tutorial_complete_list.Contains(pregameData._tutorial_key))
				continue;
			return pregameData._tutorial_key;
		}
		return 0;
	}

	/// <summary>
	/// Unlike Init, this also empties the completed list and the condition index. The cached cursor
	/// canvas, skip button and speech box are kept.
	/// </summary>
	public void Clear()
	{
		_is_send_req = false;

		if (_current_tutorial != null)
		{
			_current_tutorial.Destory();
		}
		_current_tutorial = null;
		_tutorial_list.Clear();
		_check_conditions.Clear();
		_tutorial_complete_list.Clear();
	}

	/// <summary>
	/// Builds a map from condition type to all conditions of that type across the loaded tutorials.
	/// A type with no conditions gets no entry.
	/// </summary>
	private void _RefreshCondition()
	{
		_check_conditions.Clear();
		foreach (fcTutorialInfo tutorial_info in _tutorial_list.Values)
		{
			for (int condition_index = 0; condition_index < tutorial_info._conditions.Count; condition_index++)
			{
				fcTutorialCondition tutorial_condition = tutorial_info._conditions[condition_index];

				List<fcTutorialCondition> tutorial_condition_list = null;
				if (_check_conditions.TryGetValue(tutorial_condition._condition_type, out tutorial_condition_list))
				{
					tutorial_condition_list.Add(tutorial_condition);
				}
				else
				{
					tutorial_condition_list = new List<fcTutorialCondition>();
					tutorial_condition_list.Add(tutorial_condition);
					_check_conditions.Add(tutorial_condition._condition_type, tutorial_condition_list);
				}
			}
		}

		// 사전 게임 튜토리얼을 재조정
		List<fcTutorialCondition> pregame_condition_list = null;
		// Pregame conditions are sorted by their owning tutorial's data key in ascending order,
		// because _CheckPregame evaluates only element 0. For example, tutorials 30 and 10 put
		// tutorial 10's condition first.
		if (_check_conditions.TryGetValue(fcE_Tutorial_Condition_Type.Pregame, out pregame_condition_list))
		{
			pregame_condition_list.Sort(delegate(fcTutorialCondition x, fcTutorialCondition y)
			{
				return x.p_tutorial_info._data_key.CompareTo(y.p_tutorial_info._data_key);
			});
		}
	}

	private void _CheckAllConditionType()
	{
		// Every enum value is tried. Types with no entry in the index return early in
		// CheckConditionType.
		foreach(fcE_Tutorial_Condition_Type eType in Enum.GetValues(typeof(fcE_Tutorial_Condition_Type)))
		{
			CheckConditionType(eType);
		}
	}

	public Canvas GetCursorCanvas()
	{
		// The cursor canvas is looked up once under the tutorial canvas, given the cursor sorting
		// order, and then cached.
		if (_cursor_canvas == null)
		{
			Canvas tutorial_canvas = fcSingleton<fcUIManager>.Instance.GetCanvas(fcE_Canvas_SortOrder.Tutorial);
			_cursor_canvas = fcUIUtil.FindComponent<Canvas>(tutorial_canvas.gameObject, "Cursor_Canvas");
			_cursor_canvas.overrideSorting = true;
			_cursor_canvas.sortingOrder = fcSingleton<fcTutorialManager>.Instance.p_cursor_sorting_order;
		}
		return _cursor_canvas;
	}

	/// <summary>
	/// Clears the pending-request flag and marks the key completed even if it was not loaded. The
	/// index is rebuilt, but no condition is re-evaluated here.
	/// </summary>
	public void RemoveTutorial(int key)
	{
		_is_send_req = false;
		_tutorial_complete_list.Add(key);
		if (_tutorial_list.ContainsKey(key))
		{
			_tutorial_list.Remove(key);
		}
		_RefreshCondition();
	}

	public void Execute()
	{
        if (_current_tutorial == null)
            return;

		// A tutorial always starts from its first step. If it has no steps, the method returns and
		// leaves _current_tutorial set.
		_current_step = 0;
		if (_current_step >= _current_tutorial._step_container._tutorial_steps.Count)
			return;

		// The skip button is looked up and its listener registered only on first use, so repeated
		// Execute calls do not stack click handlers.
		if (_skip_button == null)
		{
			Canvas tutorial_canvas = fcSingleton<fcUIManager>.Instance.GetCanvas(fcE_Canvas_SortOrder.Tutorial);

			Canvas skip_canvas = fcUIUtil.FindComponent<Canvas>(tutorial_canvas.gameObject, "Skip_Canvas");
			skip_canvas.overrideSorting = true;
			skip_canvas.sortingOrder = p_skip_sorting_order;

			_skip_button = fcUIUtil.FindComponent<fcUIButton>(tutorial_canvas.gameObject, "Btn_Skip");
			_skip_button.onClick.AddListener(_Skip);
		}

		// A pregame tutorial sends a request to pause the battle and keeps the skip button hidden.
		// Other tutorials show the skip button.
		if (_current_tutorial._is_pregame)
		{
			fcSingleton<fcNetManager>.Instance.m_packetHandler_Battle.BattlePauseReq(true);
		}
		else
		{
			_skip_button.SetActive(true);
		}

		_current_tutorial._step_container._tutorial_steps[_current_step].Execute();
	}

	private void _Skip()
	{
		EndTutorial();
	}

	public void NextStep()
	{
		if (_current_tutorial == null)
			return;

		if (_current_step >= _current_tutorial._step_container._tutorial_steps.Count)
			return;

		fcTutorialStepBase current_step = _current_tutorial._step_container._tutorial_steps[_current_step];
		// A MovePopup step can absorb the advance: when its own NextStep returns true, the
		// manager's step index stays where it is.
		if (current_step.p_step_type == fcE_TutorialStep_Type.MovePopup)
		{
			fcTutorialStepMovePopup step_movePopup = current_step as fcTutorialStepMovePopup;
			if (step_movePopup.NextStep())
				return;
		}

		// The current step is ended before the index moves, so its UI is torn down before the next
		// step's Execute runs.
		_current_tutorial._step_container._tutorial_steps[_current_step].End();

		_current_step++;
		// Advancing past the last step finishes the tutorial through EndTutorial.
		if (_current_step >= _current_tutorial._step_container._tutorial_steps.Count)
		{
			EndTutorial();
			return;
		}

		_current_tutorial._step_container._tutorial_steps[_current_step].Execute();
	}

	public void SendCompleteTutorial()
	{
		if (_current_tutorial == null)
			return;

		// Nothing is sent for a key that is already completed. Otherwise the pending flag keeps
		// p_is_run true until RemoveTutorial clears it.
		if (!_tutorial_complete_list.Contains(_current_tutorial._data_key))
		{
			_is_send_req = true;

			// tutorial complete packet 을 전송하기 전에, 메인 퀘스트 보상을 받는다.
			int main_quest_key = _current_tutorial.GetRewardMainQuestKey();
			// The reward request goes out only when the tutorial names a quest and that quest is
			// the player's current main quest.
			if (main_quest_key != 0)
			{
				fcDataInfoQuest cur_mainQuest = fcSingleton<fcPlayerInfo>.Instance.GetCurrentMainQuest();
				if (cur_mainQuest != null && cur_mainQuest._key == main_quest_key)
				{
					fcSingleton<fcNetManager>.Instance.m_packetHandler_Quest.GetQuestRewardReq(main_quest_key);
				}
			}

			// tutorial complete packet 을 전송하기 전에, 영웅 특급 승진을 한다.
			int hero_key = _current_tutorial.GetHeroInfoGradeUpKey();
			if (hero_key != 0)
			{
				HeroInfo hero_info = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfoByKey(hero_key);
				if (hero_info != null)
				{
					fcDataInfoHeroUpgrade data_info_herogradeup = null;
					// The upgrade request uses the gold cost and card count from the upgrade data
					// that IsHeroUpgrade returns. The card count is narrowed to ushort for the
					// packet.
					if (fcUIUtil.IsHeroUpgrade(out data_info_herogradeup, hero_info, 0, true, true))
					{
						int gold = data_info_herogradeup._costGold;
						int herocard_num = data_info_herogradeup._heroCardNum;

						fcSingleton<fcNetManager>.Instance.m_packetHandler_Hero.UpgradeHeroReq(hero_info.hero_no, gold, (ushort)herocard_num);
					}
				}
			}

            // The completion packet is sent last, after any reward and upgrade requests.
            fcSingleton<fcNetManager>.Instance.m_packetHandler_System.Packet_CompleteTutorialReq(_current_tutorial._data_key);
		}
	}

	/// <summary>
	/// A non-pregame tutorial reports completion. A pregame tutorial is not reported: the battle is
	/// unpaused, and the tutorial is dropped from the loaded set without being added to the
	/// completed list. Conditions are then re-evaluated so the next pregame tutorial can qualify.
	/// </summary>
	public void EndTutorial()
	{
		if (_current_tutorial != null)
		{
			if (!_current_tutorial._is_pregame)
				SendCompleteTutorial();

			_current_tutorial.Destory();

			if (_current_tutorial._is_pregame)
			{
				fcSingleton<fcNetManager>.Instance.m_packetHandler_Battle.BattlePauseReq(false);
				_tutorial_list.Remove(_current_tutorial._data_key);
				_RefreshCondition();
                _CheckAllConditionType();
			}

			// Cleared only after the pregame block, which still reads the tutorial's data key.
			_current_tutorial = null;
		}

		// The skip button is hidden even when no tutorial was running.
		if (_skip_button != null)
		{
			_skip_button.SetActive(false);
		}
	}

	public fcUI_TutorialSpeechBox GetTutorialSpeechBox()
	{
		// The speech box UI is loaded once under Speech_Canvas, at the speech sorting order, and
		// then reused.
		if (_tutorial_speech_box == null)
		{
			Canvas tutorial_canvas = fcSingleton<fcUIManager>.Instance.GetCanvas(fcE_Canvas_SortOrder.Tutorial);
			Canvas speech_canvas = fcUIUtil.FindComponent<Canvas>(tutorial_canvas.gameObject, "Speech_Canvas");
			speech_canvas.overrideSorting = true;
			speech_canvas.sortingOrder = p_speech_sorting_order;
			_tutorial_speech_box = fcSingleton<fcUIManager>.Instance.LoadUI<fcUI_TutorialSpeechBox>("UI_TutorialSpeechBox", speech_canvas.gameObject, false, false, false);
		}
		return _tutorial_speech_box;
	}

    /// <summary>
    /// Returns true as soon as any loaded tutorial's IsCompleteConditionWithoutPlace holds, and
    /// false when none is loaded.
    /// </summary>
    public bool IsTutorialWithoutPlace()
    {
        bool has_tutorial = false;
        foreach (fcTutorialInfo info in _tutorial_list.Values)
        {
            if (info.IsCompleteConditionWithoutPlace())
            {
                has_tutorial = true;
                break;
            }
        }
        return has_tutorial;
    }

	/// <summary>
	/// Does nothing while a tutorial or a completion request is in progress.
	/// </summary>
	public void Run()
	{
		if (p_is_run)
			return;

		fcE_UI_Type[] queueCheckList = new fcE_UI_Type[] 
		{ 
			fcE_UI_Type.Popup_Common_RewardList,
			fcE_UI_Type.Popup_Lobby_Attendance,
			fcE_UI_Type.Popup_Common_PlayerLevelUp,
			fcE_UI_Type.Popup_Shop_List_CardPluck,
            fcE_UI_Type.Popup_Hero_Lobby_StoryBook_Notice,
            fcE_UI_Type.Popup_MainQuest_RewardNotice,
			fcE_UI_Type.Popup_TimeLeap,
			fcE_UI_Type.Popup_TimeLeapResult
		};

		// While a focused popup exists, any listed popup that is active postpones the tutorial.
		if (fcSingleton<fcUIManager>.Instance.p_currentFocusPopup != null)
		{
			for (int i = 0; i < queueCheckList.Length; i++)
			{
				if (_IsActivePopupState(queueCheckList[i]))
					return;
			}
		}

		// A listed popup still waiting in the UI queue also postpones it, so tutorials start only
		// after those popups have shown.
		for (int i = 0; i < queueCheckList.Length; i++)
		{
			if (fcSingleton<fcUIManager>.Instance.ExistQueuePopup(queueCheckList[i]))
				return;
		}

        // Takes the first loaded tutorial whose IsCompleteCondition returns true. When none
        // matches, _current_tutorial stays null and Execute returns at once.
        foreach (fcTutorialInfo info in _tutorial_list.Values)
        {
            if (info.IsCompleteCondition())
            {
                _current_tutorial = info;
                break;
            }
        }

		Execute();
	}

	public void CheckConditionType(fcE_Tutorial_Condition_Type condition_type)
	{
		List<fcTutorialCondition> check_conditions = null;
		// Types absent from the index leave their conditions untouched.
		if (!_check_conditions.TryGetValue(condition_type, out check_conditions))
			return;

		switch (condition_type)
		{
			case fcE_Tutorial_Condition_Type.ChangeScene:
				_CheckChangeScene(check_conditions);
				break;
			case fcE_Tutorial_Condition_Type.OpenWindow:
				_CheckOpenWindow(check_conditions);
				break;
			case fcE_Tutorial_Condition_Type.ClearTutorial:
				_CheckClearTutorial(check_conditions);
				break;
			case fcE_Tutorial_Condition_Type.ClearStage:
				_CheckClearStage(check_conditions);
				break;
            case fcE_Tutorial_Condition_Type.ClearMainQuest:
                _CheckClearMainQuest(check_conditions);
                break;
			case fcE_Tutorial_Condition_Type.RewardMainQuest:
				_CheckRewardMainQuest(check_conditions);
				break;
			case fcE_Tutorial_Condition_Type.PlayerLevel:
				_CheckPlayerLevel(check_conditions);
				break;
			case fcE_Tutorial_Condition_Type.HasItem:
				_CheckHasItem(check_conditions);
				break;
			case fcE_Tutorial_Condition_Type.HasEquipment:
				_CheckHasEquipment(check_conditions);
				break;
			case fcE_Tutorial_Condition_Type.HasCarat:
				_CheckHasCarat(check_conditions);
				break;
			case fcE_Tutorial_Condition_Type.HasGold:
				_CheckHasGold(check_conditions);
				break;
			case fcE_Tutorial_Condition_Type.HasJewel:
				_CheckHasJewel(check_conditions);
				break;
			case fcE_Tutorial_Condition_Type.HasCostume:
				_CheckHasCostume(check_conditions);
				break;
			case fcE_Tutorial_Condition_Type.Pregame:
				_CheckPregame(check_conditions);
				break;
			case fcE_Tutorial_Condition_Type.Character_HP:
				_CheckCharacter_HP(check_conditions);
				break;
            case fcE_Tutorial_Condition_Type.HeroInfo_GradeUp:
                _CheckHeroInfo_GradeUp(check_conditions);
                break;
            case fcE_Tutorial_Condition_Type.HeroInfo_HasHero:
                _CheckHeroInfo_HasHero(check_conditions);
                break;
            case fcE_Tutorial_Condition_Type.HeroInfo_HeroLevel:
                _CheckHeroInfo_HeroLevel(check_conditions);
                break;
            case fcE_Tutorial_Condition_Type.Player_TalentPoint:
                _CheckPlayer_TalentPoint(check_conditions);
                break;
		}
	}

	private void _CheckChangeScene(List<fcTutorialCondition> conditions)
	{
		for (int i = 0; i < conditions.Count; i++)
		{
			conditions[i]._is_checked = false;
			fcE_GAME_SCENE_TYPE eSceneType = fcE_GAME_SCENE_TYPE.StartScene;
			// A scene name that cannot be parsed falls back to StartScene, so such a condition is
			// satisfied whenever the current scene is StartScene.
			try
			{
				eSceneType = (fcE_GAME_SCENE_TYPE)Enum.Parse(typeof(fcE_GAME_SCENE_TYPE), conditions[i]._param_string);
			}
			catch
			{
				eSceneType = fcE_GAME_SCENE_TYPE.StartScene;
			}

			if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == eSceneType)
			{
				conditions[i]._is_checked = true;
			}
		}
	}

	private void _CheckOpenWindow(List<fcTutorialCondition> conditions)
	{
		// The current window is the focused popup's type when a popup window is active, otherwise
		// the focused main panel's current tab, otherwise None.
		fcE_UI_Type eType = fcE_UI_Type.None;
		if (fcSingleton<fcUIManager>.Instance.IsActivePopupWindow())
		{
			if (fcSingleton<fcUIManager>.Instance.p_currentFocusPopup != null)
			{
				eType = fcSingleton<fcUIManager>.Instance.p_currentFocusPopup.p_ui_type;
			}
		}
		else if (fcUI_MainSlidePanelView.instance != null)
		{
			fcUI_MainSlidePanelView.PanelInfo info = fcUI_MainSlidePanelView.instance.GetPanelInfo(fcUI_MainSlidePanelView.instance.focusPanelIndex);
			if (info != null)
			{
				eType = info._panel.p_current_tab;
			}
		}

		string window_name = eType.ToString();

		for (int i = 0; i < conditions.Count; i++)
		{
			fcTutorialCondition condition = conditions[i];
			// With _param_bool set, the condition ignores the name and holds only while no popup
			// window is active.
			if (condition._param_bool) // 팝업 열림 체크
			{
				if (fcSingleton<fcUIManager>.Instance.IsActivePopupWindow())
				{
					condition._is_checked = false;
				}
				else
				{
					condition._is_checked = true;
				}
			}
			else
			{
				// Otherwise the enum name is compared with the string. For example, "None" matches
				// when no window could be determined.
				condition._is_checked = (condition._param_string == window_name);
			}
		}
	}

	private void _CheckClearTutorial(List<fcTutorialCondition> conditions)
	{
		for (int i = 0; i < conditions.Count; i++)
		{
			conditions[i]._is_checked = false;
			// Holds once the tutorial key in _param_int is in the completed list.
			if (!_tutorial_complete_list.Contains(conditions[i]._param_int))
				continue;

			conditions[i]._is_checked = true;
		}
	}

	/// <summary>
	/// Compares the required position (difficulty _param_int2, region _param_int3, stage
	/// _param_int4) lexicographically with the record of stage _param_int. A cleared record always
	/// passes. For example, required (1,2,3) against record (1,2,5) passes on the stage, while
	/// record (0,9,9) fails on difficulty.
	/// </summary>
	private void _CheckClearStage(List<fcTutorialCondition> conditions)
	{
		for (int i = 0; i < conditions.Count; i++)
		{
			fcTutorialCondition condition = conditions[i];
			condition._is_checked = false;

			StageRecordInfo stage_record = fcSingleton<fcPlayerInfo>.Instance.GetStageRecord(condition._param_int);
			// No record for the stage leaves the condition unchecked.
			if (stage_record == null)
			{
				continue;
			}

			if(stage_record._is_clear)
			{
				condition._is_checked = true;
				continue;					
			}

			if (condition._param_int2 < stage_record._difficulty)
			{
				condition._is_checked = true;
				continue;
			}
			else if (condition._param_int2 > stage_record._difficulty)
			{
				continue;
			}

			if (condition._param_int3 < stage_record._region)
			{
				condition._is_checked = true;
				continue;
			}
			else if (condition._param_int3 > stage_record._region)
			{
				continue;
			}

			if (condition._param_int4 < stage_record._stage)
			{
				condition._is_checked = true;
				continue;
			}
			else if (condition._param_int4 > stage_record._stage)
			{
				continue;
			}

			// All three values are equal, so the recorded position is exactly the required one.
			condition._is_checked = true;
		}
	}

    private void _CheckClearMainQuest(List<fcTutorialCondition> conditions)
    {
        for (int i = 0; i < conditions.Count; i++)
        {
            fcTutorialCondition condition = conditions[i];
            if (condition == null)
                continue;

            condition._is_checked = false;

            ActiveQuestInfo active_quest = fcSingleton<fcPlayerInfo>.Instance.GetActiveQuestInfo(condition._param_int);
            // A quest that is not among the active quests leaves the condition unchecked.
            if (active_quest != null)
            {
                if (active_quest.IsCleard())
                {
                    condition._is_checked = true;
                }
            }
        }
    }

	private void _CheckRewardMainQuest(List<fcTutorialCondition> conditions)
	{
		for (int i = 0; i < conditions.Count; i++)
		{
			fcTutorialCondition condition = conditions[i];
			if (condition == null)
				continue;

			condition._is_checked = false;

			ActiveQuestInfo active_quest = fcSingleton<fcPlayerInfo>.Instance.GetActiveQuestInfo(condition._param_int);
			if (active_quest != null)
			{
				// Holds only between completion and the reward being claimed.
				if (active_quest._is_completed && !active_quest._is_rewarded)
				{
					condition._is_checked = true;
				}
			}
		}
	}

	private void _CheckPlayerLevel(List<fcTutorialCondition> conditions)
	{
		for (int i = 0; i < conditions.Count; i++)
		{
			fcTutorialCondition condition = conditions[i];
			condition._is_checked = false;
			// The condition holds at or above the level. For example, _param_int 5 with player
			// level 5 holds.
			if (condition._param_int <= fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.level)
			{
				condition._is_checked = true;
			}
		}
	}

	private void _CheckHasItem(List<fcTutorialCondition> conditions)
	{
		for (int i = 0; i < conditions.Count; i++)
		{
			fcTutorialCondition condition = conditions[i];
			condition._is_checked = false;

			ItemInfo item_info = fcSingleton<fcPlayerInfo>.Instance.GetItemInfoByItemKey(condition._param_int);
			// Holds when the item with key _param_int is owned in an amount of at least
			// _param_int2, compared as long.
			if (item_info != null && (long)item_info._value >= condition._param_int2)
			{
				condition._is_checked = true;
			}
		}
	}

	private void _CheckHasEquipment(List<fcTutorialCondition> conditions)
	{
		for (int i = 0; i < conditions.Count; i++)
		{
			fcTutorialCondition condition = conditions[i];
			condition._is_checked = false;
			
			EQUIPMENT_TYPE eType = EQUIPMENT_TYPE.Count;
			try
			{
				eType = (EQUIPMENT_TYPE)Enum.Parse(typeof(EQUIPMENT_TYPE), condition._param_string);
			}
			catch
			{
				eType = EQUIPMENT_TYPE.Count;
			}

			// An unparseable type string, or the Count sentinel itself, leaves the condition
			// unchecked.
			if (eType == EQUIPMENT_TYPE.Count)
				continue;

			EquipmentInfo findInfo = null;
			// Only the first owned equipment of the type, in dictionary enumeration order, is
			// tested.
			foreach (EquipmentInfo info in fcSingleton<fcPlayerInfo>.Instance.dicEquipmentList.Values)
			{
				fcDataInfoEquipment data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoEquipment>(info.key, fcE_DATAINFO_TYPE.Equipment);
				if (data._equipmentType == eType)
				{
					findInfo = info;
					break;
				}
			}

			if (findInfo != null)
			{
				// With _param_bool set, that piece must be equipped (hero_no not 0). Otherwise it
				// must be unequipped.
				if (condition._param_bool)
				{
					if (findInfo.hero_no != 0)
					{
						condition._is_checked = true;
					}
				}
				else
				{
					if (findInfo.hero_no == 0)
					{
						condition._is_checked = true;
					}
				}
			}
		}
	}

	private void _CheckHasCarat(List<fcTutorialCondition> conditions)
	{
		for (int i = 0; i < conditions.Count; i++)
		{
			fcTutorialCondition condition = conditions[i];
			// Holds when the reward carat total, widened to long, is at least _param_int.
			condition._is_checked = (long)fcSingleton<fcPlayerInfo>.Instance.p_reward_carat >= condition._param_int;
		}
	}

	private void _CheckHasGold(List<fcTutorialCondition> conditions)
	{
		for (int i = 0; i < conditions.Count; i++)
		{
			fcTutorialCondition condition = conditions[i];
			// Holds when current gold, widened to long, is at least _param_int.
			condition._is_checked = (long)fcSingleton<fcPlayerInfo>.Instance.CurrentGold >= condition._param_int;
		}
	}

	private void _CheckHasJewel(List<fcTutorialCondition> conditions)
	{
		// Only jewels not set into a costume (costume key 0) are collected.
		List<fcJewelInfo> holdJewelList = new List<fcJewelInfo>();
		foreach (fcJewelInfo jewelInfo in fcSingleton<fcPlayerInfo>.Instance.p_DicJewelInfo.Values)
		{
			if (jewelInfo.p_CurrentCostumeKey != 0)
				continue;
			holdJewelList.Add(jewelInfo);
		}

		for (int i = 0; i < conditions.Count; i++)
		{
			fcTutorialCondition condition = conditions[i];
			// Holds when any unset jewel's data key equals _param_int.
			fcJewelInfo findIfno = holdJewelList.Find(delegate(fcJewelInfo item)
			{
				return item.JewelData._key == condition._param_int;
			});

			condition._is_checked = findIfno != null;
		}
	}

	private void _CheckHasCostume(List<fcTutorialCondition> conditions)
	{
		for (int i = 0; i < conditions.Count; i++)
		{
			fcTutorialCondition condition = conditions[i];
			// Holds when GetHeroOwnCostumeInfo finds a costume for the pair _param_int and
			// _param_int2.
			CostumeInfo costumeInfo = fcSingleton<fcPlayerInfo>.Instance.GetHeroOwnCostumeInfo(condition._param_int, condition._param_int2);
			condition._is_checked = costumeInfo != null;
		}
	}

	private void _CheckPregame(List<fcTutorialCondition> conditions)
	{
		if (conditions.Count == 0)
			return;

		// Only the first condition, which belongs to the lowest-key pregame tutorial after the
		// sort, is evaluated. The others keep their flags.
		conditions[0]._is_checked = false;

		int pregameStageKey = fcSingleton<fcDataManager>.Instance._other_data.GetPregameStageKey(conditions[0].p_tutorial_info._data_key);

		// Holds only when the tutorial's pregame stage is the selected stage and the battle is in
		// the Fighting state.
		if (pregameStageKey != fcSingleton<fcBattleManager>.Instance.SelectStageKey)
			return;

		if (fcSingleton<fcBattleManager>.Instance.p_current_state == null)
			return;

		if (fcSingleton<fcBattleManager>.Instance.p_current_state.p_state != fcE_Battle_State.Fighting)
			return;

		conditions[0]._is_checked = true;
	}

	private void _CheckCharacter_HP(List<fcTutorialCondition> conditions)
	{
		if (conditions.Count == 0)
			return;

		for (int i = 0; i < conditions.Count; i++)
		{
			fcTutorialCondition condition = conditions[i];
			condition._is_checked = false;

			// _param_string names the team to watch.
			TeamType eTeamType = (TeamType)Enum.Parse(typeof(TeamType), condition._param_string);

			foreach (fcCharacter character in fcSingleton<fcBattleManager>.Instance.p_character_list.Values)
			{
				if (character == null)
					continue;

				if (character.teamType != eTeamType)
					continue;

				// Holds when any character of that team is at or below _param_float percent of max
				// HP. For example, 30 gives a threshold of 0.3.
				if (character.characterInfo.p_Hp / character.characterInfo.p_Max_hp <= condition._param_float * 0.01f)
				{
					condition._is_checked = true;
					break;
				}
			}
		}
	}

    private void _CheckHeroInfo_GradeUp(List<fcTutorialCondition> conditions)
    {
        if (conditions.Count == 0)
            return;

        // Every flag is reset first, so a hero the player does not own leaves its condition false.
        for (int i = 0; i < conditions.Count; i++)
        {
            fcTutorialCondition condition = conditions[i];
            condition._is_checked = false;
        }

        int hero_count = 0;
        foreach (HeroInfo hero in fcSingleton<fcPlayerInfo>.Instance.dicHeroList.Values)
        {
            for (int i = 0; i < conditions.Count; i++)
            {
                fcTutorialCondition condition = conditions[i];
                // Each condition for this hero takes the result of IsHeroUpgrade.
                if (condition._param_int == hero.hero_key)
                {
                    fcDataInfoHeroUpgrade dataInfo = null;
                    condition._is_checked = fcUIUtil.IsHeroUpgrade(out dataInfo, hero, 0, false, true);
                    hero_count++;
                }
            }

            // Matching stops once the number of matched conditions reaches the condition count.
            if (hero_count == conditions.Count)
                break;
        }
    }

    private void _CheckHeroInfo_HasHero(List<fcTutorialCondition> conditions)
    {
        if (conditions.Count == 0)
            return;

        for (int i = 0; i < conditions.Count; i++)
        {
            fcTutorialCondition condition = conditions[i];
            condition._is_checked = false;
        }

        int hero_count = 0;
        foreach (HeroInfo hero in fcSingleton<fcPlayerInfo>.Instance.dicHeroList.Values)
        {
            for (int i = 0; i < conditions.Count; i++)
            {
                fcTutorialCondition condition = conditions[i];
                if (condition._param_int == hero.hero_key)
                {
                    // Owning the hero with key _param_int is enough.
                    condition._is_checked = true;
                    hero_count++;
                }
            }

            if (hero_count == conditions.Count)
                break;
        }
    }

    private void _CheckHeroInfo_HeroLevel(List<fcTutorialCondition> conditions)
    {
        if (conditions.Count == 0)
            return;

        for (int i = 0; i < conditions.Count; i++)
        {
            fcTutorialCondition condition = conditions[i];
            condition._is_checked = false;
        }

        int hero_count = 0;
        foreach (HeroInfo hero in fcSingleton<fcPlayerInfo>.Instance.dicHeroList.Values)
        {
            for (int i = 0; i < conditions.Count; i++)
            {
                fcTutorialCondition condition = conditions[i];
                // Holds for an owned hero whose level is at least _param_int2.
                if (condition._param_int == hero.hero_key &&
                    condition._param_int2 <= hero.level)
                {
                    condition._is_checked = true;
                    hero_count++;
                }
            }

            if (hero_count == conditions.Count)
                break;
        }
    }

    private void _CheckPlayer_TalentPoint(List<fcTutorialCondition> conditions)
    {
        if (conditions.Count == 0)
            return;

        for (int i = 0; i < conditions.Count; i++)
        {
            fcTutorialCondition condition = conditions[i];
            // Every condition gets the same value, true when the player has any talent point.
            // Condition parameters are not read.
            condition._is_checked = fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.talent_point > 0;
        }
    }

	private bool _IsActivePopupState(fcE_UI_Type popupType)
	{
		fcUI_PopupBase uiPopup = fcSingleton<fcUIManager>.Instance.GetUI<fcUI_PopupBase>(popupType);
		// Returns false when the UI is not loaded.
		return uiPopup != null && uiPopup.IsActive;
	}
}

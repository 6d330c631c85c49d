/*
 * Stage information popup opened with a stage data object. Opening loads the stage, shows the
 * start button for the stage type, fills the monster list and sets the auto-replay toggle. For
 * adventure stages a coroutine refreshes the ticket stamina text, start-button state and recovery
 * timer every half second, asking the server for fresh stamina at most once per five-second
 * window. A difficulty gauge is derived from the party score against the enemy score and also
 * gates the time leap popup. Start buttons validate the deck and stamina before sending the start
 * request.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class fcUI_StageInfoPopup : fcUI_StageInfoPopupBase
{
	[SerializeField]
	private fcUIButton _btnTimeLeap;			/// <summary> 타임점프하기 버튼 </summary>
	[SerializeField]
	private fcUIButton _btnAdventureStart;		/// <summary> 모험시작 버튼 </summary>
	[SerializeField]
	private Image _imgAdventureTicketIcon;		/// <summary> 모험 입장권 아이콘 </summary>
	[SerializeField]
	private Text	_txtAdventureTicketValue;	/// <summary> 모험 입장권 갯수 </summary>
	[SerializeField]
	private GameObject _goAdventureTicketRecoveryTime;	/// <summary> 모험 입장권 회복 시간 오브젝트 </summary>
	[SerializeField]
	private Text _txtAdventureTicketRecoveryTime;		/// <summary> 모험 입장권 회복 시간 텍스트 </summary>
	[SerializeField]
	private fcUIButton	_btnRewardInfo;					/// <summary> 보상 정보 보기 버튼 </summary>
	[SerializeField]
	private fcUI_ScrollRect	_monsterSlotScrollRect;		/// <summary> 몬스터 슬롯 스크롤바 </summary>
	[SerializeField]
	private GridLayoutGroup _monsterSlotGridLayoutGroup;/// <summary> 몬스터 슬롯 그리드 </summary>
	[SerializeField]
	private Text				_txtMonsterDescription;	/// <summary> 몬스터 설명글 </summary>
	[SerializeField]
	private fcUIToggle			_toggle_replay;				/// <summary> 전투 반복 토글 </summary>
	[SerializeField]
	private Text				_toggle_replay_text;		/// <summary> 전투 반복 텍스트 </summary>
	[SerializeField]
	private Text _txtStaminaAmount;		/// <summary> 기력 사용 양 <summary>
	[SerializeField]
	private Image _monster_difficulty_gage;     // 몬스터 난이도 게이지
	[SerializeField]
	private Text _monster_difficulty_text;      // 몬스터 난이도 텍스트

	//---------------------------------------------//
	private bool _isRegisterRecoveryTime = false;	/// <summary> Coroutine에 타임 관련을 등록했나 여부 </summary>
	private StringBuilder	_sbAdventureStaminaValue = null;
	/// <summary>
	/// While true, no new stamina request is sent; once the deadline stored below has passed the
	/// flag is cleared, so requests repeat at most about every five seconds plus one tick.
	/// </summary>
	private bool _isRequestGetStamina = false;		/// <summary> 기력 갱신 요청을 했나? </summary>
	private DateTime _requestGetStaminaAtTime = DateTime.Now;	/// <summary> 기력 갱신 요청한 시간 </summary>
	/// <summary>
	/// When true, turning the replay toggle on is reverted and a message is shown instead of the
	/// settings popup.
	/// </summary>
	private bool _isToggleImpossible = false;		/// <summary> 토글 시도가 불가능한가? </summary>
	private RectTransform _rtBattleStart;

	public override fcE_UI_Type			p_ui_type		{ get { return fcE_UI_Type.Popup_Common_StageInfo; } }

	///-------------------------------------------------------------
	protected override void OnAwake()
	{
		base.OnAwake();

		soundNameOpen = string.Empty;

		if (_txtMonsterDescription)
		{
			_txtMonsterDescription.text = fcSingleton<fcGameText>.Instance.GetText("UI_Battle_StageInfoPopup_Monster");
		}
		
		if (_btnAdventureStart)
		{
			fcUIUtil.SetGameTextToChild(_btnAdventureStart.gameObject, "Text", "UI_Battle_Mission_Start");
		}

		if (_btnRewardInfo)
		{
			fcUIUtil.SetGameTextToChild(_btnRewardInfo.gameObject, "Text", "UI_StageInfoPopup_RewardInfo");
			_btnRewardInfo.onClick.AddListener(_OnHandleClickedRewardInfo);
		}

		if (_toggle_replay_text != null)
		{
			_toggle_replay_text.text = fcSingleton<fcGameText>.Instance.GetText("UI_Battle_Repeat_Toggle");
		}
		
		if (_btnBattleStart)
		{
			_btnBattleStart.onClick.AddListener(_OnHandleClickedBattleStart);
			_rtBattleStart = _btnBattleStart.GetComponent<RectTransform>();
		}

		if (_btnTimeLeap)
		{
			fcUIUtil.SetGameTextToChild(_btnTimeLeap.gameObject, "Text", "UI_TimeLeapTitle");
			_btnTimeLeap.onClick.AddListener(_OnHandle_OpenTimeLeap);
		}

		if (_btnAdventureStart)
		{
			_btnAdventureStart.onClick.AddListener(_OnHandleClickedBattleStartAdventure);
		}


		fcUIUtil.SetActive(_goAdventureTicketRecoveryTime, false);


		if (_monster_difficulty_text != null)
			_monster_difficulty_text.gameObject.SetActive(false);


        _SetPresetItem(1);

	}

	//-------------------------------------------------------------
	protected override void _OpenUI(object param)
	{
		// Any param that is not stage data leaves _stageData null and returns before the base open
		// runs.
		_stageData = param as fcDataInfoStage;
		if (_stageData == null) return;

		// This load runs before base._OpenUI and before _UpdateStageMonsterInfo, which reads the
		// stage manager's sector.
		fcSingleton<fcStageManager>.Instance.LoadStageInfoOnly(_stageData._key);
		
		base._OpenUI(param);

		bool stageClearCheck = fcSingleton<fcBattleManager>.Instance.CheckStageClear(_stageData);

		fcUIUtil.SetActive(_btnAdventureStart, (_stageData._stageType == StageType.Adventure));
		fcUIUtil.SetActive(_btnBattleStart, (_stageData._stageType != StageType.Adventure));
		// Time leap needs both a use value for this stage type in the data tables and a cleared
		// stage.
		fcUIUtil.SetActive(_btnTimeLeap, (fcSingleton<fcDataManager>.Instance._other_data.p_timeLeapUseValue.ContainsKey(_stageData._stageType) && stageClearCheck));
		

		if (_stageData._stageType == StageType.Adventure)
		{
			if (_btnAdventureStart)
			{
				// The adventure button stays disabled until the coroutine sees enough stamina.
				_btnAdventureStart.interactable = false;
			}

			// On the first open the coroutine starts and an immediate stamina request is sent with
			// a five-second deadline.
			if (_isRegisterRecoveryTime == false)
			{
				_isRegisterRecoveryTime = true;
                StartCoroutine("_UpdateAdventureStaminaInfo");

                _isRequestGetStamina = true;
				_requestGetStaminaAtTime = DateTime.Now.AddSeconds(5f);
				fcSingleton<fcNetManager>.Instance.m_packetHandler_System.Packet_GetStaminaByType((byte)STAMINA_TYPE.Adventure);
			}
		}

		else
		{
			// Non-adventure stages show the stage's own stamina cost.
			_txtStaminaAmount.text = _stageData._staminaValue.ToString();
		}

		if (_rtBattleStart)
		{
			// The battle button moves 150 units left when the time leap button is visible,
			// otherwise sits at x 0.
			_rtBattleStart.anchoredPosition = new Vector2((_btnTimeLeap != null && _btnTimeLeap.gameObject.activeSelf) ? -150 : 0, _rtBattleStart.anchoredPosition.y);
		}


		_UpdateStageMonsterInfo(_stageData);

		var bActive = (_toggle_replay != null && _stageData._stageType == StageType.Normal);
		fcUIUtil.SetActive(_toggle_replay, bActive);
		// Listeners are removed while isOn is set from code, so the change does not reach
		// _ToggleReplay and open the settings popup, and re-added afterwards. An uncleared stage
		// always shows the toggle off.
		_toggle_replay.onValueChanged.RemoveAllListeners();
		if (bActive)
		{
			if (stageClearCheck == false)
				_toggle_replay.isOn = false;
			else
				_toggle_replay.isOn = _IsAutoReplay();
		}
		_toggle_replay.onValueChanged.AddListener(_ToggleReplay);
	}

	//-------------------------------------------------------------
	private bool _IsAutoReplay()
	{
		fcUserConfig.AutoReplayInfo info = fcSingleton<fcUserConfig>.Instance.GetAutoReplayInfo(_stageData._stageType);
		// Auto replay counts as on whenever the configured battle type is anything but None.
		return !(info._auto_battle_type == REPEATE_BATTLE_TYPE.None);
	}

	//-------------------------------------------------------------
	private void _UpdateStageMonsterInfo(fcDataInfoStage stageData)
	{
		if (_monsterSlotScrollRect == null || _monsterSlotGridLayoutGroup == null)
			return;

		if (_monsterSlotGridLayoutGroup)
		{
			// Slots from a previous open are destroyed before the list is rebuilt.
			fcUIUtil.DestroyChildren(_monsterSlotGridLayoutGroup.transform);
		}

		if (fcSingleton<fcStageManager>.Instance.sector == null)
			return;

        int iSpawnCnt = 0;
        foreach (int iMonsterKey in fcSingleton<fcStageManager>.Instance.sector._display_monster)
		{
			fcDataInfoMonster baseMonsterData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoMonster>(iMonsterKey, fcE_DATAINFO_TYPE.Monster);
			// Monsters missing from the data tables are skipped without a slot.
			if (baseMonsterData == null)
			{
				continue;
			}

			try
			{
				GameObject goRewardSlotBG = null;
				fcUIUtil.CreateUIInstanceObject(out goRewardSlotBG, fcResourceManager.LoadPrefab(AssetName.Prefab.MONSTERINFO_DRAGINFO), _monsterSlotGridLayoutGroup.gameObject);

				fcUI_MonsterInfo monsterInfo = goRewardSlotBG.GetComponent<fcUI_MonsterInfo>();
				monsterInfo.SetData(baseMonsterData);

                ++iSpawnCnt;
            }
			catch (System.Exception )
			{
                break;
            }
		}

	

        // The constraint count is at least 5; 3 monsters give 5 and no horizontal scroll, 7 give 7
        // with scrolling on.
        _monsterSlotGridLayoutGroup.constraintCount = Mathf.Max(iSpawnCnt, 5);
        _monsterSlotGridLayoutGroup.CalculateLayoutInputHorizontal();
		_monsterSlotGridLayoutGroup.CalculateLayoutInputVertical();

		// Content width is the grid's preferred width, but never less than the scroll view's
		// default width.
		_monsterSlotScrollRect.content.sizeDelta = new Vector2(Mathf.Max(_monsterSlotGridLayoutGroup.preferredWidth, _monsterSlotScrollRect.defaultContentSize.x), _monsterSlotScrollRect.content.sizeDelta.y);
		_monsterSlotScrollRect.SetAutoScrollRate(0, true);
		_monsterSlotScrollRect.horizontal = iSpawnCnt > 5;
	}

	/// <summary>
	/// 보상 정보 버튼 클릭
	/// </summary>
	private void _OnHandleClickedRewardInfo()
	{
		if (_stageData == null)
			return;

		fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Common_StageInfo_Reward, new List<int>() { _stageData._rewardGroupKey });
	}

	/// <summary>
	/// 전투시작 버튼 클릭
	/// </summary>
	private void _OnHandleClickedBattleStart()
	{
		if (_stageData == null)
			return;

		//스테이지 잠금처리여부
		if (!fcSingleton<fcPlayerInfo>.Instance.IsStageEnter(_stageData, _heroDeckIndex)) return;

		// Only Normal stages send a request; other types stop after the entry check.
		switch (_stageData._stageType)
		{
			case StageType.Normal:
				fcSingleton<fcBattleManager>.Instance.SetSelectStageKey(_stageData._key);

				fcSingleton<fcPlayerInfo>.Instance.SetContentUseHeroDeckIndex(_stageData._stageType, _heroDeckIndex, true);
				// The repeat-battle request, with the configured type and count, is sent before
				// the start request.
				if (_toggle_replay != null)
				{
					fcUserConfig.AutoReplayInfo cInfo = fcSingleton<fcUserConfig>.Instance.GetAutoReplayInfo(_stageData._stageType);
					fcSingleton<fcNetManager>.Instance.m_packetHandler_Battle.RepeatBattleReq(cInfo._auto_battle_type, cInfo._repeat_count, _stageData._key);
				}
				fcSingleton<fcNetManager>.Instance.m_packetHandler_Battle.StartBattleReq(fcSingleton<fcBattleManager>.Instance.SelectStageKey, false, _heroDeckIndex, _presetIndex);
				break;
		}
	}

	/// <summary>
	/// 모험 시작 버튼 클릭
	/// </summary>
	private void _OnHandleClickedBattleStartAdventure()
	{
		if (_stageData == null)
			return;
		
		if (_stageData._stageType != StageType.Adventure)
			return;

		// Lacking stamina info or enough stamina returns without a message; the coroutine already
		// disables the button in those cases.
		int useStamina = fcSingleton<fcDataManager>.Instance._other_data.GetStaminaContentUseNumber(STAMINA_TYPE.Adventure, false);

		StaminaInfo stamina_info = null;
		if (fcSingleton<fcPlayerInfo>.Instance.GetStaminaInfo(STAMINA_TYPE.Adventure, out stamina_info) == false)
		{
			return;
		}
		else
		{
			if (stamina_info._stamina < useStamina)
			{
				return;
			}
		}

		if (fcSingleton<fcBattleManager>.Instance.GetSelectedHeroDeckCount(_heroDeckIndex) == 0)
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_Message_BattleStartFailed_NormalDeck"), fcE_MESSAGEBOX_TYPE.OK);
			return;
		}

		///-------------------------------------
		fcAdventureCondition adventureCondition = fcSingleton<fcDataManager>.Instance._other_data.GetAdventureCondition(fcSingleton<fcBattleManager>.Instance.selectMissionDifficulty);
		if (adventureCondition != null)
		{
			// 모험 난이도 입장 조건이 맞는지 체크
			bool is_vaild_adventure_condition = true;
			// Deck indexes outside 0 to 4 skip the hero check and pass.
			if(_heroDeckIndex >= 0 && _heroDeckIndex < 5)
			{
				// 덱 안에 있는 모든 영웅들을 돌면서 등급과 기본 속성을 체크한다.
				foreach (HeroInfo localPartyList in fcSingleton<fcPlayerInfo>.Instance.deckInfo[_heroDeckIndex])
				{
					if (localPartyList == null)
						continue;
					
					HERO_RARITY_TYPE heroRarity = fcSingleton<fcDataManager>.Instance.GetHeroRarity(localPartyList.hero_key);
					// A hero fails when its rarity value is above the allowed rarity or its grade
					// is below the required grade; with required grade 3, a grade 2 hero blocks
					// entry.
					if ((int)heroRarity > (int)(adventureCondition._rarity))
					{
						is_vaild_adventure_condition = false;
						break;
					}

					if (localPartyList.grade < adventureCondition._grade)
					{
						is_vaild_adventure_condition = false;
						break;
					}
				}
			}

			if (is_vaild_adventure_condition == false)
			{
				// 비정상 입장일 경우 메시지 표시하고 종료 / 00등급 이상, 00희귀도 이하만 입장 가능합니다.
				
				string err_msg = fcSingleton<fcGameText>.Instance.GetText("UI_Adventure_Condition");
				// The message fills {Rarity} with the localized filter name for the rarity and
				// {Grade} with the number.
				err_msg = err_msg.Replace("{Rarity}", fcSingleton<fcGameText>.Instance.GetText("UI_HeroPanel_Filter_" + adventureCondition._rarity.ToString()));
				err_msg = err_msg.Replace("{Grade}", adventureCondition._grade.ToString());

				fcSingleton<fcUIManager>.Instance.ShowMessageBox(err_msg, fcE_MESSAGEBOX_TYPE.OK);
				return;
			}
		}



		fcSingleton<fcBattleManager>.Instance.SetSelectStageKey(_stageData._key);
		fcSingleton<fcPlayerInfo>.Instance.SetContentUseHeroDeckIndex(StageType.Adventure, _heroDeckIndex, false);

		fcSingleton<fcNetManager>.Instance.m_packetHandler_Adventure.StartAdventureReq(fcSingleton<fcBattleManager>.Instance.SelectStageKey, _presetIndex);

	}

	//-------------------------------------------------------------
	/// <summary> 전투 반복 토글 </summary>
	private void _ToggleReplay(bool is_on)
	{
		if (_isToggleImpossible)
		{
			// Setting isOn false re-enters this handler with false, which just returns.
			if (is_on)
			{
				_toggle_replay.isOn = false;
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_Battle_Repeat_Check_Clear"), fcE_MESSAGEBOX_TYPE.OK);
			}
			return;
		}
		// Any permitted change opens the auto-replay settings; the toggle is later resynced by the
		// RefreshAutoReplay case in _BindFunction.
		fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Common_AutoReplaySetting, _stageData._stageType);
	}

	//-------------------------------------------------------------
	/// <summary> 타임점프 열기 </summary>
	private void _OnHandle_OpenTimeLeap()
	{
		int diff = _stageData._difficulty;
		if (fcSingleton<fcDataManager>.Instance._other_data._dicTimeLeapDifficulty.ContainsKey(diff))
		{
			// The table value is the highest gauge fill allowed for this difficulty; with 0.5
			// allowed, a gauge at 0.7 shows a message instead of opening.
			if (fcSingleton<fcDataManager>.Instance._other_data._dicTimeLeapDifficulty[diff] < _monster_difficulty_gage.fillAmount)
			{
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_TimeLeap_NotEnoughStageDifficulty"), fcE_MESSAGEBOX_TYPE.OK);
				return;
			}
		}

		fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_TimeLeap, new TimeLeapData(_stageData, _heroDeckIndex, _presetIndex, _monster_difficulty_gage.fillAmount, p_ui_type, 3));
	}

	//-------------------------------------------------------------
	private void OnEnable() 
	{
		// Reopening an adventure popup restarts the stamina coroutine cleared by OnDisable.
		if (_stageData != null && _stageData._stageType == StageType.Adventure)
		{
			if (_isRegisterRecoveryTime == false)
			{
				_isRegisterRecoveryTime = true;
				StartCoroutine("_UpdateAdventureStaminaInfo");
			}
		}
	}

	//-------------------------------------------------------------
	private void OnDisable()
	{
		_isRegisterRecoveryTime = false;
	}

	//-------------------------------------------------------------
	/// <summary> 모험 입장에 필요한 기력 정보 갱신 </summary>
	private IEnumerator _UpdateAdventureStaminaInfo()
	{
		// The first refresh waits one frame.
		yield return null;

		if (_sbAdventureStaminaValue == null)
		{
			_sbAdventureStaminaValue = new StringBuilder();
		}

		// The entry cost is read once per coroutine run; max stamina is re-read each tick from the
		// player level.
		int useStamina = fcSingleton<fcDataManager>.Instance._other_data.GetStaminaContentUseNumber(STAMINA_TYPE.Adventure, false);

		while (true)
		{
			int maxStamina = fcSingleton<fcDataManager>.Instance.GetMaxStamina(fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.level, STAMINA_TYPE.Adventure);

			StaminaInfo stamina_info = null;
			if (fcSingleton<fcPlayerInfo>.Instance.GetStaminaInfo(STAMINA_TYPE.Adventure, out stamina_info))
			{
				// 입장가능상태
				if (_btnAdventureStart)
				{
					_btnAdventureStart.interactable = (stamina_info._stamina >= useStamina);
				}

				// 설명 변경
				if (_txtAdventureTicketValue)
				{
					// SetText, the Replace calls and p_temp_text share one temporary buffer and
					// must run in this order.
					fcGameText.SetText("UI_StageInfoPopup_TicketAmount");
					bool isEnoughItem = stamina_info._stamina >= useStamina;
					string staminaValue = fcUIUtil.ConvertNumberToString(stamina_info._stamina);

					// Reset is the StringBuilder extension in string_Expension; the builder is cleared before each
					// text is built.
					_sbAdventureStaminaValue.Reset();
					if (isEnoughItem)
					{
						_sbAdventureStaminaValue.Append(staminaValue);
					}
					else
					{
						// A count below the cost is wrapped in a red color tag.
						_sbAdventureStaminaValue.Append("<color=" + fcUIUtil.ConvertColorString(Color.red) + ">");
						_sbAdventureStaminaValue.Append(staminaValue);
						_sbAdventureStaminaValue.Append("</color>");
					}

					fcGameText.Replace("{currentValue}", _sbAdventureStaminaValue.ToString());
					// {needValue} is filled with the maximum stamina, not the entry cost.
					fcGameText.Replace("{needValue}", fcUIUtil.ConvertNumberToString(maxStamina));
					_txtAdventureTicketValue.text = fcGameText.p_temp_text;
				}

				// 회복 시간
				fcUIUtil.SetActive(_goAdventureTicketRecoveryTime, (stamina_info._stamina < maxStamina));
				if (stamina_info._stamina < maxStamina)
				{
					TimeSpan remainTime = stamina_info._recovery_dateTime - DateTime.Now;
					if (_txtAdventureTicketRecoveryTime)
					{
						_txtAdventureTicketRecoveryTime.text = fcSingleton<fcGameText>.Instance.GetTimeShortString(remainTime);
					}
					if (remainTime.TotalSeconds <= 0)
					{
						if (_isRequestGetStamina == false)
						{
							_isRequestGetStamina = true;
							_requestGetStaminaAtTime = DateTime.Now.AddSeconds(5f);
							fcSingleton<fcNetManager>.Instance.m_packetHandler_System.Packet_GetStaminaByType((byte)STAMINA_TYPE.Adventure);
						}
						else
						{
							if (_requestGetStaminaAtTime.Subtract(DateTime.Now).TotalSeconds <= 0)
							{
								_isRequestGetStamina = false;
							}
						}
					}
				}
			}
			else
			{
				fcUIUtil.SetActive(_goAdventureTicketRecoveryTime, false);

				if (_btnAdventureStart)
				{
					_btnAdventureStart.interactable = false;
				}

				// 기력 정보 요청
				if (_isRequestGetStamina == false)
				{
					_isRequestGetStamina = true;
					_requestGetStaminaAtTime = DateTime.Now.AddSeconds(5f);
					fcSingleton<fcNetManager>.Instance.m_packetHandler_System.Packet_GetStaminaByType((byte)STAMINA_TYPE.Adventure);
				}
				else
				{
					if (_requestGetStaminaAtTime.Subtract(DateTime.Now).TotalSeconds <= 0)
					{
						_isRequestGetStamina = false;
					}
				}
			}
			// The loop runs every half second for as long as the coroutine runs.
			yield return new WaitForSeconds(0.5f);
		}
	}

	protected override float _UpdatePartyDeckInfo()
	{
		float heroScore = base._UpdatePartyDeckInfo();
		float enemyScore = fcSingleton<fcStageManager>.Instance.GetStageEnemyScore();

		// Difficulty is (hero - enemy) / hero, or -1 for a zero hero score. Hero 1000 and enemy
		// 1500 give -0.5, so fill 0.8 with orange.
		float difficulty = heroScore - enemyScore;
		if (heroScore == 0)
			difficulty = -1;
		else
			difficulty /= heroScore;

		// Bands are 0.2 wide: fill runs from 1 in red for the weakest party down to 0.1 in green
		// for difficulty 0.8 or more.
		if (difficulty < -0.8f)
		{
			_monster_difficulty_gage.fillAmount = 1;
			_monster_difficulty_gage.color = Color.red;
		}
		else if (difficulty < -0.6f)
		{
			_monster_difficulty_gage.fillAmount = 0.9f;
			_monster_difficulty_gage.color = (Color.red + Color.yellow) / 2f;
		}
		else if (difficulty < -0.4f)
		{
			_monster_difficulty_gage.fillAmount = 0.8f;
			_monster_difficulty_gage.color = (Color.red + Color.yellow) / 2f;
		}
		else if (difficulty < -0.2f)
		{
			_monster_difficulty_gage.fillAmount = 0.7f;
			_monster_difficulty_gage.color = (Color.red + Color.yellow) / 2f;
		}
		else if (difficulty < 0f)
		{
			_monster_difficulty_gage.fillAmount = 0.6f;
			_monster_difficulty_gage.color = Color.yellow;
		}
		else if (difficulty < 0.2f)
		{
			_monster_difficulty_gage.fillAmount = 0.5f;
			_monster_difficulty_gage.color = Color.yellow;
		}
		else if (difficulty < 0.4f)
		{
			_monster_difficulty_gage.fillAmount = 0.4f;
			_monster_difficulty_gage.color = Color.yellow;
		}
		else if (difficulty < 0.6f)
		{
			_monster_difficulty_gage.fillAmount = 0.3f;
			_monster_difficulty_gage.color = Color.green;
		}
		else if (difficulty < 0.8f)
		{
			_monster_difficulty_gage.fillAmount = 0.2f;
			_monster_difficulty_gage.color = Color.green;
		}
		else
		{
			_monster_difficulty_gage.fillAmount = 0.1f;
			_monster_difficulty_gage.color = Color.green;
		}

		// The hero score is returned unchanged, so callers of the base method get the same value.
		return heroScore;
	}

	protected override void _BindFunction(fcUIMessage_Basic ui_info)
	{
		base._BindFunction(ui_info);

		switch ((fcE_Sub_Type)ui_info._sub_type)
		{
			case fcE_Sub_Type.RefreshAutoReplay:
				{
					// Same remove, set and re-add pattern as in _OpenUI, so the resync does not
					// open the settings popup.
					_toggle_replay.onValueChanged.RemoveAllListeners();
					_toggle_replay.isOn = _IsAutoReplay();
					_toggle_replay.onValueChanged.AddListener(_ToggleReplay);
				}
				break;

			case fcE_Sub_Type.RefreshHero:
				// 장비 처리가 끝날 때까지 기다리기
				StartCoroutine(_UpdatePartyDeckInfoDelay(0.5f));
				break;
		}
	}

	//-----------------------------------------
	private IEnumerator _UpdatePartyDeckInfoDelay(float delayTime)
	{
		yield return new WaitForSeconds(delayTime);
		_UpdatePartyDeckInfo();
	}
}

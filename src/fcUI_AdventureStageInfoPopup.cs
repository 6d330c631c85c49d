/*
 * Shows the details of an adventure stage and launches it. OnAwake fills the fixed labels, hooks
 * up the buttons and places the attribute tooltips once. _OpenUI then takes an fcDataInfoStage,
 * loads that stage's info, and fills in stamina, monsters, stage attributes, the entry condition
 * for the fixed hero deck and the replay toggle. SetJoinConditionText stores in _isEnter and
 * _condition_text whether the deck meets the difficulty's condition. The battle start handler
 * reads both before it sends the repeat-battle and start-adventure requests. _BindFunction answers
 * sub-type messages by re-syncing the replay toggle, checking jewels or refreshing the hero deck.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class fcUI_AdventureStageInfoPopup : fcUI_StageInfoPopupBase
{
	// Unity오브젝트 definition
	#region Unity오브젝트 definition
	[SerializeField] private fcUIButton				_btnTimeLeap				= null;
    [SerializeField] private Text					_txtStaminaAmount			= null;
	[SerializeField] private fcUIButton				_btnRewardInfo				= null;
	[SerializeField] private fcUI_ScrollRect        _monsterSlotScrollRect		= null;
	[SerializeField] private GridLayoutGroup        _monsterSlotGridLayoutGroup	= null;	
    [SerializeField] private Text					_txtMonsterDescription		= null;
	[SerializeField] private fcUIButton				_btnDeckSetting				= null;
	[SerializeField] private fcUIToggle				_toggle_replay				= null;
    [SerializeField] private GameObject				_goAttributeBase			= null;
    [SerializeField] private GameObject				_goAttribute				= null;
    [SerializeField] private List<GameObject>       _lstImpossibleJoinMark      = new List<GameObject>();

    /// <summary>
    /// Panel slots for stage attributes; SetAttributeIcon fills slot i from the sector's i-th
    /// feature type, so feature types beyond the array length are not shown.
    /// </summary>
    [SerializeField] private fcUI_StageAttributeInfo[] _lstStageAttributeInfo    = new fcUI_StageAttributeInfo[3];

	#endregion
	//==========================================================
	bool		_isRegisterRecoveryTime		= false;	// 로컬 타임 등록 여부

	StringBuilder	_sbAdventureStaminaValue = null;

    DateTime _requestGetStaminaAtTime = DateTime.Now;
	bool _isRequestGetStamina = false;


    /// <summary>
    /// Result of the last SetJoinConditionText run; false blocks the battle start and shows
    /// _condition_text in a message box instead.
    /// </summary>
    bool _isEnter = false;
    string _condition_text = string.Empty;
    /// <summary>
    /// Reset to false on each open; while true, the replay toggle is forced off and turning it on
    /// only shows a message.
    /// </summary>
    bool _isToggleImpossible = false;
	RectTransform _rtBattleStart = null;
    RectTransform _rtTimeLeap = null;
    #region Abstract, Virtual, Override
    public override fcE_UI_Type p_ui_type { get { return fcE_UI_Type.Popup_Common_AdventureStageInfo; } }

	protected override void OnAwake()
	{
		base.OnAwake();

		if( _txtMonsterDescription != null )
			_txtMonsterDescription.text = fcSingleton<fcGameText>.Instance.GetText( "UI_Battle_StageInfoPopup_Monster" );
		
		fcUIUtil.SetGameTextToChild( this.gameObject, "StageTypeText", "UI_StageIcon_StageTypeAdventure" );

		if( _btnBattleStart != null )
		{
			fcUIUtil.SetGameTextToChild( _btnBattleStart.gameObject, "Text", "UI_Battle_Mission_Start" );
			_btnBattleStart.onClick.AddListener( _OnHandleClickedBattleStartAdventure );
			_rtBattleStart = _btnBattleStart.GetComponent<RectTransform>();
		}

		if( _btnRewardInfo != null )
		{
			fcUIUtil.SetGameTextToChild( _btnRewardInfo.gameObject, "Text", "UI_StageInfoPopup_RewardInfo" );
			_btnRewardInfo.onClick.AddListener( _OnHandleClickedRewardInfo );
		}

		if( _btnDeckSetting != null )
		{
			fcUIUtil.SetGameTextToChild( _btnDeckSetting.gameObject, "Text", "UI_Battle_Arena_SetDeckShortcut" );
			_btnDeckSetting.onClick.AddListener( _OnHandle_OpenDeckSettingContent );
		}

		if( _toggle_replay != null )
		{
			fcUIUtil.SetGameTextToChild( _toggle_replay.gameObject, "Text", "UI_Battle_Repeat_Toggle" );
		}

        if (_btnTimeLeap != null)
        {
            fcUIUtil.SetGameTextToChild(_btnTimeLeap.gameObject, "Text", "UI_TimeLeapTitle");
            _btnTimeLeap.onClick.AddListener(_OnHandle_OpenTimeLeap);
            _rtTimeLeap = _btnTimeLeap.GetComponent<RectTransform>();
        }

        if (_goAttribute != null)
        {
            fcUIUtil.SetGameTextToChild(_goAttribute, "AttributeText", "UI_Label_Property");
        }

        // One tooltip position is computed from the attribute label with a (-150, -25) offset, and
        // every attribute panel shares it.
        Vector3 pos = fcUI_PlayerTooltip.p_instance.CalcTooltipPosition(fcUI_PlayerTooltip.TooltipType.Normal, _goAttribute, new Vector3(-150, -25));
        for (int i = 0; i < _lstStageAttributeInfo.Length; ++i)
        {
			if (_lstStageAttributeInfo [i] != null)
				_lstStageAttributeInfo [i].SetTooltipPos( pos );
        }

        fcUIUtil.SetActive(_goAttributeBase, false);

        _SetPresetItem(1);
    }

    protected override void _OpenUI( object param )
    {
		// Anything other than an fcDataInfoStage returns before the base open runs, leaving the
		// popup unfilled.
		_stageData = param as fcDataInfoStage;

		if( _stageData == null )
			return;

		// TimeLeap
		fcSingleton<fcStageManager>.Instance.LoadStageInfoOnly( _stageData._key );
		base._OpenUI( param );

		// The stage counts as cleared when any adventure record has the same region group and a
		// region level at or above the stage's adventure step; for example, step 3 matches a
		// record at level 3 or 4 but not one at level 2.
		AdventureInfo info = fcSingleton<fcPlayerInfo>.Instance._adventure_info_list.Find( (item) => ( ( item._region_level >= _stageData._adventureStep ) && ( item._region == _stageData._regionGroupKey ) ) );
		bool is_clear = ( info != null );

		fcSingleton<fcBattleManager>.Instance.currentStageType = StageType.Adventure;
        // The deck index is fixed to 5 here, and it must be set before SetJoinConditionText and
        // the deck handlers below read _heroDeckIndex.
        _heroDeckIndex = 5;
		fcUIUtil.SetActive( _btnBattleStart, _stageData._stageType == StageType.Adventure );
        // Time leap is offered only for stage types listed in the time leap use values, and only
        // once the stage is cleared.
        fcUIUtil.SetActive(_btnTimeLeap, fcDataManager.Instance._other_data.p_timeLeapUseValue.ContainsKey(_stageData._stageType) && is_clear);

		//========================================
		#region Stamina
		StaminaInfo staminaInfo = null;
		if ( fcSingleton<fcPlayerInfo>.Instance.GetStaminaInfo( STAMINA_TYPE.Adventure, out staminaInfo ) == true ) {}

		if( _txtStaminaAmount != null )
		{
			// The label shows the stamina value stored on the stage data, not anything read from
			// staminaInfo.
			_txtStaminaAmount.text = _stageData._staminaValue.ToString();
		}
		#endregion Stamina End

		//========================================

		//Monster List
		_UpdateStageMonsterInfo( _stageData );

        SetJoinConditionText();

        _OnHandleChangeHeroDeck(true, 5);

        // SetAttributeIcon reads fcStageManager.Instance.sector, as _UpdateStageMonsterInfo does,
        // and both run only after LoadStageInfoOnly has been called with this stage's key.
        SetAttributeIcon(fcStageManager.Instance.sector);

        _isToggleImpossible = false;
		// Listeners are removed while isOn is set, because a changed value would otherwise fire
		// _ToggleReplay and open the auto replay settings popup; the handler is added back
		// afterwards.
		_toggle_replay.onValueChanged.RemoveAllListeners();
		if( _isToggleImpossible == true )
		{
			_toggle_replay.isOn = false;
		}
		else
		{
			_toggle_replay.isOn = _IsAutoReplay();
		}
		_toggle_replay.onValueChanged.AddListener( _ToggleReplay );

		if( _rtBattleStart != null )
		{
			// With the time leap button shown, the two buttons sit side by side at x -147 and x
			// 147; with it hidden, each is moved to x 0, which centres battle start.
			_rtBattleStart.anchoredPosition = new Vector2((_btnTimeLeap == null || _btnTimeLeap.gameObject.activeSelf == true)  ? -147 : 0, _rtBattleStart.anchoredPosition.y);
		}
        if (_rtTimeLeap != null)
        {
            _rtTimeLeap.anchoredPosition = new Vector2((_btnTimeLeap == null || _btnTimeLeap.gameObject.activeSelf == true) ? 147 : 0, _rtTimeLeap.anchoredPosition.y);
        }
    }

    /// <summary>
    /// Replay counts as on when the saved auto replay config for this stage type has any battle
    /// type other than None.
    /// </summary>
    private bool _IsAutoReplay()
    {
        fcUserConfig.AutoReplayInfo info = fcSingleton<fcUserConfig>.Instance.GetAutoReplayInfo(_stageData._stageType);
        return info._auto_battle_type != REPEATE_BATTLE_TYPE.None;
    }

	// 스테이지에 나오는 몬스터 정보를 갱신한다.
	private void _UpdateStageMonsterInfo( fcDataInfoStage stageData )
	{
		// Both the scroll rect and the grid are needed, since the slots are parented to the grid
		// and the content width is set from it.
		if( _monsterSlotScrollRect == null || _monsterSlotGridLayoutGroup == null )
			return;

		if( _monsterSlotGridLayoutGroup != null )
		{
			// Slots from a previous open are cleared first, so each call rebuilds the list; with
			// no sector, the list stays empty.
			fcUIUtil.DestroyChildren( _monsterSlotGridLayoutGroup.transform );
		}

		if( fcStageManager.Instance.sector == null )
			return;

		// 드래곤 리스트 세팅
		int count = 0;

		foreach( int monsterKey in fcStageManager.Instance.sector._display_monster )
		{
			fcDataInfoMonster monster = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoMonster>( monsterKey, fcE_DATAINFO_TYPE.Monster );

			// Keys with no monster data are skipped and are not counted.
			if( monster == null )
				continue;

			try
			{
				GameObject dragonInfoObj = null;
				fcUIUtil.CreateUIInstanceObject( out dragonInfoObj, fcResourceManager.LoadPrefab( AssetName.Prefab.MONSTERINFO_DRAGINFO ), _monsterSlotGridLayoutGroup.gameObject );

				fcUI_MonsterInfo dragInfo = dragonInfoObj.GetComponent<fcUI_MonsterInfo>();
				dragInfo.SetData( monster );

				++count;
			}
			catch( System.Exception )
			{
				// If creating or filling a slot throws, the remaining monsters are dropped, and
				// count holds the number of slots made so far.
				break;
			}
		}

		// 드래곤 리스트 정렬
		_monsterSlotGridLayoutGroup.constraintCount = Mathf.Max( count, 5 );
        // The constraint count is at least 5 (3 monsters still give 5, 7 give 7). Layout input is
        // recalculated so that preferredWidth reflects the new slots before the content is sized
        // to the larger of that width and the default content width.
        _monsterSlotGridLayoutGroup.CalculateLayoutInputHorizontal();
        _monsterSlotGridLayoutGroup.CalculateLayoutInputVertical();
        _monsterSlotScrollRect.content.sizeDelta = new Vector2( Mathf.Max( _monsterSlotGridLayoutGroup.preferredWidth, _monsterSlotScrollRect.defaultContentSize.x ), _monsterSlotScrollRect.content.sizeDelta.y );

		_monsterSlotScrollRect.SetAutoScrollRate( 0.0f, true );

		// Horizontal scrolling is enabled only with more than 5 slots, for example 6 monsters.
		_monsterSlotScrollRect.horizontal = count > 5;
	}

    /// <summary>
    /// The attribute area is shown only when the sector has feature types. Panel i is shown when
    /// the sector has an i-th feature type that exists in dicStageFeature; for example, two types
    /// with only the first one known show panel 0 and hide panels 1 and 2.
    /// </summary>
    private void SetAttributeIcon(fcStageSector sector)
    {
		int attr_count = sector==null?0:sector._stage_feature_types.Count;
		fcUIUtil.SetActive (_goAttributeBase, attr_count > 0);
		
        if (attr_count > 0)
        {
            for (int i = 0; i < _lstStageAttributeInfo.Length; ++i)
            {
                bool is_panel_active = attr_count > i;
                if (is_panel_active)
                    is_panel_active = fcSingleton<fcDataManager>.Instance._other_data.dicStageFeature.ContainsKey(sector._stage_feature_types[i]);

                fcUIUtil.SetActive(_lstStageAttributeInfo[i], is_panel_active);

                if (is_panel_active)
                    _lstStageAttributeInfo[i].SetData(fcSingleton<fcDataManager>.Instance._other_data.dicStageFeature[sector._stage_feature_types[i]]);
            }
        }
    }

    /// <summary>
    /// Checks every hero in deck _heroDeckIndex against the condition for the selected mission
    /// difficulty. The outcome goes into _isEnter, the message into _condition_text, and the battle
    /// start button's interactable state follows _isEnter.
    /// </summary>
    private void SetJoinConditionText()
    {
        // With no condition for the selected difficulty, entry is allowed, no marks are shown and
        // the condition text stays empty.
        fcAdventureCondition condition = fcSingleton<fcDataManager>.Instance._other_data.GetAdventureCondition(fcSingleton<fcBattleManager>.Instance.selectMissionDifficulty);
        _condition_text = string.Empty;
        _isEnter = true;
        // Marks from a previous check are cleared before the new check.
        for (int i = 0; i < _lstImpossibleJoinMark.Count; ++i)
            SetActiveImpossibleMark(i, false);

        if (condition != null)
        {
            _isEnter = true;
            // An out-of-range deck index skips the per-hero check, so entry stays allowed,
            // although the condition text is still built.
            if (_heroDeckIndex >= 0 && _heroDeckIndex < fcSingleton<fcPlayerInfo>.Instance.deckInfo.Length)
            {
                for (int i = 0; i < fcSingleton<fcPlayerInfo>.Instance.deckInfo[_heroDeckIndex].Length; ++i)
                {
                    // Empty slots pass. A hero fails when its rarity's enum value is above the
                    // condition's or its grade is below the required one, for example grade 3
                    // against a required 4.
                    bool is_panel_active = true;
                    if (fcSingleton<fcPlayerInfo>.Instance.deckInfo[_heroDeckIndex][i] != null)
                    {
                        HERO_RARITY_TYPE rarity = fcSingleton<fcDataManager>.Instance.GetHeroRarity(fcSingleton<fcPlayerInfo>.Instance.deckInfo[_heroDeckIndex][i].hero_key);
						if( (int)rarity > (int)condition._rarity )
							is_panel_active = false;
						if ( fcSingleton<fcPlayerInfo>.Instance.deckInfo[_heroDeckIndex][i].grade < condition._grade )
							is_panel_active = false;
                    }
                    SetActiveImpossibleMark(i, !is_panel_active);
                    // _isEnter turns false at the first failing hero and stays false, while the
                    // loop keeps going so every failing slot gets its mark.
                    if (_isEnter == true)
                        _isEnter = is_panel_active;
                }
            }
            // {Rarity} is replaced with the text for the condition rarity's filter key, and
            // {Grade} with the grade number.
            _condition_text = fcSingleton<fcGameText>.Instance.GetText("UI_Adventure_Condition");
            _condition_text = _condition_text.Replace("{Rarity}", fcSingleton<fcGameText>.Instance.GetText("UI_HeroPanel_Filter_" + condition._rarity.ToString()));
            _condition_text = _condition_text.Replace("{Grade}", condition._grade.ToString());
        }
        if (_btnBattleStart) _btnBattleStart.interactable = _isEnter;
    }

    private void SetActiveImpossibleMark(int index, bool active)
    {
        // Indexes past the end of the mark list are ignored, and SetActive is called only when the
        // state actually changes.
        if (_lstImpossibleJoinMark.Count > index && _lstImpossibleJoinMark[index].activeSelf != active)
            _lstImpossibleJoinMark[index].SetActive(active);
    }
    #endregion
    #region UI Event
    void _OnHandle_OpenDeckSettingContent( )
    {
        // The deck index is saved for this stage type before the mission panel is asked to open
        // the adventure deck setting.
        fcSingleton<fcPlayerInfo>.Instance.SetContentUseHeroDeckIndex(_stageData._stageType, _heroDeckIndex);
		fcUIManager.SendUIMessage( fcE_UI_Type.Slide_Mission_Panel, (int)fcUI_BattlePanel.fcE_Sub_Type.AdventureDeckSetting );
    }

    private void _OnHandleClickedRewardInfo()
    {
        if (_stageData == null)
            return;

        // The reward popup takes a list of reward group keys; this stage supplies a single one.
        List<int> rewards = new List<int> { _stageData._rewardGroupKey };
        fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Common_StageInfo_Reward, rewards, fcE_Canvas_SortOrder.Popup);
    }

    private void _OnHandleClickedBattleStartAdventure()
    {
        if (_stageData == null)
            return;

        // IsStageEnter is checked before the join condition, and a false result returns without
        // this popup showing any message.
        if (fcSingleton<fcPlayerInfo>.Instance.IsStageEnter(_stageData, _heroDeckIndex) == false)
            return;

        if (_isEnter == false)
        {
            fcSingleton<fcUIManager>.Instance.ShowMessageBox(_condition_text);
            return;
        }

		// Once both checks pass, the current region is saved, the stage key is selected and the
		// deck is stored before any request is sent; StartAdventureReq reads the stage key back
		// from the battle manager.
		fcUIManager.SendUIMessage( fcE_UI_Type.Slide_Mission_Adventure, (int)fcUI_Battle_Adventure.fcE_Sub_Type.SaveCurRegion );
        fcSingleton<fcBattleManager>.Instance.SetSelectStageKey(_stageData._key);
        fcSingleton<fcPlayerInfo>.Instance.SetContentUseHeroDeckIndex(_stageData._stageType, _heroDeckIndex);

		// Whenever the toggle exists, a repeat-battle request with the saved auto replay type and
		// count for this stage type is sent ahead of the start request.
		if( _toggle_replay != null )
		{
			fcUserConfig.AutoReplayInfo replayInfo = fcSingleton<fcUserConfig>.Instance.GetAutoReplayInfo( _stageData._stageType );
			fcSingleton<fcNetManager>.Instance.m_packetHandler_Battle.RepeatBattleReq( replayInfo._auto_battle_type, replayInfo._repeat_count, _stageData._key);
		}

		fcSingleton<fcNetManager>.Instance.m_packetHandler_Adventure.StartAdventureReq( fcSingleton<fcBattleManager>.Instance.SelectStageKey , _presetIndex);
    }

    void _OnHandle_OpenTimeLeap()
    {
        // The time leap popup gets this popup's UI type and the RefreshHero sub type;
        // _BindFunction answers that message by reselecting the deck toggle and refreshing the
        // deck info.
        fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_TimeLeap, new TimeLeapData(_stageData, _heroDeckIndex, _presetIndex, 0, p_ui_type, (int)fcE_Sub_Type.RefreshHero), fcE_Canvas_SortOrder.Popup);
    }

	/// <summary>
	/// Outside the impossible state, any change opens the auto replay settings popup;
	/// RefreshAutoReplay in _BindFunction resets the toggle from the saved config without calling
	/// this handler.
	/// </summary>
	void _ToggleReplay( bool is_on )
	{
		if( _isToggleImpossible == true )
		{
			if( is_on == true )
				fcSingleton<fcUIManager>.Instance.ShowMessageBox( fcSingleton<fcGameText>.Instance.GetText( "UI_Battle_Repeat_Check_Clear" ) );
		}
		else
		{
			fcSingleton<fcUIManager>.Instance.OpenUI( fcE_UI_Type.Popup_Common_AutoReplaySetting, _stageData._stageType, fcE_Canvas_SortOrder.Popup );
		}
	}

    /// <summary>
    /// Refreshes the party deck info after delayTime seconds of scaled game time; RefreshHero uses
    /// 0.5 s.
    /// </summary>
    private IEnumerator _UpdatePartyDeckInfoDelay(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        _UpdatePartyDeckInfo();
    }
    #endregion
	#region - Bind
	protected override void _BindFunction( fcUIMessage_Basic ui_info )
	{
		// 부모를 호출해준다.
		base._BindFunction( ui_info );

		// The base class handles the message first, and the sub type is then read as the base
		// popup's enum.
		switch( (fcUI_StageInfoPopupBase.fcE_Sub_Type)ui_info._sub_type )
		{
		case fcE_Sub_Type.RefreshAutoReplay:

			_toggle_replay.onValueChanged.RemoveAllListeners();
			_toggle_replay.isOn = _IsAutoReplay();
			_toggle_replay.onValueChanged.AddListener( _ToggleReplay );
			break;
		case fcE_Sub_Type.ShowNotEnoughJewelInventoryMessage:
			fcSingleton<fcPlayerInfo>.Instance.CheckJewelCount( _stageData );
			break;
		case fcE_Sub_Type.RefreshHero:
			_SetHeroDeckToggle(_heroDeckIndex);
            StartCoroutine(_UpdatePartyDeckInfoDelay(0.5f));
			break;
		}
	}
	#endregion
}

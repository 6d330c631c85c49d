/*
 * Runs the battle result screen as a per-frame state machine. _OpenUI resets the fade timers,
 * menus, request throttle and repeat-popup tracking. It then picks a result type from the current
 * stage type, builds the win or lose title, and loads or reuses a result panel. Update then walks
 * _step from the wait step through the title fade, the background fade, the panel's reward
 * animation, and finally the menu or repeat step. The button handlers send next-battle, retry or
 * exit requests, and each request closes _isEnableRequest until Update has counted down a 1.5
 * second cooldown. _RepeatStage and _CheckRepeat decide whether auto-repeat goes on, and a static
 * instance lets other code push hero story and arena updates into the live panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// 전투 결과 UI
/// </summary>
public class fcBattleUI_Result : fcUIBase
{
	/// <summary>
	/// One reward slot. Each typed constructor sets the reward type and exactly one of the hero,
	/// item or equipment references, so the other two stay null and the amount stays 0. The
	/// parameterless constructor leaves the type as None.
	/// </summary>
	public class fcRewardSlotInfo
	{
		public enum RewardType
		{
			None = 0,

			Hero,
			Item,
			Equipment,

			Gold,
			Exp,

			Count
		}

		private RewardType	_rewardType		= RewardType.None;
		//
		private HeroInfo		_heroInfo		= null;
		private ItemInfo		_itemInfo		= null;
		private EquipmentInfo	_equipmentInfo	= null;
		//
		private int			_commonAmount	= 0;
		//
		public RewardType rewardType		{ get { return _rewardType; } }
		public HeroInfo heroInfo			{ get { return _heroInfo; } }
		public ItemInfo itemInfo			{ get { return _itemInfo; } }
		public EquipmentInfo equipmentInfo	{ get { return _equipmentInfo; } }
		//
		public int commonAmount				{ get { return _commonAmount; } set { _commonAmount = value; } }

		public fcRewardSlotInfo(){
		}

		public fcRewardSlotInfo( HeroInfo hero_info )
		{
			_rewardType	= RewardType.Hero;
			_heroInfo	= hero_info;
		}

		public fcRewardSlotInfo( ItemInfo item_info )
		{
			_rewardType	= RewardType.Item;
			_itemInfo	= item_info;
		}

		public fcRewardSlotInfo( EquipmentInfo equipment_info )
		{
			_rewardType		= RewardType.Equipment;
			_equipmentInfo	= equipment_info;
		}

		/// <summary>
		/// Any reward_type is accepted here, so a slot built as Hero, Item or Equipment through
		/// this constructor has a null reference and only the amount set.
		/// </summary>
		public fcRewardSlotInfo( RewardType reward_type, int amount	)
		{
			_rewardType		= reward_type;
			_commonAmount	= amount;
		}
	}


	/// <summary>
	/// Update moves through these steps in declared order. ShowReward is skipped when no panel is
	/// loaded. ShowRepeat always falls back to ShowMenu, and ShowMenu stays until the next _OpenUI.
	/// </summary>
	public enum ResultActionStep
	{
		ShowResultWait = 0,					// 결과 멘트 출력 대기

		ShowResultTitle,					// 승리 / 패배

		ShowBackground,						// 결과 배경 애니메이션

		ShowReward,							// 보상 출력

		ShowMenu,							// 결과 버튼 UI 출력

		ShowRepeat,						// 반복 버튼 상태 UI 출력

		Count
	}

	/// <summary>
	/// SetCurResultType fills this from the stage type. Buddy stages map to Arena, and Count is
	/// only the initial value before the first mapping.
	/// </summary>
	public enum BattleResultType
	{
		Mission,							// 일반(마일스톤)

		HeroStory,							// 영웅 탑

		Arena,								// 아레나

		WorldBoss,							// 월드 보스

		Outpost,							// 전진기지

		RegionBoss,							// 지역 보스
		NotoriousBoss,						// 유명세
		Buddy,								// 버디
		Training,							// 훈련
        GuildBattle,						// 길드전

		EventDungeon_Normal,				// 이벤트 던전 - 노멀

		Count
	}

	/// <summary>
	/// Set in _OnAwake and cleared in _OnDestroy, so it is null before the first Awake and after
	/// the object is destroyed.
	/// </summary>
	private static fcBattleUI_Result		_instance = null;


	/// <summary>
	/// When true, the three return buttons send no exit request and do not close the request
	/// throttle; they only refresh the buttons.
	/// </summary>
	public bool				_isDebugMode			= false;

	[SerializeField]
	private CanvasGroup		_canvasGroup			= null;
	[SerializeField]
	private RectTransform	_rectTranform			= null;
	//
	[SerializeField]
	private GameObject		_goNormalMenu			= null;
	//
	[SerializeField]
	private CanvasGroup		_canvasGroupNormalMenu	= null;
	[SerializeField]
	private fcUIButton		_btnTryAgain			= null;
	[SerializeField]
	private fcUIButton		_btnNextBattle			= null;
	[SerializeField]
	private fcUIButton		_btnReturnWorldMap		= null;
	//
	[SerializeField]
	private RectTransform	_rtReturnWorldMap		= null;

	[SerializeField]
	private GameObject		_goWorldBossMenu		= null;
	//
	[SerializeField]
	private CanvasGroup		_canvasGroupWorldBossMenu = null;
	[SerializeField]
	private fcUIButton		_btnWorldBossTryAgain			= null;
	[SerializeField]
	private fcUIButton		_btnWorldBossReturnMainScene	= null;

	[SerializeField]
	private GameObject		_goRegionBossMenu		= null;
	//
	[SerializeField]
	private fcUIButton		_btnRegionBossTryAgain			= null;
	[SerializeField]
	private fcUIButton		_btnRegionBossReturnMainScene	= null;

	[SerializeField]
	private GameObject		_goResultTitlePosition	= null;
	//
	private GameObject		_goResultTitle			= null;
	//
	[SerializeField]
	private CanvasGroup		_canvasGroupBackground	= null;

	[SerializeField]
	private GameObject		_goNewtag				= null;
	[SerializeField]
	private Text			_txtNewtag				= null;

	[SerializeField]
	private GameObject		_goToolTipLayer			= null;


	[SerializeField]
	private GameObject		_goResultPanel			= null;
	/// <summary>
	/// Keeps the panel loaded under _goResultPanel across opens. _OpenUI destroys it only when the
	/// result type changes.
	/// </summary>
	private fcBattleUI_Result_Base		_resultPanel		= null;

	/// <summary>
	/// _OpenUI always overwrites this with ShowResultWait, so this initial value only matters for
	/// frames before the first open.
	/// </summary>
	private ResultActionStep		_step					= ResultActionStep.ShowResultTitle;

	//
	private fcBattleUI_ActionTime		_resultStartActionTime	= new fcBattleUI_ActionTime( 0.5f );
	//
	private fcBattleUI_ActionTime		_backgroundAnimationTime	= new fcBattleUI_ActionTime( 0.5f );
	//
	private fcBattleUI_ActionTime		_menuAnimationTime			= new fcBattleUI_ActionTime( 0.5f );

	//
	private BattleResultType			_curResultType		= BattleResultType.Count;
	//
	private fcE_BATTLE_RESULT_MENU_TYPE	_menuType			= fcE_BATTLE_RESULT_MENU_TYPE.Show_All;

	/// <summary>
	/// Request throttle. A handler that sends a request sets the flag false and the delay to 1.5.
	/// Update subtracts deltaTime, clamps at 0, and reopens the flag only when the delay is exactly
	/// 0, which is about 90 frames at 60 fps.
	/// </summary>
	private bool						_isEnableRequest	= false;
	private const float					_ENABLE_REQUEST_DELAY	= 1.5f;
	private float						_enableRequestDelay		= 0.0f;

	private bool						_isEnableNextBattle		= false;

	private BattleResult				_battleResult		= BattleResult.None;

	private bool						_isMainQuestCheck	= false;

	/// <summary>
	/// Tracks which popup has focus during ShowRepeat. The timer starts at CLOSE_TIME and restarts
	/// whenever a different popup type takes focus.
	/// </summary>
	private fcE_UI_Type					_close_focus_popup_type = fcE_UI_Type.None;
	private float 						_close_focus_popup_time = 8f;
	private const float					CLOSE_TIME				= 8.0f;

	/// <summary>
	/// Makes sure the stamina refresh in _UpdateBackground runs at most once per open. _OpenUI
	/// resets it.
	/// </summary>
	private bool						_isInitializePlayerStatus	= false;

	public override fcE_UI_Type p_ui_type { get { return fcE_UI_Type.Panel_Battle_Result; } }
	public static fcBattleUI_Result instance { get { return _instance; } }

    public fcE_BATTLE_RESULT_MENU_TYPE menuType { get { return _menuType; } }
	public bool isEnableRequest		{ get { return _isEnableRequest; } }
	public bool isEnableNextBattle	{ get { return _isEnableNextBattle; } }

	/// <summary>
	/// Runs once per object, so the button listeners are added exactly once. It also makes sure a
	/// CanvasGroup exists for the title fade.
	/// </summary>
	protected override void _OnAwake()
	{
		_instance		= this;
		
		_canvasGroup	= fcUIUtil.CreateComponent<CanvasGroup>( gameObject );
		_rectTranform	= gameObject.GetComponent<RectTransform>();

		if( fcUI_PlayerStatus.instance == null )
		{
			// The next line dereferences fcUI_PlayerStatus.instance right after this load, so
			// loading this UI must create it. The status bar is then kept hidden until the
			// background fade raises its alpha.
			fcSingleton< fcUIManager >.Instance.LoadUI( "UX_Global_Top", fcE_Canvas_SortOrder.TopUI, true, false );
			fcUI_PlayerStatus.instance.canvasGroupMain.alpha	= 0.0f;
		}

		if( _canvasGroupBackground ){
			_canvasGroupBackground.alpha		= 0.0f;
			// The background blocks raycasts even at alpha 0, so input under the result screen is
			// caught from the start.
			_canvasGroupBackground.blocksRaycasts = true;
		}

		// 일반메뉴
		if( _btnNextBattle )
		{
			fcSingleton< fcUIManager >.Instance.SetUILabel( _btnNextBattle.gameObject, "Next_Text", fcSingleton< fcGameText >.Instance.GetText( "UI_BATTLE_RESULT_NextStageBtn" ) );
			_btnNextBattle.onClick.AddListener( _ButtonOnClick_NextBattle );
		}

		if( _btnTryAgain )
		{
			fcSingleton< fcUIManager >.Instance.SetUILabel( _btnTryAgain.gameObject, "Again_Text", fcSingleton< fcGameText >.Instance.GetText( "UI_BATTLE_RESULT_AgainBtn" ) );
			_btnTryAgain.onClick.AddListener( _ButtonOnClick_TryAgain );
		}

		if( _btnReturnWorldMap )
		{
			fcSingleton< fcUIManager >.Instance.SetUILabel( _btnReturnWorldMap.gameObject, "WorldMap_Text", fcSingleton< fcGameText >.Instance.GetText( "UI_BATTLE_RESULT_MoveWorldMapBtn" ) );
			_btnReturnWorldMap.onClick.AddListener( _ButtonOnClick_ReturnMain );
		}


		// 월드보스 메뉴
		if( _btnWorldBossReturnMainScene )
		{
			fcSingleton< fcUIManager >.Instance.SetUILabel( _btnWorldBossReturnMainScene.gameObject, "WorldMap_Text", fcSingleton< fcGameText >.Instance.GetText( "UI_BATTLE_RESULT_MoveWorldMapBtn" ) );
			_btnWorldBossReturnMainScene.onClick.AddListener( _ButtonOnClick_WorldBoss_ReturnMain );
		}

		if( _btnWorldBossTryAgain )
		{
			fcSingleton< fcUIManager >.Instance.SetUILabel( _btnWorldBossTryAgain.gameObject, "Again_Text", fcSingleton< fcGameText >.Instance.GetText( "UI_BATTLE_RESULT_AgainBtn" ) );
			_btnWorldBossTryAgain.onClick.AddListener( _ButtonOnClick_WorldBoss_TryAgain );
		}

		// 지역보스 메뉴
		if( _btnRegionBossReturnMainScene )
		{
			fcSingleton< fcUIManager >.Instance.SetUILabel( _btnRegionBossReturnMainScene.gameObject, "WorldMap_Text", fcSingleton< fcGameText >.Instance.GetText( "UI_BATTLE_RESULT_MoveWorldMapBtn" ) );
			_btnRegionBossReturnMainScene.onClick.AddListener( _ButtonOnClick_RegionBoss_ReturnMain );
		}

		if( _btnRegionBossTryAgain )
		{
			fcSingleton< fcUIManager >.Instance.SetUILabel( _btnRegionBossTryAgain.gameObject, "Again_Text", fcSingleton< fcGameText >.Instance.GetText( "UI_BATTLE_RESULT_AgainBtn" ) );
			_btnRegionBossTryAgain.onClick.AddListener( _ButtonOnClick_RegionBoss_TryAgain );
		}
	}
	
	protected override void _OnDestroy()
	{
		_instance		= null;
	}

	private Coroutine _DelayResult_GuildBattle_Co = null;
	/// <summary>
	/// Shows a waiting box and polls once per frame until the guild manager flag turns true. It
	/// then clears its own handle, moves the state machine on to the title step and closes the box.
	/// Because _step has left ShowResultWait by then, Update does not start it again.
	/// </summary>
	private System.Collections.IEnumerator _DelayResult_GuildBattle()
	{
		fcSingleton< fcUIManager >.Instance.ShowSystemMessageBox(	fcSingleton< fcGameText >.Instance.GetText( "UI_GuildBattle_Battle_ResultWaiting"),
																	fcE_MESSAGEBOX_TYPE.WAIT );
		while( true )
		{
			if( fcSingleton< fcGuildManager >.Instance.p_SetGuildBattleRankChange )
				break;

			yield return null;
		}

		_DelayResult_GuildBattle_Co = null;

		_step = ResultActionStep.ShowResultTitle;

		fcSingleton< fcUIManager >.Instance.CloseSystemMessageBox();
	}

	/// <summary>
	/// The throttle countdown and the skip-on-tap check run every frame whatever the step. The
	/// switch below advances at most one step per frame.
	/// </summary>
	private void Update()
	{
		if( !_isEnableRequest )
		{
			_enableRequestDelay	= Mathf.Max( 0.0f, _enableRequestDelay - Time.deltaTime );
			_isEnableRequest	= _enableRequestDelay == 0.0f;
		}

		switch( _step )
		{
			case ResultActionStep.ShowResultWait :
				// Guild battle results wait for the rank-change flag. The handle check starts only
				// one coroutine while the step stays at ShowResultWait. Every other type moves on
				// in the next frame.
				if( _curResultType == BattleResultType.GuildBattle )
				{
					if( _DelayResult_GuildBattle_Co == null )
					{
						_DelayResult_GuildBattle_Co = StartCoroutine( _DelayResult_GuildBattle() );
					}
				}
				else
				{
					_step = ResultActionStep.ShowResultTitle;
				}
			break;

			case ResultActionStep.ShowResultTitle :
				_UpdateStartAction();
				
				if( _resultStartActionTime.isActionEnded )
				{
					_step = ResultActionStep.ShowBackground;
				}
			break;

			case ResultActionStep.ShowBackground :
				_UpdateBackground();

				if(_backgroundAnimationTime.isActionEnded)
				{
					// Without a panel there is no reward step. The popup that already has focus is
					// recorded, so ShowRepeat does not count it as a newly focused popup and reset
					// its timer.
					if(_resultPanel == null){
						_step = ResultActionStep.ShowMenu;

						if( _RepeatStage() )
						{
							_step = ResultActionStep.ShowRepeat;
							if( fcSingleton< fcUIManager >.Instance.p_currentFocusPopup != null )
							{
								_close_focus_popup_type		= fcSingleton< fcUIManager >.Instance.p_currentFocusPopup.p_ui_type;
							}

						}
					}
					else
					{
						_step = ResultActionStep.ShowReward;
						// The panel is opened and started only after the background fade has
						// ended, using the battle manager's result info and this open's result.
						fcUIManager.OpenUI( _resultPanel );
						_resultPanel.StartResult( fcSingleton< fcBattleManager >.Instance.battleResultInfo, _battleResult );
					}
				}
			break;

			case ResultActionStep.ShowReward :
				// Waits on the panel's own animation flag. Tapping can shorten this through
				// isEnableSkip below.
				if( _resultPanel != null && _resultPanel.isAnimationDone )
				{
					_step = ResultActionStep.ShowMenu;

					if( _RepeatStage() )
					{
						_step = ResultActionStep.ShowRepeat;
						if( fcSingleton< fcUIManager >.Instance.p_currentFocusPopup != null )
						{
							_close_focus_popup_type		= fcSingleton< fcUIManager >.Instance.p_currentFocusPopup.p_ui_type;
						}
					}
				}
			break;

			case ResultActionStep.ShowMenu :
				// Terminal step. The menu timer keeps advancing and the button state is reapplied
				// every frame until the screen is reopened or closed.
				_menuAnimationTime.Update();
				_UpdateButtonEnable();
			break;

			case ResultActionStep.ShowRepeat :
				_menuAnimationTime.Update();
				_UpdateButtonEnable();

				// While any popup has focus, it gets CLOSE_TIME seconds before being closed. For
				// example, popup A is closed after 8 s, and if popup B then has focus, its
				// different type restarts the count at 8. Once no popup has focus, the repeat
				// popup opens with TryAgain as its callback and the step drops to ShowMenu.
				if( fcSingleton< fcUIManager >.Instance.p_currentFocusPopup != null )
				{
					if( _close_focus_popup_type != fcSingleton< fcUIManager >.Instance.p_currentFocusPopup.p_ui_type )
					{
						_close_focus_popup_type		= fcSingleton< fcUIManager >.Instance.p_currentFocusPopup.p_ui_type;
						_close_focus_popup_time		= CLOSE_TIME;
					}

					_close_focus_popup_time		-= Time.deltaTime;
					if( _close_focus_popup_time <= 0 )
					{
						fcSingleton< fcUIManager >.Instance.CloseWindow( fcSingleton< fcUIManager >.Instance.p_currentFocusPopup.p_ui_type );
						_close_focus_popup_time	= CLOSE_TIME;
					}
				}
				else
				{
					UnityEngine.Events.UnityAction p_callback	= new UnityEngine.Events.UnityAction( _ButtonOnClick_TryAgain );
					fcSingleton< fcUIManager >.Instance.OpenUI( fcE_UI_Type.Popup_Battle_Repeat, p_callback );
					_step = ResultActionStep.ShowMenu;
				}
			break;
		}

		// A mouse press or a single touch that began this frame lets the panel skip its animation.
		// It is checked in every step, not only ShowReward.
		if( (Input.GetMouseButtonDown( 0 ) || (Input.touchCount == 1 && Input.GetTouch( 0 ).phase == TouchPhase.Began )))
		{
			if(_resultPanel != null){
				_resultPanel.isEnableSkip = true;
			}
		}
	}

	/// <summary>
	/// 결과창 닫기(전투)
	/// </summary>
	public void CloseResult()
	{
		// Closes the result UI through the battle UI manager, hides the hero level-up bar and the
		// player tooltip, and hides the global status bar again.
		fcBattleUIManager.instance.CloseResultUI();

		fcBattleUIManager.instance.SetDisableHeroLevelUpActionBar();

		fcUI_PlayerTooltip.p_instance.CloseTooltip( true );

		if( fcUI_PlayerStatus.instance )
			fcUI_PlayerStatus.instance.canvasGroupMain.alpha	= 0.0f;
	}

	/// <summary>
	/// param must be an fcShowResultInfo. Any other type makes the cast throw, and null throws when
	/// its result field is read.
	/// </summary>
	protected override void _OpenUI( object param )
	{
		base._OpenUI( param );

		fcShowResultInfo		info		= (fcShowResultInfo)param;
		_battleResult	= info._battleResult;
		//
		_menuType		= info._menuType;
		_step			= ResultActionStep.ShowResultWait;

		_close_focus_popup_type					= fcE_UI_Type.None;
		_close_focus_popup_time					= CLOSE_TIME;

		// A guild wait left over from a previous open is stopped here, so it cannot later move the
		// new open's step to ShowResultTitle.
		if( _DelayResult_GuildBattle_Co != null )
		{
			StopCoroutine( _DelayResult_GuildBattle_Co );
			_DelayResult_GuildBattle_Co		= null;
		}

		{//전체 초기화
			_resultStartActionTime.Reset();
			//
			_backgroundAnimationTime.Reset();

			if(_canvasGroupBackground){
				_canvasGroupBackground.alpha = 0.0f;
			}
			if( fcUI_PlayerStatus.instance )
			{
				fcUI_PlayerStatus.instance.canvasGroupMain.alpha = 0.0f;
			}

			//
			_menuAnimationTime.Reset();
			// These two canvas groups are used here without a null check, so both must be
			// assigned. Menus start invisible and unclickable until _UpdateButtonEnable fades them
			// in.
			_canvasGroupNormalMenu.alpha		= 0.0f;
			_canvasGroupNormalMenu.blocksRaycasts = false;

			_canvasGroupWorldBossMenu.alpha		= 0.0f;
			_canvasGroupWorldBossMenu.blocksRaycasts = false;
		}

		_isMainQuestCheck = false;

		// Requests are allowed as soon as the screen opens; only a sent request starts the
		// cooldown.
		_isEnableRequest = true;
		_enableRequestDelay = 0.0f;

		_isInitializePlayerStatus = false;

		// Next battle is only considered after a win. Any other result disables it without looking
		// at stage data.
		if(_battleResult == BattleResult.Succeed)
		{
			_UpdateEnableNextBattle();
		}
		else
		{
			_isEnableNextBattle	= false;
		}

		_UpdateResultTitleImageAndText();

		#region < > 애니메이션 초기화
		// Applies the reset timer's alpha at once, so the screen does not show at the previous
		// open's alpha for a frame.
		_UpdateStartAction();
		#endregion/////////////////////////////////////////

		//
		BattleResultType lastResultType = _curResultType;
		// The old type is kept before the mapping, so the check below can tell whether the cached
		// panel belongs to another type.
		SetCurResultType();

		// A panel of another result type (a region boss restarted in place after a stage) is
		// dropped, so the case below loads the panel of this type.
		if( _resultPanel != null && _curResultType != lastResultType )
		{
			GameObject.Destroy( _resultPanel.gameObject );
			_resultPanel = null;
		}

		// All three menus are hidden first, then the switch turns on at most one. Outpost,
		// NotoriousBoss and Training show none of them.
		fcUIUtil.SetActive( _goNormalMenu, false );
		fcUIUtil.SetActive( _goWorldBossMenu, false );
		fcUIUtil.SetActive( _goRegionBossMenu, false );

		fcUIUtil.SetActive( _goNewtag, false );

		// Arena, HeroStory, GuildBattle and Buddy stages centre the world map button at x 0; every
		// other stage puts it at x -210. y is 90 either way.
		bool isAutoBattlePlaceHeroStory = fcSingleton<fcBattleManager>.Instance.currentStageType == StageType.Arena ||
										  fcSingleton< fcBattleManager >.Instance.currentStageType == StageType.HeroStory ||
										  fcSingleton< fcBattleManager >.Instance.currentStageType == StageType.GuildBattle ||
										  fcSingleton< fcBattleManager >.Instance.currentStageType == StageType.Buddy;

		// 월드 맵 이동 버튼 위치 조정 
		if( _rtReturnWorldMap )
			_rtReturnWorldMap.anchoredPosition = new Vector2(isAutoBattlePlaceHeroStory ? 0 : -210, 90f);

		#region < > UI 패널 생성
		switch( _curResultType )
		{
			case BattleResultType.Mission :
				fcUIUtil.SetActive( _goNormalMenu, true );

				// The panel is loaded only when none of this result type exists.
				if( _resultPanel == null )
					_resultPanel = fcSingleton< fcUIManager >.Instance.LoadUI<fcBattleUI_Result_Mission>( fcE_UI_Type.Panel_Battle_Result_Mission, _goResultPanel );
			break;

			case BattleResultType.HeroStory :
				fcUIUtil.SetActive( _goNormalMenu, true );

				if( _resultPanel == null )
					_resultPanel = fcSingleton< fcUIManager >.Instance.LoadUI<fcBattleUI_Result_HeroStory>( fcE_UI_Type.Panel_Battle_Result_HeroStory, _goResultPanel );
			break;

			case BattleResultType.Arena :
				fcUIUtil.SetActive( _goNormalMenu, true );

				if( _resultPanel == null )
					_resultPanel = fcSingleton< fcUIManager >.Instance.LoadUI<fcBattleUI_Result_Arena>( fcE_UI_Type.Panel_Battle_Result_Arena, _goResultPanel );
			break;

            case BattleResultType.GuildBattle:
                fcUIUtil.SetActive( _goNormalMenu, true );

                if( _resultPanel == null )
                    _resultPanel = fcSingleton<fcUIManager>.Instance.LoadUI<fcBattleUI_Result_GuildBattle>( fcE_UI_Type.Panel_Battle_Result_GuildBattle, _goResultPanel );
                break;

			case BattleResultType.WorldBoss :
				fcUIUtil.SetActive( _goWorldBossMenu, true );

				if( _resultPanel == null )
					_resultPanel = fcSingleton< fcUIManager >.Instance.LoadUI<fcBattleUI_Result_WorldBoss>( fcE_UI_Type.Panel_Battle_Result_WorldBoss, _goResultPanel );
			break;

			case BattleResultType.Outpost :
				if(_resultPanel == null)
					_resultPanel = fcSingleton< fcUIManager >.Instance.LoadUI<fcBattleUI_Result_Outpost>( fcE_UI_Type.Panel_Battle_Result_Outpost, _goResultPanel );
			break;

			case BattleResultType.RegionBoss :
				fcUIUtil.SetActive( _goRegionBossMenu, true );

				{
					// If the region boss data is missing, retry is hidden and the break leaves the
					// whole switch. No label is set and no panel is loaded, although a panel kept
					// from before stays.
					fcRegionBossData data	= fcSingleton< fcPlayerInfo >.Instance.FindRegionBossData( fcSingleton< fcBattleManager >.Instance._select_region_boss_no );
					if( data == null )
					{
						_btnRegionBossTryAgain.gameObject.SetActive( false );
						break;
					}

					// Remaining plays are the maximum stamina minus plays used. For example, a
					// maximum of 5 with 2 played writes 3 for {Count} and 5 for {Max}.
					int playCount	= (int)fcSingleton< fcPlayerInfo >.Instance.MaxRegionBossStamina - data._region_boss_info._play_cnt;
					string str		= fcSingleton< fcGameText >.Instance.GetText( "UI_RegionBoss_Play_Count" );
					str				= str.Replace( "{Count}", playCount.ToString() );
					str				= str.Replace( "{Max}", fcSingleton< fcPlayerInfo >.Instance.MaxRegionBossStamina.ToString() );
					//
					fcSingleton< fcUIManager >.Instance.SetUILabel( _btnRegionBossTryAgain.gameObject, "Try_Text", str );

					if( _resultPanel == null )
					{
						fcBattleUI_Result_RegionBoss	panel	= fcSingleton< fcUIManager >.Instance.LoadUI<fcBattleUI_Result_RegionBoss>( fcE_UI_Type.Panel_Battle_Result_RegionBoss, _goResultPanel );

						// The data is handed over only when a new panel is loaded. A panel reused
						// from an earlier open keeps the data it was given then.
						panel.SetRegionBossData( data );

						_resultPanel	= panel;
					}
				}
			break;

			case BattleResultType.NotoriousBoss :
				if( _resultPanel == null )
					_resultPanel = fcSingleton< fcUIManager >.Instance.LoadUI<fcBattleUI_Result_GuildBoss>( fcE_UI_Type.Panel_Battle_Result_NotoriousBoss, _goResultPanel );
			break;

			case BattleResultType.Training :
				if( _resultPanel == null )
					_resultPanel = fcSingleton< fcUIManager >.Instance.LoadUI<fcBattleUI_Result_Training>( fcE_UI_Type.Panel_Battle_Result_Training, _goResultPanel );
			break;

			case BattleResultType.EventDungeon_Normal :
				fcUIUtil.SetActive( _goNormalMenu, true );

				if( _resultPanel == null )
					_resultPanel = fcSingleton< fcUIManager >.Instance.LoadUI<fcBattleUI_Result_EventDungeon>( fcE_UI_Type.Panel_Battle_Result_EventDungeon, _goResultPanel );
			break;
		}

		{
			// InitializeResult runs on every open, for new and reused panels alike. The tooltip
			// layer is attached only to panels that ask for it.
			if( _resultPanel != null )
			{
				if( _resultPanel.IsUseToolTip() )
					_resultPanel.goTooltipLayer		= _goToolTipLayer;
				
				_resultPanel.InitializeResult();
			}
		}
		#endregion/////////////////////////////////////////

	}

	/// <summary>
	/// 지역 퀘스트 보상 카운트 업데이트
	/// </summary>
	public void UpdateCompleteRegionQuestCount()
	{
		// Acts only on Normal stages. It refreshes the reward counts, shows the new tag only when
		// at least one reward is ready, and writes the count into the tag. For example, 3 ready
		// rewards show the tag with "3", and 0 hides it.
		if( _goNewtag == null ) return;

		if( fcSingleton< fcBattleManager >.Instance.currentStageType == StageType.Normal )
		{
			// 지역 퀘스트 보상 받을 수 있는지 체크
			fcSingleton<fcPlayerInfo>.Instance.UpdateRewardOnCountQuestAndAchievement();

			// 지역 퀘스트 보상 카운트
			int count = fcSingleton<fcPlayerInfo>.Instance.rewardOnAchievementCount;
			bool isNew = count > 0;
			if (_goNewtag.activeSelf != isNew)
			{
				_goNewtag.SetActive(isNew);
			}
			if(isNew)
			{
				_txtNewtag.text = count.ToString();
			}
		}
	}

	/// <summary>
	/// In normal mode this sends one exit request and starts the cooldown. It then refreshes the
	/// buttons in both modes.
	/// </summary>
	private void _ButtonOnClick_ReturnMain()
	{
		if( !_isEnableRequest )
			return;

		if( _isDebugMode == false )
		{
			_isEnableRequest	= false;
			_enableRequestDelay	= _ENABLE_REQUEST_DELAY;

			fcSingleton< fcNetManager >.Instance.m_packetHandler_Battle.ExitBattleReq();
		}

		_UpdateButtonEnable();
	}

	private void _ButtonOnClick_NextBattle()
	{
		if( !_isEnableRequest )
			return;

		// A non-zero pregame key sends a tutorial start for the mapped stage instead of the next
		// stage. When the key maps to no stage, it returns without starting the cooldown.
		int pregame_key = fcSingleton<fcTutorialManager>.Instance.CheckPregame();
		if (pregame_key != 0)
		{
			int stage_key = fcSingleton<fcDataManager>.Instance._other_data.GetPregameStageKey(pregame_key);

			if (stage_key == 0)
			{
				return;
			}

			fcSingleton<fcBattleManager>.Instance.SetSelectStageKey(stage_key);
			fcSingleton< fcNetManager>.Instance.m_packetHandler_Battle.StartTutorialReq(stage_key, pregame_key);
		}
		else
		{
			// The next stage comes from the selected stage's _nextStageKey. If entry is refused,
			// it returns before the cooldown, so the button stays usable.
			fcDataInfoStage		curStageData		= fcSingleton< fcDataManager >.Instance.GetDataInfo< fcDataInfoStage >( fcSingleton< fcBattleManager >.Instance.SelectStageKey, fcE_DATAINFO_TYPE.Stage );
			fcDataInfoStage		nextStageData		= fcSingleton< fcDataManager >.Instance.GetDataInfo< fcDataInfoStage >( curStageData._nextStageKey, fcE_DATAINFO_TYPE.Stage );

			bool isEnter = fcSingleton<fcPlayerInfo>.Instance.IsStageEnterByResultPanel(nextStageData);
			if (!isEnter)
			{
				return;
			}

			_isEnableRequest = false;
			_enableRequestDelay = _ENABLE_REQUEST_DELAY;

			// For repeat stage types with active repeat info, the stored auto-replay settings for
			// this stage type are sent for the next stage first. One of the start requests below
			// is then always sent.
			if (fcSingleton<fcBattleManager>.Instance.IsRepeatStageType())
			{
				REPEATE_BATTLE_TYPE autoType = REPEATE_BATTLE_TYPE.None;
				if (fcSingleton<fcPlayerInfo>.Instance._repeat_battle_info != null)
				{
					autoType = (REPEATE_BATTLE_TYPE)fcSingleton<fcPlayerInfo>.Instance._repeat_battle_info._repeat_battle_type;
				}

				if (autoType != REPEATE_BATTLE_TYPE.None)
				{
					fcUserConfig.AutoReplayInfo repeatInfo = fcSingleton<fcUserConfig>.Instance.GetAutoReplayInfo(fcSingleton<fcBattleManager>.Instance.currentStageType);

					fcSingleton<fcNetManager>.Instance.m_packetHandler_Battle.RepeatBattleReq(repeatInfo._auto_battle_type, repeatInfo._repeat_count, curStageData._nextStageKey);
				}
			}

			if (fcSingleton<fcBattleManager>.Instance.currentStageType == StageType.HeroStory)
				fcSingleton<fcNetManager>.Instance.m_packetHandler_System.Packet_StartHeroStroyReq(++fcSingleton<fcBattleManager>.Instance.battleResultInfo._heroStorykey, fcSingleton<fcBattleManager>.Instance.isAutoPlay);
			else if (fcSingleton<fcBattleManager>.Instance.currentStageType == StageType.Adventure)
				fcSingleton<fcNetManager>.Instance.m_packetHandler_Adventure.StartAdventureReq(curStageData._nextStageKey, fcSingleton<fcPlayerInfo>.Instance.p_talentPointPreset);
			else
				fcSingleton<fcNetManager>.Instance.m_packetHandler_Battle.StartBattleReq(curStageData._nextStageKey, true, fcSingleton<fcPlayerInfo>.Instance.GetContentUseHeroDeckIndex(StageType.Normal), fcSingleton<fcPlayerInfo>.Instance.p_talentPointPreset);
		}
	}

	/// <summary>
	/// Restarts the selected stage. This is also the callback given to the repeat popup opened in
	/// Update. The stage's own type chooses the adventure, event dungeon or regular battle request.
	/// </summary>
	private void _ButtonOnClick_TryAgain()
	{
		if( !_isEnableRequest )
			return;

		fcDataInfoStage		curStageData		= fcSingleton< fcDataManager >.Instance.GetDataInfo< fcDataInfoStage >( fcSingleton< fcBattleManager >.Instance.SelectStageKey, fcE_DATAINFO_TYPE.Stage );

		bool isEnter = fcSingleton<fcPlayerInfo>.Instance.IsStageEnterByResultPanel(curStageData);
		if (!isEnter)
		{
			return;
		}

		_isEnableRequest = false;
		_enableRequestDelay = _ENABLE_REQUEST_DELAY;

		if ( curStageData._stageType == StageType.Adventure )
			fcSingleton< fcNetManager >.Instance.m_packetHandler_Adventure.StartAdventureReq( curStageData._key, fcSingleton<fcPlayerInfo>.Instance.p_talentPointPreset );
		else if(curStageData._stageType == StageType.EventDungeon_Normal)
			fcSingleton< fcNetManager >.Instance.m_packetHandler_Event.Packet_StartEventDungeonReq( fcSingleton< fcPlayerInfo >.Instance.p_currentEventDungeonInfo._event_no, true, (byte)fcSingleton<fcPlayerInfo>.Instance.p_talentPointPreset );
		else
			fcSingleton< fcNetManager >.Instance.m_packetHandler_Battle.StartBattleReq( curStageData._key, true, fcSingleton<fcPlayerInfo>.Instance.GetContentUseHeroDeckIndex( StageType.Normal ), fcSingleton<fcPlayerInfo>.Instance.p_talentPointPreset );
	}

	private void _ButtonOnClick_WorldBoss_ReturnMain()
	{
		if( !_isEnableRequest )
			return;

		if( _isDebugMode == false )
		{
			_isEnableRequest	= false;
			_enableRequestDelay	= _ENABLE_REQUEST_DELAY;

			fcSingleton< fcNetManager >.Instance.m_packetHandler_Battle.ExitBattleReq();
		}

		_UpdateButtonEnable();
	}

	/// <summary>
	/// Checks entry against the selected stage data, then restarts the world boss with the deck
	/// index stored for WorldBoss content.
	/// </summary>
	private void _ButtonOnClick_WorldBoss_TryAgain()
	{
		if( !_isEnableRequest )
			return;

		bool isEnter = fcSingleton<fcPlayerInfo>.Instance.IsStageEnterByResultPanel(fcSingleton<fcBattleManager>.Instance.selectStageData);
		if (!isEnter)
		{
			return;
		}

		_isEnableRequest	= false;
		_enableRequestDelay	= _ENABLE_REQUEST_DELAY;

		fcSingleton< fcNetManager >.Instance.m_packetHandler_WorldBoss.StartWorldBossReq( fcSingleton< fcPlayerInfo >.Instance.GetContentUseHeroDeckIndex( StageType.WorldBoss ), fcSingleton<fcPlayerInfo>.Instance.p_talentPointPreset );
	}

	private void _ButtonOnClick_RegionBoss_ReturnMain()
	{
		if( !_isEnableRequest )
			return;

		if( _isDebugMode == false )
		{
			_isEnableRequest	= false;
			_enableRequestDelay	= _ENABLE_REQUEST_DELAY;

			fcSingleton< fcNetManager >.Instance.m_packetHandler_Battle.ExitBattleReq();
		}

		_UpdateButtonEnable();
	}

	/// <summary>
	/// Checks stage entry, then that the region boss data exists, then game over after
	/// CheckGameOver refreshes it, then that plays used are below the maximum. Each failed check
	/// returns before the cooldown, and the last two show a message.
	/// </summary>
	private void _ButtonOnClick_RegionBoss_TryAgain()
	{
		if( !_isEnableRequest )
			return;

		bool isEnter = fcSingleton<fcPlayerInfo>.Instance.IsStageEnterByResultPanel(fcSingleton<fcBattleManager>.Instance.selectStageData);
		if (!isEnter)
		{
			return;
		}

		fcRegionBossData		data	= fcSingleton< fcPlayerInfo >.Instance.FindRegionBossData( fcSingleton< fcBattleManager >.Instance._select_region_boss_no );
		{
			if( data == null ) return;
			//
			data.CheckGameOver();
			if( data._game_over == true )
			{
				fcSingleton< fcUIManager >.Instance.ShowMessageBoxFromGameText( "UI_RegionBoss_GameOver" );
				return;
			}
			//
			if( data._region_boss_info._play_cnt >= fcSingleton< fcPlayerInfo >.Instance.MaxRegionBossStamina )
			{
				fcSingleton< fcUIManager >.Instance.ShowMessageBoxFromGameText( "UI_RegionBoss_Check_Play_Count" );
				return;
			}
		}

		_isEnableRequest	= false;
		_enableRequestDelay	= _ENABLE_REQUEST_DELAY;

		// The request takes the boss number, the RegionBoss deck index, the current auto-play
		// flag, true and the talent preset.
		fcSingleton< fcNetManager >.Instance.m_packetHandler_RegionBoss.Packet_StartRegionBossReq(  data._region_boss_no
																		, fcSingleton< fcPlayerInfo>.Instance.GetContentUseHeroDeckIndex( StageType.RegionBoss )
																		, fcSingleton< fcBattleManager>.Instance.isAutoPlay
																		, true
		                                                                , fcSingleton< fcPlayerInfo >.Instance.p_talentPointPreset
		                                                                 );
	}

	/// <summary>
	/// World boss stages fade the world boss menu and every other stage fades the normal menu.
	/// Raycasts open only once the timer has ended, so no button can be pressed mid-fade.
	/// </summary>
	private void _UpdateButtonEnable()
	{
		if( fcSingleton< fcBattleManager >.Instance.currentStageType == StageType.WorldBoss )
		{
			if( _canvasGroupWorldBossMenu )
			{
				_canvasGroupWorldBossMenu.alpha				= _menuAnimationTime.ActionTimeRate;
				_canvasGroupWorldBossMenu.blocksRaycasts	= _menuAnimationTime.isActionEnded;
			}
		}
		else
		{
			if( _canvasGroupNormalMenu )
			{
				_canvasGroupNormalMenu.alpha				= _menuAnimationTime.ActionTimeRate;
				_canvasGroupNormalMenu.blocksRaycasts	= _menuAnimationTime.isActionEnded;
			}
		}

		// 튜토리얼에서는 재도전 다음스테이지버튼 보여주지않음
		bool isTutorial = fcSingleton<fcBattleManager>.Instance.currentStageType != StageType.Tutorial && fcSingleton<fcTutorialManager>.Instance.IsTutorialWithoutPlace();

		// Without a panel the buttons keep their current state. Interactable is only set for
		// buttons the panel left active.
		if( _resultPanel != null )
		{
			if(_btnReturnWorldMap)
			{
				_btnReturnWorldMap.SetActive(_resultPanel.IsActiveReturnWorldMap());

				if( _btnReturnWorldMap.gameObject.activeSelf )
					_btnReturnWorldMap.interactable	= _resultPanel.IsEnableReturnWorldMap();
			}

			if( _btnNextBattle )
			{
				_btnNextBattle.SetActive(_resultPanel.IsActiveNextBattle());

				if( _btnNextBattle.gameObject.activeSelf )
				{
					_btnNextBattle.interactable	= _resultPanel.IsEnableNextBattle();
				}

				if (isTutorial) _btnNextBattle.gameObject.SetActive(false);
			}

			if( _btnTryAgain )
			{
				_btnTryAgain.SetActive(_resultPanel.IsActiveTryAgain());

				if( _btnTryAgain.gameObject.activeSelf )
					_btnTryAgain.interactable	= _resultPanel.IsEnableTryAgain();

				if (isTutorial) _btnTryAgain.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Next battle is enabled only when the selected stage has a non-zero next key and that key
	/// resolves to stage data.
	/// </summary>
	private void _UpdateEnableNextBattle()
	{
		fcDataInfoStage		curStageData		= fcSingleton< fcDataManager >.Instance.GetDataInfo< fcDataInfoStage >( fcSingleton< fcBattleManager >.Instance.SelectStageKey, fcE_DATAINFO_TYPE.Stage );
		if( curStageData == null || curStageData._nextStageKey == 0 )
		{
			_isEnableNextBattle	= false;
			return;
		}

		fcDataInfoStage		nextStageData		= fcSingleton< fcDataManager >.Instance.GetDataInfo< fcDataInfoStage >( curStageData._nextStageKey, fcE_DATAINFO_TYPE.Stage );
		
		// 다음 스테이지가 없을 경우 ( 월드 맵의 마지막 스테이지 클리어 했을 경우 )
		if( nextStageData == null )
		{
			_isEnableNextBattle	= false;
			return;
		}

		_isEnableNextBattle		= true;
	}

	/// <summary>
	/// The previous title object is destroyed first, so each open has at most one. Without a title
	/// anchor no title is built.
	/// </summary>
	private void _UpdateResultTitleImageAndText()
	{
		if( _goResultTitle ){
			GameObject.Destroy( _goResultTitle );
		}

		_goResultTitle	= null;

		if( !_goResultTitlePosition )
			return;

		fcDataInfoStage		curStageData		= fcSingleton< fcDataManager >.Instance.GetDataInfo< fcDataInfoStage >( fcSingleton< fcBattleManager >.Instance.SelectStageKey, fcE_DATAINFO_TYPE.Stage );
		switch( fcSingleton< fcBattleManager >.Instance.currentStageType )
		{
			// World boss, outpost and training always use the success prefab with the battle-end
			// text, whatever the result, and play no sound.
			case StageType.WorldBoss :
				{
					fcUIUtil.CreateUIInstanceObject( out _goResultTitle, fcResourceManager.LoadPrefab( "UIB_MissionSuccess", fcE_Preload_Type.None, true ), _goResultTitlePosition, string.Empty );

					fcUIUtil.SetGameTextToChild( _goResultTitle, "ResultText", "UI_BATTLE_RESULT_BattleEnd" );

					Text		txtStageName	= fcUIUtil.FindComponent<Text>( _goResultTitle, "StageName" );
					if( txtStageName )
					{
						txtStageName.gameObject.SetActive( curStageData != null );
						txtStageName.text								= curStageData != null ? curStageData._stageName : string.Empty;
					}
				}
				break;

			case StageType.Outpost :
				{
					// The outpost name is looked up by the player's outpost weekday with a second
					// argument of 1. When nothing is found, the name label is hidden.
					fcDataInfoOutpost outpostData = fcSingleton< fcDataManager >.Instance.GetOutpostData( fcSingleton< fcPlayerInfo >.Instance.outpostInfo.wday, 1 );

					fcUIUtil.CreateUIInstanceObject( out _goResultTitle, fcResourceManager.LoadPrefab( "UIB_MissionSuccess", fcE_Preload_Type.None, true ), _goResultTitlePosition, string.Empty );

					fcUIUtil.SetGameTextToChild( _goResultTitle, "ResultText", "UI_BATTLE_RESULT_BattleEnd" );

					Text		txtStageName	= fcUIUtil.FindComponent<Text>( _goResultTitle, "StageName" );
					if( txtStageName )
					{
						txtStageName.gameObject.SetActive( outpostData != null );
						txtStageName.text								= outpostData != null ? outpostData._name : string.Empty;
					}
				}
			break;

			case StageType.Training :
				{
					fcUIUtil.CreateUIInstanceObject( out _goResultTitle, fcResourceManager.LoadPrefab( "UIB_MissionSuccess", fcE_Preload_Type.None, true ), _goResultTitlePosition, string.Empty );

					fcUIUtil.SetGameTextToChild( _goResultTitle, "ResultText", "UI_BATTLE_RESULT_BattleEnd" );

					Text		txtStageName	= fcUIUtil.FindComponent<Text>( _goResultTitle, "StageName" );
					if( txtStageName )
					{
						txtStageName.gameObject.SetActive( true );
						txtStageName.text = fcSingleton< fcDataManager >.Instance._dataTrainingStage._stageName;
					}
				}
			break;

			default :
				{
					string resultString	= string.Empty;

					// Only the prefab and the success sound depend on isWin. resultString is the
					// text key written into the title.
					bool isWin			= BattleResult.Succeed == _battleResult;
					bool isTimeOut		= BattleResult.TimeOver == _battleResult;

					switch( fcSingleton<fcBattleManager>.Instance.currentStageType )
					{
						case StageType.Buddy:
                        case StageType.GuildBattle:
						case StageType.Arena:
                            // An arena result with an after-rank of 0 counts as a defeat. A
                            // timeout then overrides it: Arena TimeOver with rank 0 sets isWin
                            // false, then true, giving the success prefab with the time-over text.
                            // Buddy and GuildBattle share the arena texts.
                            if(fcSingleton<fcBattleManager>.Instance.currentStageType == StageType.Arena && fcSingleton<fcBattleManager>.Instance.battleResultInfo._arenaAfterRank == 0)
								isWin = false;

							if( isTimeOut )
							{
								isWin		= true;	// 타임아웃시에는 승리로 처리
								resultString	= "UI_BATTLE_RESULT_TimeOver";
							}
							else if( isWin )
							{
								resultString	= "UI_BATTLE_RESULT_ArenaVictory";
							}
							else
							{
								resultString	= "UI_BATTLE_RESULT_ArenaDefeat";
							}
						break;

						case StageType.Adventure :
							if( isTimeOut )
							{
								resultString	= "UI_BATTLE_RESULT_TimeOver";
							}
							else if( isWin )
							{
								resultString	= "UI_BATTLE_RESULT_AdventureClear";
							}
							else
							{
								resultString	= "UI_BATTLE_RESULT_AdventureFailed";
							}
						break;
						case StageType.RegionBoss:
						case StageType.NotoriousBoss:
                        case StageType.EventDungeon_Normal :
							
							// These stages always build the success prefab and play the success
							// sound. Only a timeout changes the text.
							isWin = true;	// 완료후에 체크

							if( isTimeOut )
							{
								resultString	= "UI_BATTLE_RESULT_TimeOver";
							}
							else
							{
                                resultString	= "UI_BATTLE_RESULT_BattleEnd";
							}
							break;

						default :
							// Normal, tutorial and other stages use the stage clear or failed text
							// unless the fight timed out.
							if(isTimeOut)
							{
								resultString	= "UI_BATTLE_RESULT_TimeOver";
							}
							else
							{
								if( isWin )
								{
									resultString	= "UI_BATTLE_RESULT_StageClear";
								}
								else
								{
									resultString	= "UI_BATTLE_RESULT_StageFailed";
								}
							}
							break;
					}


					if( isWin ){
						fcUIUtil.CreateUIInstanceObject( out _goResultTitle, fcResourceManager.LoadPrefab( "UIB_MissionSuccess", fcE_Preload_Type.None, true ), _goResultTitlePosition, string.Empty );

						fcSingleton< fcSoundManager >.Instance.PlaySound(fcE_SOUND_TYPE.COMMON_ADVENTURE_SUCSSESS, true, 1f, false);
					}else{
						fcUIUtil.CreateUIInstanceObject( out _goResultTitle, fcResourceManager.LoadPrefab( "UIB_MissionFailed", fcE_Preload_Type.None, true ), _goResultTitlePosition, string.Empty );
					}

					fcUIUtil.SetGameTextToChild( _goResultTitle, "ResultText", resultString );

					Text		txtStageName	= fcUIUtil.FindComponent<Text>( _goResultTitle, "StageName" );
					if( txtStageName )
					{
						txtStageName.gameObject.SetActive( curStageData != null );
						txtStageName.text								= curStageData != null ? curStageData._stageName : string.Empty;
					}
				}
				break;
		}
	}

	/// <summary>
	/// Advances the title timer and uses its rate as the whole screen's alpha. The panel is pinned
	/// at anchored position zero on every call.
	/// </summary>
	private void _UpdateStartAction()
	{
		_resultStartActionTime.Update();

		if(_canvasGroup)
		{
			_canvasGroup.alpha				= _resultStartActionTime.ActionTimeRate;
		}

		if( _rectTranform )
		{
			_rectTranform.anchoredPosition3D	= Vector3.zero;
		}
	}

	/// <summary>
	/// The background and the global status bar share the background timer's alpha. On a win,
	/// stamina is refreshed once per open during this fade.
	/// </summary>
	private void _UpdateBackground()
	{
		_backgroundAnimationTime.Update();

		// _canvasGroupBackground is used here without a null check, so the background group must
		// be assigned.
		_canvasGroupBackground.alpha		= _backgroundAnimationTime.ActionTimeRate;

		if( fcUI_PlayerStatus.instance )
		{
			fcUI_PlayerStatus.instance.canvasGroupMain.alpha = _backgroundAnimationTime.ActionTimeRate;
		}

		if( _isInitializePlayerStatus == false && _battleResult == BattleResult.Succeed )
		{
			_isInitializePlayerStatus = true;
			if( fcUI_PlayerStatus.instance )
			{
				fcUI_PlayerStatus.instance.RefreshStaminaUI();
			}
		}
	}

	/// <summary>
	/// Returns true only when repeating continues and a repeat popup exists, which sends Update to
	/// ShowRepeat. Non-repeat stage types return false at once. When repeating is off, the local
	/// repeat info is cleared.
	/// </summary>
	private bool _RepeatStage()
	{
		if( fcSingleton<fcBattleManager>.Instance.IsRepeatStageType() == false )
			return false;

		bool IsRepeat = _CheckRepeat();

		// 기존 데이터 때문에 추가. 강제반복 해제
		if( IsRepeat && fcSingleton<fcTutorialManager>.Instance.IsTutorialWithoutPlace() ){
			fcSingleton<fcNetManager>.Instance.m_packetHandler_Battle.RepeatBattleReq( REPEATE_BATTLE_TYPE.None, 0, fcSingleton< fcBattleManager >.Instance.SelectStageKey );
			return false;
		}

		bool		isShowRepeatPopup = false;

		if( !IsRepeat )
		{
			// 플레이어 정보의 자동반복 정보 클리어
			if( fcSingleton< fcPlayerInfo >.Instance._repeat_battle_info != null )
			{
				fcSingleton< fcPlayerInfo >.Instance._repeat_battle_info._repeat_battle_type	= 0;
				fcSingleton< fcPlayerInfo >.Instance._repeat_battle_info._remain_cnt			= 0;
			}
		}
		else
		{
			if( fcBattleUIManager.instance.p_repeat_popup != null )
			{
				isShowRepeatPopup = true;
			}
			else
			{
				// Repeating should go on, but with no repeat popup in the battle UI a stop request
				// is sent and false is returned.
				fcSingleton< fcNetManager >.Instance.m_packetHandler_Battle.RepeatBattleReq( REPEATE_BATTLE_TYPE.None, 0, fcSingleton< fcBattleManager >.Instance.SelectStageKey );
			}
		}

		// Every path past the tutorial check sends this sync notification, whether or not
		// repeating goes on.
		fcSyncSendInfo_Basic	syncInfo	= new fcSyncSendInfo_Basic( fcE_SyncSpecific.Battle_UI_RepeatActive );
		fcSyncSendInfoExtend.Notify( syncInfo );

		return isShowRepeatPopup;
	}

	/// <summary>
	/// Runs at most once per open, guarded by a flag that _OpenUI resets. It opens the main quest
	/// popup only when the current main quest has active info marked completed.
	/// </summary>
	private void SetOpenMainQuest()
	{
		if(_isMainQuestCheck == true)
			return;

		fcDataInfoQuest		mainQuestInfo	= fcSingleton< fcPlayerInfo >.Instance.GetCurrentMainQuest();
		if( mainQuestInfo != null )
		{
			ActiveQuestInfo		activeQuestInfo	= fcSingleton< fcPlayerInfo >.Instance.GetActiveQuestInfo( mainQuestInfo._key );
			if( activeQuestInfo != null && activeQuestInfo._is_completed )
			{
				fcSingleton< fcUIManager >.Instance.OpenUI( fcE_UI_Type.Popup_Hero_Lobby_MainQuest );
			}
		}

		_isMainQuestCheck	= true;
	}

	/// <summary>
	/// Stops repeating for FinishContent results, when no repeat info exists, when the repeat type
	/// is None, or when the repeat was set for another stage. Otherwise the per-type checks below
	/// decide.
	/// </summary>
	private bool _CheckRepeat()
	{
		if( _battleResult == BattleResult.FinishContent )
			return false;

		RepeatBattleInfo		repeat_info		= fcSingleton<fcPlayerInfo>.Instance._repeat_battle_info;
		if( repeat_info == null )
			return false;

		if( repeat_info._repeat_battle_type == (int)REPEATE_BATTLE_TYPE.None )
			return false;

		if( repeat_info._stage_key != fcSingleton< fcBattleManager>.Instance.SelectStageKey )
			return false;

		// When reached from _RepeatStage, which has already checked the stage type, this branch is
		// always taken.
		if( fcSingleton< fcBattleManager >.Instance.IsRepeatStageType() )
		{
			fcUserConfig.AutoReplayInfo		repeatInfo	= fcSingleton< fcUserConfig >.Instance.GetAutoReplayInfo( fcSingleton<fcBattleManager>.Instance.currentStageType );
			// With stop-on-fail set in the user config, Failed and TimeOver end the repeat; other
			// results go on to the per-type checks.
			if( repeatInfo._is_stop_fail )
			{
				if( _battleResult == BattleResult.Failed
					|| _battleResult == BattleResult.TimeOver
				)
				{
					return false;
				}
			}

			switch( repeatInfo._auto_battle_type )
			{
				// Loop has no end condition of its own, so it always continues.
				case REPEATE_BATTLE_TYPE.Loop :
					
				break;

				case REPEATE_BATTLE_TYPE.RegionPoint :
					// Repeating stops, with a message, only when the region reward info exists,
					// the goal point for the count limit is 0, and the completed count differs
					// from that limit.
					RegionRewardInfo	besideStageInfo	= fcSingleton< fcPlayerInfo >.Instance.GetRegionReward( fcSingleton<fcBattleManager>.Instance.selectStageData._continentGroupKey, fcSingleton<fcBattleManager>.Instance.selectStageData._regionGroupKey );
					if( besideStageInfo != null )
					{
						int limitCnt	= fcSingleton<fcDataManager>.Instance._other_data.GetRegionRewardCompleteCountFromPoint( besideStageInfo._point );
						float point		= fcUIUtil.GetRegionRewardGoalPoint( fcSingleton<fcBattleManager>.Instance.p_select_continent, limitCnt );

						if( point == 0.0f ){
							if( besideStageInfo._complete_cnt != limitCnt ){
								fcSingleton< fcUIManager >.Instance.ShowMessageBoxFromGameText( "UI_Battle_Repeat_Stop" );
								return false;
							}
						}
					}
				break;

				case REPEATE_BATTLE_TYPE.CustomCount :
					// The remaining count comes from the player's repeat info, not from the user
					// config count sent in NextBattle.
					if( repeat_info._remain_cnt <= 0 )
					{
						return false;
					}
				break;
			}

		}
		return true;
	}

	/// <summary>
	/// Stage types not listed leave _curResultType as it was from the previous open, so the panel
	/// cache in _OpenUI is kept in that case.
	/// </summary>
	private void SetCurResultType()
	{
		switch( fcSingleton<fcBattleManager>.Instance.currentStageType )
		{
			case StageType.Normal :
			case StageType.Adventure :
            case StageType.Tutorial:
            case StageType.Test:
				_curResultType	= BattleResultType.Mission;
			break;

			case StageType.HeroStory :
				_curResultType	= BattleResultType.HeroStory;
			break;

			case StageType.Arena :
			case StageType.Buddy :
				_curResultType	= BattleResultType.Arena;
			break;

			case StageType.GuildBattle :
				_curResultType	= BattleResultType.GuildBattle;
				break;

			case StageType.WorldBoss :
				_curResultType	= BattleResultType.WorldBoss;
			break;

			case StageType.Outpost :
				_curResultType	= BattleResultType.Outpost;
			break;

			case StageType.RegionBoss :
				_curResultType	= BattleResultType.RegionBoss;
			break;

			case StageType.NotoriousBoss :
				_curResultType	= BattleResultType.NotoriousBoss;
				break;
            case StageType.EventDungeon_Normal:
                _curResultType = BattleResultType.EventDungeon_Normal;
                break;

			case StageType.Training :
				_curResultType	= BattleResultType.Training;
				break;
		}
	}

	/// <summary>
	/// Acts only when an active panel has a hero story component. It sets the reward group key and
	/// then the icon for the given step.
	/// </summary>
	public void SetHeroStoryRewardIcon(int step)
	{
		if( _resultPanel)
		{
			if(_resultPanel.IsActiveSelf)
			{
				fcBattleUI_Result_HeroStory panel = _resultPanel.GetComponent<fcBattleUI_Result_HeroStory>();
				if( panel )
				{
					panel.SetRewardGroupKey();
					panel.SetRewardIcon(step);
				}
			}
		}
	}

	/// <summary>
	/// Forwards the point to the arena panel only when the current panel is active and carries an
	/// arena component. Buddy results use the arena panel too.
	/// </summary>
	public void UpdateArenaRewardPoint( float point )
	{
		if( _resultPanel )
		{
			if(_resultPanel.IsActiveSelf)
			{
				fcBattleUI_Result_Arena panel = _resultPanel.GetComponent<fcBattleUI_Result_Arena>();
				if( panel )
				{
					panel.UpdateCompleteRewardPoint(point);
				}
			}
		}
	}

}

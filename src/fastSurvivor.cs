/*
 * These Unity UI components cover five features: talent preset buttons, an adventure region reward
 * list, an auto-replay settings popup, a device status bar, and the lobby hero stage with its
 * speech bubbles. Popups receive their context as the `_OpenUI` parameter and react to later
 * commands in `_BindFunction`. They report back to other windows through
 * `fcUIManager.SendUIMessage` with a UI type and a numeric sub-type. The auto-replay popup reads
 * and writes per-stage-type settings in the `fcUserConfig` singleton. The lobby hero view is
 * driven by sync events bound in `Inner_Bind`, and it spawns hero models into slots whose
 * transforms come from a JSON settings asset loaded at awake.
 */
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A button entry in a talent preset list: it labels itself from the player's stored presets and,
/// when clicked, sends a UI message carrying its slot index to the window configured through
/// `SetData`.
/// </summary>
public class fcUI_TalentPointPresetItem : fcMono {
	[SerializeField]
	private Image					_imgBG				= null;

	[SerializeField]
	private fcUIButton				_btn				= null;

	[SerializeField]
	private Text					_txt				= null;

	[SerializeField]
	private GameObject				_goLock				= null;

	private int						_index				= 0;
	private bool					_isShortcutContents	= false;

	/// <summary>
	/// `Count` and `-1` mean "no target set". `_OnHandle_Click` checks for them, so a non-shortcut
	/// item filled only through `SetData(int)` sends nothing when clicked.
	/// </summary>
	private fcE_UI_Type				_ui_type			= fcE_UI_Type.Count;
	private int						_ui_subType_index	= -1;
	
	private void Awake () {
		if ( _btn ) {
			_btn.onClick.AddListener( _OnHandle_Click );
		}
	}

	/// <summary>
	/// The routing fields are stored before the one-argument overload runs, because that overload
	/// reads `_isShortcutContents` to choose the label and background.
	/// </summary>
	public void SetData ( fcE_UI_Type ui_type, int ui_sub_type, int index, bool isShortcutContents = false ) {
		_ui_type			= ui_type;
		_ui_subType_index	= ui_sub_type;
		_isShortcutContents	= isShortcutContents;
		SetData( index );
	}
	
	/// <summary>
	/// Label rules, in order: a shortcut item gets the shortcut text; slots 4 and 5 always get
	/// fixed titles, whatever their preset name; an empty or missing preset name gets the numbered
	/// default; any other slot shows its stored name.
	/// </summary>
	public void SetData ( int index ) {
		_index = index;
		if ( _txt ) {
			if ( _isShortcutContents ) {
				_txt.text = fcSingleton<fcGameText>.Instance.GetText("PlayerTalentPopuo_Talent_ShortContent");
			}
			else {
				string strPresetName = string.Empty;
				// Slots beyond the stored preset array keep an empty name and so fall through to
				// the numbered default.
				if ( fcSingleton<fcPlayerInfo>.Instance.playerTalentInfo._player_talent_info_preset.Length > _index ) {
					strPresetName = fcNetManager.ConvertString( fcSingleton<fcPlayerInfo>.Instance.playerTalentInfo._player_talent_info_preset[_index]._preset_name );
				}
				if ( _index == 4 ) {
					_txt.text = fcSingleton<fcGameText>.Instance.GetText("PlayerTalentPopup_Talent_PresetArena");
				}
				else if ( _index == 5 ) {
					_txt.text = fcSingleton<fcGameText>.Instance.GetText("UI_GuildBattle_Title");
				}
				else if ( strPresetName == string.Empty ) {
					_txt.text = fcSingleton<fcGameText>.Instance.GetText("PlayerTalentPopup_Talent_PresetIndex");
					// The displayed number is 1-based, so slot index 2 replaces `{Value}` with 3.
					_txt.text = _txt.text.Replace( "{Value}", (index+1).ToString() );
				}
				else {
					_txt.text = strPresetName;
				}
			}
		}

		// With `isLock` false, both conditionals give the same result whether or not the account
		// is premium: the lock object is hidden and the button is interactable.
		bool isLock = false;
		fcUIUtil.SetActive( _goLock, fcSingleton<fcPlayerInfo>.Instance.p_IsPremiumAccount == true ? false : isLock );
		if ( _btn ) {
			_btn.interactable = ( fcSingleton<fcPlayerInfo>.Instance.p_IsPremiumAccount == true ? true : !isLock );
		}

		if ( _imgBG ) {
			// Null 로 초기화 시키는건 필수 코드 - 프리팹 공유하고 있기 때문에
			_imgBG.overrideSprite = ( _isShortcutContents ? fcResourceManager.Load<Sprite>( "UI_RoundButton_green" ) : null );
		}
	}
	
	/// <summary>
	/// Shortcut items always send sub-type 4 with their index. Other items send the sub-type stored
	/// by `SetData` only when both the UI type and the sub-type were given.
	/// </summary>
	private void _OnHandle_Click () {
		if ( _isShortcutContents ) {
			fcUIManager.SendUIMessage( _ui_type, 4, _index );
		}
		else if ( _ui_type != fcE_UI_Type.Count && _ui_subType_index != -1 ) {
			fcUIManager.SendUIMessage( _ui_type, _ui_subType_index, _index );
		}
	}
}
/// <summary>
/// A scroll rect that closes the player tooltip after the base drag-end handling has run.
/// </summary>
public class fcUI_TalentPointScrollRect : fcUI_ScrollRect {
	public override void OnEndDrag ( PointerEventData eventData ) {
		base.OnEndDrag( eventData );
		fcUI_PlayerTooltip.p_instance.CloseTooltip();
	}
}
/// <summary>
/// A popup that lists the adventure stages of one region and can jump the scroll view to a given
/// step.
/// </summary>
public class fcUI_AdventureRewardInfoPopup : fcUI_PopupBase {
	public enum fcE_Sub_Type {
		SelectStep = 0
	}

	[SerializeField]
	private fcUIButton						_btnCover 		= null;

	[SerializeField]
	private fcUIButton						_btnClose 		= null;

	[SerializeField]
	private fcUI_ScrollRect					_scrollRect		= null;

	[SerializeField]
	private fcUI_AdventureRewardInfoGroupItem		_groupItem		= null;

	/// <summary>
	/// Compared against each stage's `_regionGroupKey`; it is replaced by the open parameter every
	/// time the popup opens.
	/// </summary>
	private int								_curRegion = 1;

	public override fcE_UI_Type p_ui_type {
		get { return fcE_UI_Type.Popup_Adventure_RegionRewardInfo ; }
	}

	protected override void OnAwake () {
		if ( _btnCover ) {
			_btnCover.onClick.AddListener( _CloseWindow );
		}

		if ( _btnClose ) {
			fcUIUtil.SetGameTextToChild( _btnClose.gameObject, "Text", "GT_OK" );
			_btnClose.onClick.AddListener( _CloseWindow );
		}

		if ( _scrollRect ) {
			_scrollRect.listenerBeginDrag.AddListener( _OnHandleBeginDrag );
		}
	}

	protected override void _OpenUI ( object param = null ) {
		base._OpenUI( param );

		// The parameter must be a boxed int; unboxing null or any other type throws.
		_curRegion = (int)param;

		RefreshList();
	}

	/// <summary>
	/// With `isUpdateScroll` true, both the scroll view and the group item go back to their start
	/// positions. With false, only the current scroll motion is stopped and the position is kept.
	/// The only call here uses the default value.
	/// </summary>
	private void RefreshList ( bool isUpdateScroll = true ) {
		if ( isUpdateScroll ) {
			if ( _scrollRect ) {
				_scrollRect.ResetMovePosition();
			}
			if( _groupItem ) {
				_groupItem.ResetPosition();
			}
		} else {
			if ( _scrollRect ) {
				_scrollRect.StopMovement();
			}
		}

		List<fcDataInfoStage>	lstData		= fcSingleton<fcDataManager>.Instance._dataAdventureStages;
		// `FindAll` builds a new list, so the data manager's stage list is left unchanged.
		lstData = lstData.FindAll( item => item._regionGroupKey == _curRegion );
		
		if ( _groupItem ) {
			_groupItem.RefreshList( lstData );

			_scrollRect.contentMarginHeight = 0;
			// The content size is recomputed from the group item's `maxCount` after refilling, so
			// the scrollable range matches the new row count.
			_scrollRect.UpdateContentObjectSize( _groupItem, _groupItem.maxCount, 1f, true );
		}
	}

	/// <summary>
	/// Besides closing, this stops any auto-scroll and force-closes the tooltip so neither outlives
	/// the popup.
	/// </summary>
	protected override void _CloseWindow () {
		base._CloseWindow();

		if ( _scrollRect ) {
			_scrollRect.SetAutoScrollRate( 0f );
		}
		fcUI_PlayerTooltip.p_instance.CloseTooltip( true );
	}

	private void _OnHandleBeginDrag ( fcUI_ScrollRect scrollRect ) {
		fcUI_PlayerTooltip.p_instance.CloseTooltip();
	}

	/// <summary>
	/// For `SelectStep`, `_data_int1` is a 1-based step that becomes a 0-based row index clamped at
	/// 0. Step 3 gives row 2, and step 0 or a negative value gives row 0.
	/// </summary>
	protected override void _BindFunction ( fcUIMessage_Basic ui_info ) {
		fcE_Sub_Type type = (fcE_Sub_Type)ui_info._sub_type;
		switch ( type ) {
			case fcE_Sub_Type.SelectStep : {
				int targetIndex		= Mathf.Max( 0, ui_info._data_int1 - 1 );
				float scrollY		= 0f;
				// An index past the stored positions leaves `scrollY` at 0, so the view scrolls to
				// the top.
				if ( _groupItem && _groupItem.lstItemPos.Count > targetIndex ) {
					scrollY	= Mathf.Abs( _groupItem.lstItemPos[targetIndex].y );
				}

				if ( _scrollRect && _scrollRect.content ) {
					float baseY		= 0f;
					// The largest scroll offset is content height minus viewport height, never
					// below 0. For content 1200, viewport 800 and a row at y -600: `scrollY` is
					// 600, `baseY` is 400, and the content is placed at 400.
					baseY			= Mathf.Max( 0f, _scrollRect.content.sizeDelta.y - _scrollRect.rectTransformBase.sizeDelta.y );
					_scrollRect.content.anchoredPosition = new Vector2( _scrollRect.content.anchoredPosition.x, Mathf.Min(scrollY,baseY) );
				}
			} break;
		}
	}
}
/// <summary>
/// A popup for choosing how battles repeat for one stage type, including an optional custom repeat
/// count and a stop-on-failure flag; the result is saved to `fcUserConfig`.
/// </summary>
public class fcUI_AutoReplaySettingPopup : fcUI_PopupBase
{
	[SerializeField]
	private Text _title;
	[SerializeField]
	private Text _label_custom;
	[SerializeField]
	private Text _label_custom_count;
	[SerializeField]
	private InputField _input;

	[SerializeField]
	private fcUIButton _btn_custom_plus;
	[SerializeField]
	private fcUIButton _btn_custom_minus;
	[SerializeField]
	private fcUIButton _btn_ok;
	[SerializeField]
	private fcUIButton _btn_cancel;
	[SerializeField]
	private fcUIButton _close_cover;

	[SerializeField]
	private Toggle _check_stop_fail;
	[SerializeField]
	private Text _label_stop_fail;
	[SerializeField]
	private Text _label_btn_ok;
	[SerializeField]
	private Text _label_btn_cancel;

	/// <summary>
	/// The toggle index is cast directly to `REPEATE_BATTLE_TYPE` in `OnAwake` and `_Apply`, so the
	/// order of the toggles and of `_label` must follow the enum order.
	/// </summary>
	[SerializeField]
	private Toggle[] _toggle = new Toggle[4];
	[SerializeField]
	private Text[] _label = new Text[4];

	/// <summary>
	/// These hold the inspector colors of the custom-count labels, captured in `OnAwake`, so
	/// `_Active` can restore them after graying.
	/// </summary>
	private Color _back_custom_label = Color.white;
	private Color _back_custom_count = Color.white;

	private StageType _stage_type;

	/// <summary>
	/// The bounds 2 to 100 are shared by the +/- buttons, the `_Apply` validation and the
	/// placeholders in both description texts.
	/// </summary>
	private const int _max_count = 100;
	private const int _min_count = 2;

	private bool _is_press_minus = false;
	private bool _is_press_plus = false;
	private float _press_time = 0f;

	/// <summary>
	/// Applied to the stop-on-fail label when that option is locked for event dungeon stages.
	/// </summary>
	private Color32 _disableColor = Color.grey;
	private Color32 _activeColor = new Color32(255, 238, 212, 255);

	public override fcE_UI_Type p_ui_type
	{
		get { return fcE_UI_Type.Popup_Common_AutoReplaySetting; }
	}

	protected override void OnAwake()
	{
		_title.text = fcSingleton<fcGameText>.Instance.GetText("UI_Battle_Repeat_Option_Title");
		_label[0].text = fcSingleton<fcGameText>.Instance.GetText("UI_Battle_Repeat_Option_None");
		_label[1].text = fcSingleton<fcGameText>.Instance.GetText("UI_Battle_Repeat_Option_Loop");
		_label[2].text = fcSingleton<fcGameText>.Instance.GetText("UI_Battle_Repeat_Option_RegionPoint");
		_label[3].text = fcSingleton<fcGameText>.Instance.GetText("UI_Battle_Repeat_Option_CustomCount");

		string desc = fcSingleton<fcGameText>.Instance.GetText("UI_Battle_Repeat_Option_CustomCount_Desc");
		desc = desc.Replace("{Min}", _min_count.ToString());
		desc = desc.Replace("{Max}", _max_count.ToString());
		_label_custom.text = desc;

		_label_stop_fail.text = fcSingleton<fcGameText>.Instance.GetText("UI_Battle_Repeat_Option_StopFail");
		_label_btn_ok.text = fcSingleton<fcGameText>.Instance.GetText("UI_SYSTEM_Confirm");
		_label_btn_cancel.text = fcSingleton<fcGameText>.Instance.GetText("UI_SYSTEM_Cancel");

		for (int i = 0; i < _toggle.Length; i++)
		{
			// A fresh local is declared in each iteration, so every listener captures its own
			// repeat type rather than the loop's final value.
			REPEATE_BATTLE_TYPE auto_replay_type = (REPEATE_BATTLE_TYPE)((byte)i);
			_toggle[i].onValueChanged.AddListener((bool is_on) =>
			{
				_Active(is_on, auto_replay_type);
			});
		}
		_back_custom_label = _label_custom.color;
		_back_custom_count = _label_custom_count.color;

		_close_cover.onClick.AddListener(() =>
		{
			_CloseWindow();
		});

		_btn_cancel.onClick.AddListener(() =>
		{
			_CloseWindow();
		});

		_btn_ok.onClick.AddListener(() =>
		{
			_Apply();
		});
		
		// While a +/- button is held, the count first repeats after 0.3 s and then every 0.1 s.
		// Releasing fires `onPressUp`, so a plain tap changes the count once.
		_btn_custom_plus.isEnableDownEventLoop = true;
		_btn_custom_plus.pressDownEventDelay = 0.3f;
		_btn_custom_plus.pressDownEventLoopDelay = 0.1f;
		_btn_custom_plus.onPressUp.AddListener( _PlusCount );
		_btn_custom_plus.onPressDownDelay.AddListener( _PlusCount );

		_btn_custom_minus.isEnableDownEventLoop = true;
		_btn_custom_minus.pressDownEventDelay = 0.3f;
		_btn_custom_minus.pressDownEventLoopDelay = 0.1f;
		_btn_custom_minus.onPressUp.AddListener( _MinusCount );
		_btn_custom_minus.onPressDownDelay.AddListener( _MinusCount );
	}

	protected override void _OpenUI(object param = null)
	{
		base._OpenUI(param);

		// The parameter must be a boxed `StageType`.
		_stage_type = (StageType)param;

		// The popup instance is reused, so the region-point toggle is shown again on every open
		// and hidden further down for stage types other than `Normal`.
		_toggle[2].gameObject.SetActive(true);

		fcUserConfig.AutoReplayInfo info = fcSingleton<fcUserConfig>.Instance.GetAutoReplayInfo(_stage_type);

		// `_Active` is called directly because a toggle that is already on raises no value-changed
		// event, and the input state would otherwise stay as it was.
		_toggle[(byte)info._auto_battle_type].isOn = true;
		_Active(true, info._auto_battle_type);

		_input.text = info._repeat_count.ToString();

		// `EventDungeon_Normal` forces stop-on-fail off, locks the checkbox and grays its label;
		// other stage types restore the saved value.
		_check_stop_fail.isOn = (_stage_type == StageType.EventDungeon_Normal) ? false : info._is_stop_fail;
		_check_stop_fail.interactable = (_stage_type == StageType.EventDungeon_Normal) ? false : true;
		_label_stop_fail.color = (_stage_type == StageType.EventDungeon_Normal) ? _disableColor : _activeColor;

		_is_press_minus = false;
		_is_press_plus = false;

		if (_stage_type != StageType.Normal)
		{
			_toggle[2].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Text that is not a valid int leaves the field unchanged. Only the upper bound is enforced
	/// here, so "100" stays 100 and "0" becomes 1.
	/// </summary>
	private void _PlusCount()
	{
		int count = 0;

		try
		{
			count = int.Parse(_input.text);
		}
		catch
		{
			return;
		}

		count++;

		if (count > _max_count)
		{
			count = _max_count;
		}

		_input.text = count.ToString();
	}

	/// <summary>
	/// Only the lower bound is enforced here, so "1" or "2" gives 2, while "150" becomes 149.
	/// </summary>
	private void _MinusCount()
	{
		int count = 0;

		try
		{
			count = int.Parse(_input.text);
		}
		catch
		{
			return;
		}

		count--;

		if (count < _min_count)
		{
			count = _min_count;
		}

		_input.text = count.ToString();
	}

	/// <summary>
	/// Calls with `is_on` false are ignored; the toggle that turns on makes its own call and sets
	/// the input state.
	/// </summary>
	private void _Active(bool is_on, REPEATE_BATTLE_TYPE auto_replay_type)
	{
		if (is_on)
		{
			if (auto_replay_type == REPEATE_BATTLE_TYPE.CustomCount)
			{
				_btn_custom_plus.interactable = true;
				_btn_custom_minus.interactable = true;
				_input.interactable = true;
				_label_custom.color = _back_custom_label;
				_label_custom_count.color = _back_custom_count;
			}
			else
			{
				_btn_custom_plus.interactable = false;
				_btn_custom_minus.interactable = false;
				_input.interactable = false;
				_label_custom.color = Color.gray;
				_label_custom_count.color = Color.gray;
			}
		}
	}

	/// <summary>
	/// The first toggle found on decides the mode. If none is on, the mode keeps the default it has
	/// in a new `AutoReplayInfo`.
	/// </summary>
	private void _Apply()
	{
		fcUserConfig.AutoReplayInfo new_info = new fcUserConfig.AutoReplayInfo();
		for (int i = 0; i < _toggle.Length; i++)
		{
			if (_toggle[i].isOn == true)
			{
				new_info._auto_battle_type = (REPEATE_BATTLE_TYPE)((byte)i);
				break;
			}
		}

		// Only custom-count mode validates and stores `_repeat_count`; other modes save the info
		// without assigning it here.
		if (new_info._auto_battle_type == REPEATE_BATTLE_TYPE.CustomCount)
		{
			bool is_wrong = false;
			int count = 0;

			try
			{
				count = int.Parse(_input.text);
			}
			catch
			{
				// A parse failure leaves `count` at 0, which would also fail the minimum check.
				is_wrong = true;
			}

			if (count > _max_count)
			{
				is_wrong = true;
			}
			if (count < _min_count)
			{
				is_wrong = true;
			}

			// Invalid input shows a message box and returns with the popup still open and nothing
			// saved.
			if (is_wrong)
			{
				string desc = fcSingleton<fcGameText>.Instance.GetText("UI_Battle_Repeat_Option_Error_NotNumber");
				desc = desc.Replace("{Min}", _min_count.ToString());
				desc = desc.Replace("{Max}", _max_count.ToString());

				fcSingleton<fcUIManager>.Instance.ShowMessageBox(desc, fcE_MESSAGEBOX_TYPE.OK, null, 0f);

				return;
			}
			new_info._repeat_count = count;
		}

		new_info._is_stop_fail = _check_stop_fail.isOn;

		fcSingleton<fcUserConfig>.Instance.SetAutoReplayInfo(new_info, _stage_type);

		_CloseWindow();
	}

	/// <summary>
	/// Both cancel and a successful apply pass through here, so the stage window the popup was
	/// opened for is messaged whichever way it closes.
	/// </summary>
	protected override void _CloseWindow ()
	{
		base._CloseWindow();

		if (_stage_type == StageType.Normal)
		{
			fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Common_StageInfo, 0);
		}
		else if (_stage_type == StageType.Adventure)
		{
			fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Common_AdventureStageInfo, 0);
		}
		else if ( _stage_type == StageType.EventDungeon_Normal )
		{
			fcUIManager.SendUIMessage( fcE_UI_Type.Popup_EventDungeonStagePopup, 2 );
		}
	}
}
/// <summary>
/// A status bar that shows the clock, battery level and network type, refreshed about once a
/// second.
/// </summary>
public class fcUI_BatteryInfo : fcMono
{
	[SerializeField]
	private Text _system_time;
	[SerializeField]
	private Image _wifi;
	[SerializeField]
	private Image _data;
	[SerializeField]
	private Image _battery;
	[SerializeField]
	private Text _battery_text;

	/// <summary>
	/// It starts at 0, so the first `Update` refreshes everything at once.
	/// </summary>
	private float _update_time;
	private int _hour;
	private int _minute;
	private NetworkReachability _network_state;

	void Update()
	{
		_update_time -= fcGlobalObject.p_GlobalObject.p_delta_time;
		if (_update_time <= 0f)
		{
			_update_time = 1f;

			_UpdateSystemTime();
			_UpdateBattery();
			_UpdateWifi();
		}
	}

	private void _UpdateBattery()
	{
		if ( _battery_text == null || _battery == null )
		{
			return;
		}

		// Unity reports -1 when the battery level is unavailable. A level of 0.734 shows "73%", a
		// fill of 0.734 and green; anything below 0.2 turns red.
		float persent = SystemInfo.batteryLevel;
		if (persent == -1f)
		{
			_battery_text.text = "Unknown";
			_battery.fillAmount = 0f;
		}
		else
		{
			_battery_text.text = ((int)(persent * 100f)).ToString() + "%";
			_battery.fillAmount = persent;

			if (persent < 0.2f)
			{
				_battery.color = Color.red;
			}
			else
			{
				_battery.color = Color.green;
			}
		}
	}

	private void _UpdateWifi()
	{
		// The icons change only when reachability differs from the last value seen. `NotReachable`
		// and Wi-Fi both show the Wi-Fi icon; only carrier data shows the data icon.
		if (_network_state == Application.internetReachability || _wifi == null || _data == null)
		{
			return;
		}

		_network_state = Application.internetReachability;
		if (_network_state == NetworkReachability.ReachableViaCarrierDataNetwork)
		{
			_wifi.gameObject.SetActive(false);
			_data.gameObject.SetActive(true);
		}
		else
		{
			_wifi.gameObject.SetActive(true);
			_data.gameObject.SetActive(false);
		}
	}

	private void _UpdateSystemTime()
	{
		if( _system_time == null )
		{
			return;
		}

		DateTime date_time = DateTime.Now;
		if (_hour != date_time.Hour || _minute != date_time.Minute)
		{
			_hour = date_time.Hour;
			_minute = date_time.Minute;
			// `D2` zero-pads both parts, so 9:05 shows as "09:05".
			_system_time.text = string.Format("{0:D2}:{1:D2}", _hour, _minute);
		}
		
	}
}
/// <summary>
/// The lobby hero stage: it sets its camera and slot transforms from JSON, picks a background from
/// the last played region, and rebuilds or picks hero models when sync events arrive.
/// </summary>
public class fcUI_LobbyHeroPosition : fcMonoSync {
	[SerializeField]
	private Camera							_camera = null;

	[SerializeField]
	private MeshRenderer					_mesh_renderer;

	[SerializeField]
	private List<GameObject>				_position_list = new List<GameObject>();
	/// <summary>
	/// Holds every hero instance created by `_RefreshHeroRenderObject`; the next refresh destroys
	/// them all.
	/// </summary>
	private List<GameObject>				_hero_list = new List<GameObject>();

	protected override void _OnAwake () {
		_LoadLobbySettingValues();
	}
	
	private void Start() {
		if (_mesh_renderer != null)
		{
			// The background comes from the region of the last played mission stage. If no texture
			// results, including when no stage was played, a default lobby texture is loaded.
			if( fcSingleton<fcBattleManager>.Instance.lastPlayedMissionStage != 0 )
			{
				fcDataInfoStage dataStage	= fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoStage>( fcSingleton<fcBattleManager>.Instance.lastPlayedMissionStage, fcE_DATAINFO_TYPE.Stage );
				if( dataStage != null ) {
					fcDataInfoStageRegion dataStageRegion	= fcSingleton<fcDataManager>.Instance.GetStageRegionData( dataStage._continentGroupKey, dataStage._regionGroupKey );
					if( dataStageRegion != null ) {
						_mesh_renderer.material.mainTexture = fcResourceManager.Load<Texture>( dataStageRegion._hero_lobby );
					}
				}
			}
			
			if( _mesh_renderer.material.mainTexture == null )
			{
				_mesh_renderer.material.mainTexture = fcResourceManager.Load<Texture>("Lobby_Stage01.psd");
			}
		}
	}

	protected override void Inner_Bind () {
		Bind<fcSyncSendInfo_ChangeLobbyHero>( fcE_SyncSpecific.Hero_Lobby_ChangeHero, _RefreshHeroRenderObject );
		Bind<fcSyncSendInfo_Basic>( fcE_SyncSpecific.Hero_Lobby_PickingHero, _PickingHero );
		Bind<fcSyncSendInfo_Basic>( fcE_SyncSpecific.Hero_Lobby_HeroObjectOnOff, _HeroObjectOnOff );
	}
	
	protected override void Inner_UnBind () {
		UnBind<fcSyncSendInfo_ChangeLobbyHero>( fcE_SyncSpecific.Hero_Lobby_ChangeHero, _RefreshHeroRenderObject );
		UnBind<fcSyncSendInfo_Basic>( fcE_SyncSpecific.Hero_Lobby_PickingHero, _PickingHero );
		UnBind<fcSyncSendInfo_Basic>( fcE_SyncSpecific.Hero_Lobby_HeroObjectOnOff, _HeroObjectOnOff );
	}

	private void OnEnable() {
		fcSingleton<fcUIManager>.Instance.EnableLobbyIBL();

		if( _camera ) {
			gameObject.SetActive( true );
			fcIBL.SetPostImageProcess( _camera.gameObject, CameraClearFlags.SolidColor, true );
		}
	}

	private void OnDisable() {
		if( gameObject ) {
			gameObject.SetActive( false );
		}
	}

	private void _LoadLobbySettingValues() {
		// Keys read: `CameraValue` with `Fov`, `Near` and `Far`, plus one `HeroPosition` entry per
		// slot numbered from 1, so the second slot reads `HeroPosition2`. Slots without an entry
		// keep their scene transform.
		TextAsset textAsset = fcResourceManager.Load<TextAsset>(AssetName.GameData.LOBBY_SETTING_VALUES);
		SimpleJSON.JSONNode jsLobby = SimpleJSON.JSON.Parse( textAsset.text );

		if (jsLobby.Count <= 0)
		{
			return;
		}

		SimpleJSON.JSONNode jsCamera = jsLobby["CameraValue"];
		if (jsCamera != null && _camera)
		{
			float fov = 0;
			float near = 0;
			float far = 0;

			fov = jsCamera["Fov"].AsFloat;
			near = jsCamera["Near"].AsFloat;
			far = jsCamera["Far"].AsFloat;

			_camera.fieldOfView = fov;
			_camera.nearClipPlane = near;
			_camera.farClipPlane = far;
			_camera.cullingMask = fcLayer.p_cullmask_character_preview;
		}

		int positionIndex = 0;
		foreach ( GameObject pos in _position_list ) {
			SimpleJSON.JSONNode jsHero = jsLobby["HeroPosition" + (positionIndex + 1).ToString()];
			positionIndex++;
			if (jsHero == null)
			{
				continue;
			}

			Vector3 localPosition = Vector3.zero;
			Vector3 localRotation = Vector3.zero;

			localRotation.x = jsHero["RotationX"].AsFloat;
			localRotation.y = jsHero["RotationY"].AsFloat;
			localRotation.z = jsHero["RotationZ"].AsFloat;

			localPosition.x = jsHero["PositionX"].AsFloat;
			localPosition.y = jsHero["PositionY"].AsFloat;
			localPosition.z = jsHero["PositionZ"].AsFloat;

			pos.transform.localRotation = Quaternion.Euler(localRotation);
			pos.transform.localPosition = localPosition;
		}
	}

	/// <summary>
	/// Old heroes are detached before `Destroy`, which only takes effect at the end of the frame,
	/// so they leave their slots right away.
	/// </summary>
	private void _RefreshHeroRenderObject ( fcSyncSendInfo_ChangeLobbyHero send_info ) {
		for( int i = 0; i < _hero_list.Count; i++ ) {
			_hero_list[i].transform.SetParent( null );
			GameObject.Destroy( _hero_list[i] );
		}
		_hero_list.Clear();

		// Heroes pair with slots by index, up to the shorter of the two lists. A hero key of 0, or
		// missing data or prefab, leaves the slot empty, so `_hero_list` positions need not match
		// slot indices.
		for( int i = 0; i < _position_list.Count && i < send_info._lobby_hero_list.Count; i++ ) {
			fcSyncSendInfo_ChangeLobbyHero.LobbyHeroInfo data = send_info._lobby_hero_list[i];
			if (data._hero_key == 0) {
				continue;
			}
				
			fcDataInfoHero dataHero		= fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>( data._hero_key, fcE_DATAINFO_TYPE.Hero );
			if( dataHero == null ) {
				continue;
			}

			GameObject heroObject		= fcCombineCharacter.LoadCharacterPrefabAndInstantiate( dataHero._hero_prefab, fcE_Preload_Type.None );
			if( heroObject == null ) {
				continue;
			}

			fcAnimationController com = heroObject.AddComponent<fcAnimationController>();
			if (com != null)
			{
				com.PlayPose("Idle", true);
			}

			fcUIUtil.ChangeParent( heroObject, _position_list[i] );
			heroObject.transform.localPosition		= Vector3.zero;
			heroObject.transform.localScale			= new Vector3( dataHero._scale, dataHero._scale, dataHero._scale );
			heroObject.transform.localRotation		= Quaternion.identity;

			// A costume key of 0 means no costume in that entry and is skipped.
			for( int ii = 0; ii < data._costume_key_list.Count; ii++ ) {
				if (data._costume_key_list[ii] == 0) {
					continue;
				}
				
				fcDataInfoCostume dataCostume		= fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCostume>( data._costume_key_list[ii], fcE_DATAINFO_TYPE.Costume );
				if( dataCostume == null ) {
					continue;
				}

				fcCombineCharacter.EquipCharacterParts( heroObject, dataCostume._model, data._costumeCheckView, dataCostume._costume_type );
			}

			// shadow object add
			fcCharacter.CreateCharacterShadow( heroObject, true );
			_hero_list.Add( heroObject );
		}

		// The rebuilt hero list and the camera are announced through a visit-info sync
		// notification.
		fcSyncSendInfo_VisitInfo info = new fcSyncSendInfo_VisitInfo();
		info.SetInfo( _hero_list, _camera );
		info.Notify();
	}

	/// <summary>
	/// The tap position comes in as screen coordinates in `_data_float1`/`_data_float2`. A
	/// 0.2-radius sphere cast of unlimited length hits every character collider on that ray. Each
	/// hit hero not already in `Win` plays its lobby line, if one exists, and the `Win` pose, then
	/// returns to `Idle`.
	/// </summary>
	private void _PickingHero( fcSyncSendInfo_Basic send_info ) {
		Vector2 pos				= new Vector2( send_info._data_float1, send_info._data_float2 );
		Ray rayMouse			= _camera.ScreenPointToRay( pos );
		RaycastHit[] hitInfo	= Physics.SphereCastAll( rayMouse, 0.2f, float.PositiveInfinity, fcLayer.p_mask_character_all );
		
		for( int i = 0; i < hitInfo.Length; i++) {
			fcAnimationController animControl	= hitInfo[i].transform.gameObject.GetComponent<fcAnimationController>();
			if( animControl != null && animControl.p_CurrentAnimName != "Win" ) {
				// The voice line is looked up by the hero object's name.
				string heroment = fcSingleton<fcDataManager>.Instance.GetHeroMentSound( fcE_HeroMentSoundType.LobbyMent, animControl.gameObject.name, HERO_RARITY_TYPE.Common );
				if( heroment.Length > 0 ) {
					fcSingleton<fcSoundManager>.Instance.PlaySound( heroment, true, fcE_SOUND_MIXER_GROUP.NPC_Voice, 1f, false );
					fcEffectMarker effectMarker = fcEffectMarker.GetEffectMarker( animControl.gameObject, fcEffectMarker.eMarkingPosition.Top );
					if( effectMarker != null ) {
						// The top marker's screen position tells the hero lobby slide UI (sub-type
						// 3) where to place the speech bubble for this line.
						Vector3 mouseScreenPos = _camera.WorldToScreenPoint( effectMarker.transform.position );
						fcUIManager.SendUIMessage( fcE_UI_Type.Slide_Hero_Lobby, 3, mouseScreenPos.x, mouseScreenPos.y, heroment );	
					}
				}

				animControl.PlayPose( "Win", true, "Idle", 0 );
			}
		}
	}

	/// <summary>
	/// Shows or hides the whole hero stage from the event's bool flag.
	/// </summary>
	private void _HeroObjectOnOff( fcSyncSendInfo_Basic send_info ) {
		gameObject.SetActive( send_info._data_bool1 );
	}
}

/// <summary>
/// A speech bubble that shows text for a given time, fades during its last second and then destroys
/// itself.
/// </summary>
public class fcUI_LobbySpeechBox : MonoBehaviour {
	[SerializeField]
	private Text _text;

	private CanvasGroup _canvas_group;
	private float _update_time;

	void Awake()
	{
		// The `CanvasGroup` is added here so `Update` can fade every child through a single alpha
		// value.
		_canvas_group = gameObject.AddComponent<CanvasGroup>();
	}

	/// <summary>
	/// `update_time` is the bubble's lifetime in seconds.
	/// </summary>
	public void ShowSpeech( string text, float update_time )
	{
		_text.text = text;
		_update_time = update_time;
		gameObject.SetActive(true);
	}

	void Update()
	{
		_update_time -= Time.deltaTime;

		// During the final second, alpha equals the remaining time, so 0.5 s left gives alpha 0.5.
		// A lifetime under 1 second makes the bubble start partly transparent.
		if (_update_time <= 1f)
		{
			_canvas_group.alpha = _update_time;
		}

		if(_update_time <= 0f)
		{
			gameObject.SetActive(false);
			// The bubble destroys its own object, so each instance is shown only once.
			Destroy(gameObject);
			return;
		}
	}
}

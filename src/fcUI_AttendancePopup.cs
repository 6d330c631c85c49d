/*
 * Runs a lobby popup with two panels: a daily attendance calendar and a row of rewards unlocked by
 * accumulated in-game time. Opening the popup fills both panels from data tables and player state.
 * Each frame, Update measures how much in-game time has built up, moves the gauge and enables
 * reward buttons whose unlock time has passed. A reward click records the slot in
 * _receiveRewardIndex and sends a network request. A later refresh message through _BindFunction
 * rebuilds the panel, uses that index to choose the floating text, then resets it to -1.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

[Serializable]
public class fcUI_AttendancePopup : fcUI_Lobby_PopupBase
{
	[Serializable]
	public class AttendanceData
	{
		public GameObject _go;
		public Image _imgIcon;
		public Text _txt;
		public Text _txtRewardValue;
		public Animator _aniComplete;

		public GameObject _goComplete;
		[NonSerialized]
		public RectTransform _rtCompleteChild;

		[NonSerialized]
		public bool _isAnimComplete;

		/// <summary>
		/// Days before today are marked complete. Today is marked complete at once only when no
		/// receive prompt is pending; otherwise it is left for ShowCompleteAnimation and flagged in
		/// _isAnimComplete. Example: today 3, row day 3, showmsg true gives complete false,
		/// _isAnimComplete true and the mark at scale 0.5. If the reward group lookup fails or is
		/// empty, nothing in the slot changes.
		/// </summary>
		public void SetData( fcDataInfoAttendance data, int today, bool showmsg )
		{
			bool loop = true;

			List<fcDataInfoReward> reward_list = null;
			if(fcSingleton<fcDataManager>.Instance.GetRewardGroupData( data._rewardGroupKey, out reward_list ) &&
			   reward_list.Count > 0)
			{
				if(_imgIcon)
				{
					_imgIcon.sprite = fcResourceManager.Load<Sprite>( fcUIUtil.GetRewardTypeSpriteName(reward_list[0]), fcE_Preload_Type.None );
				}

				if(_txt)
				{
					_txt.text = fcSingleton<fcGameText>.Instance.GetText("Day2");
					_txt.text = _txt.text.Replace( "{Value}", data._day.ToString() );
				}

				if(_txtRewardValue)
				{
					_txtRewardValue.text = fcUIUtil.ConvertNumberAsciiType( NumberConvertType.Big, reward_list[0]._rewardValue );
				}

				bool complete = today > data._day;
				if(today == data._day && !showmsg)
					complete = true;

				fcUIUtil.SetActive( _goComplete, complete );
				// The animator stays off until ShowCompleteAnimation switches on the flagged
				// slots.
				_aniComplete.enabled = false;

				// loop is always true, so this is true only when the row is today and showmsg is
				// set.
				_isAnimComplete = (today == data._day && showmsg == loop);

				// Found once by child name and cached; the field is not serialized, so each new
				// instance looks it up again.
				if(_rtCompleteChild == null)
				{
					_rtCompleteChild = _goComplete.transform.Find("CompleteMark1").GetComponent<RectTransform>();
				}

				if(!_isAnimComplete)
				{
					// Marks that don't animate sit at their final 1.3 scale; animated ones start
					// at 0.5.
					_rtCompleteChild.localScale = Vector3.one * 1.3f;
				}
				else
				{
					_rtCompleteChild.localScale = Vector3.one * 0.5f;
				}
			}
		}
	}

	[Serializable]
	public class MaintainConeectRewardData
	{
		public fcUIButton _btnReward;
		public Image _imgIcon;
		public Text _txtName;
		public GameObject _goComplete;

		[NonSerialized]
		public fcEffectObject _effect;

		[NonSerialized]
		public DateTime _receiveRewardTime;
		[NonSerialized]
		public bool _isCompleteReceiveReward;
		[NonSerialized]
		public int _time;
		[NonSerialized]
		public int _index;

		[NonSerialized]
		public string _itemName = string.Empty;

		public void SetData( fcDataInfoInGameTimeReward data )
		{
			// Cleared first so a failed lookup leaves no stale name for the floating text.
			_itemName = string.Empty;
			List<fcDataInfoReward> reward_list = null;
			if(fcSingleton<fcDataManager>.Instance.GetRewardGroupData( data._rewardGroupKey, out reward_list ) &&
			   reward_list.Count > 0)
			{
				if(_imgIcon)
				{
					_imgIcon.sprite = fcResourceManager.Load<Sprite>( fcUIUtil.GetRewardTypeSpriteName(reward_list[0]), fcE_Preload_Type.None );
				}

				if(_txtName)
				{
					_txtName.text = fcUIUtil.GetTimeSpanText( TimeSpan.FromSeconds(data._time) );
				}
				string tooltip_text = string.Empty;
				// Only the item name is kept; SetConnectRewardData puts it into the "received"
				// text.
				fcUIUtil.GetRewardTypeToolTipText(reward_list[0], out _itemName, out tooltip_text);
			}

			// Unlock time is the player's tracked start time plus the row's seconds; the per-frame
			// check compares it with DateTime.Now.
			_receiveRewardTime = fcSingleton<fcPlayerInfo>.Instance.p_ingameTimeRewardInfo.p_dtStartTimeWithGameTime.AddSeconds( data._time );
			_isCompleteReceiveReward = fcSingleton<fcPlayerInfo>.Instance.p_ingameTimeRewardInfo.IsCompleteReceiveReward( data._index );

			_time = data._time;
			_index = data._index;

			// Every rebuild starts the slot as not claimable; the per-frame check enables it again
			// once its time has passed.
			SetReceiveRewardState( false );

			_goComplete.SetActive(_isCompleteReceiveReward);
		}

		/// <summary>
		/// The effect is created the first time the slot becomes claimable and then only toggled.
		/// The button's enabled state also serves as the claimable flag that the popup reads.
		/// </summary>
		public void SetReceiveRewardState( bool enable )
		{
			if(_effect == null && enable)
			{
				_effect = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.AttendanceTimeReward, _imgIcon.gameObject, 1);
				_effect.isNonLifeCycleEffect = true;
				_effect.transform.localScale = Vector3.one;
			}
			fcUIUtil.SetActive( _effect, enable );
			_btnReward.enabled = enable;
		}
	}

	[SerializeField]
	fcUIButton _btnCover;
	[SerializeField]
	fcUIButton _btnClose;
	[SerializeField]
	RectTransform _rtMain;
	[SerializeField]
	Text _txtTitle;
	[SerializeField]
	Text _txtDesc;
	[SerializeField]
	RectTransform _rtBG;
	[SerializeField]
	GameObject _goExtendDay;
	[SerializeField]
	fcUIButton _btnReceiveTodayCover;


	ATTEND_TYPE _attandanceType;
	bool _isCheckStageRewardNotice;


	[SerializeField]
	private Text _txtMaintainConnectTitle;
	[SerializeField]
	private Slider _sldRewardGauge;
	[SerializeField]
	private GameObject _goReceiveTextAnchor;
	[SerializeField]
	private fcUIButton _btnReceiveAllConnectReward;
	private fcUI_ClickAction_Wave _waveReceiveAllConnectreward;

	[SerializeField]
	private List<AttendanceData> _lstAttendance = new List<AttendanceData>();
	[SerializeField]
	private List<MaintainConeectRewardData> _lstMaintainConnectReward = new List<MaintainConeectRewardData>();
	/// <summary>
	/// -1 means the last request was claim-all or nothing is pending; otherwise it holds the
	/// clicked slot. It is reset after every refresh.
	/// </summary>
	private int _receiveRewardIndex = -1;

    /// <summary>
    /// Sub types carried by refresh messages and dispatched in _BindFunction.
    /// </summary>
    public enum fcE_Sub_Type
    {
		AttendanceRefresh,

		IngameTimeRewardRefresh,
	}

	public override fcE_UI_Type p_ui_type
	{
		get { return fcE_UI_Type.Popup_Lobby_Attendance; }
	}

	protected override void OnAwake()
	{
		base.OnAwake();

		if (_btnCover)
		{
			_btnCover.onClick.AddListener( _CloseWindow );
		}
		if (_btnClose)
		{
			_btnClose.onClick.AddListener( _CloseWindow );
		}

		if (_txtTitle)
		{
			_txtDesc.text = fcSingleton<fcGameText>.Instance.GetText("UI_AttendanceReward_Desc");
		}

		if(_txtMaintainConnectTitle)
		{
			_txtMaintainConnectTitle.text = fcSingleton<fcGameText>.Instance.GetText("UI_IngameTimeReward_Title");
		}

		for(int i = 0; i < _lstMaintainConnectReward.Count; ++i)
		{
			if(_lstMaintainConnectReward[i]._btnReward)
			{
				// The loop index is copied so each listener captures its own slot number instead
				// of the final value of i.
				int index = i;
				_lstMaintainConnectReward[i]._btnReward.soundNamePressRelease = fcSingleton<fcSoundManager>.Instance.GetFileName(fcE_SOUND_TYPE.ATTENDANCE_CONNECT_REWARD);
				_lstMaintainConnectReward[i]._btnReward.onClick.AddListener( ()=>{OnHandle_Reward(index);} );
			}
		}

		if(_btnReceiveTodayCover)
		{
			_btnReceiveTodayCover.onClick.AddListener( OnHandle_ShowReceiveAnimation );
		}

		if(_btnReceiveAllConnectReward)
		{
			_btnReceiveAllConnectReward.soundNamePressRelease = fcSingleton<fcSoundManager>.Instance.GetFileName(fcE_SOUND_TYPE.ATTENDANCE_CONNECT_REWARD);
			_waveReceiveAllConnectreward = _btnReceiveAllConnectReward.GetComponent<fcUI_ClickAction_Wave>();
			_btnReceiveAllConnectReward.onClick.AddListener( OnHandle_AllReward );
			fcUIUtil.SetGameTextToChild(_btnReceiveAllConnectReward.gameObject, "Text", "UI_PresentPopup_ReceiveAll");
		}
	}

	protected override void _OpenUI( object param )
	{
		base._OpenUI(param);

		// A given param must be a bool; true makes closing show the stage clear reward notice.
		_isCheckStageRewardNotice = (param == null) ? false : (bool)param;

		SetConnectRewardData();
		SetAttendanceData();
	}

	void Update()
	{
		UpdateIngameTimeRewardTime();
	}

	/// <summary>
	/// SHOW_ATTENDANCE works as a one-shot flag: it is read and then cleared, so the receive prompt
	/// appears once. A true argument from a refresh forces the prompt whatever the config says.
	/// </summary>
	void SetAttendanceData( bool showmsg=false )
	{
		bool showAttendance = false;
		fcSingleton<fcUserConfig>.Instance.GetUserConfig( "SHOW_ATTENDANCE", ref showAttendance );

		if(showAttendance)
		{
			fcSingleton<fcUserConfig>.Instance.SetUserConfig( "SHOW_ATTENDANCE", false );
		}

		if(!showmsg)
			showmsg = showAttendance;

		_attandanceType = (ATTEND_TYPE)fcSingleton<fcPlayerInfo>.Instance.p_attendanceInfo._type;

		List<fcDataInfoAttendance> data_list = fcSingleton<fcDataManager>.Instance.GetAttendance( _attandanceType );

		fcUIUtil.SetActive(_goExtendDay, _attandanceType.Equals(ATTEND_TYPE.Normal) );

		if(data_list != null)
		{
			// Only slots present in both the table and the prefab list are filled; extra prefab
			// slots keep their old contents.
			for(int i=0;i<data_list.Count;i++)
			{
				if(_lstAttendance.Count > i)
				{
					_lstAttendance[i].SetData( data_list[i], fcSingleton<fcPlayerInfo>.Instance.p_attendanceInfo._day, showmsg );
				}
			}
		}

		if(_rtMain)
		{
			// Normal type keeps the main panel at y 0 and stretches the background down to -346.5.
			// Other types shift the panel by -100 and use -73.5.
			_rtMain.anchoredPosition = Vector2.up * (_attandanceType == ATTEND_TYPE.Normal ? 0 : -100);
		}

		if(_rtBG)
		{
			_rtBG.offsetMax = Vector2.up * 178.5f;
			_rtBG.offsetMin = Vector2.up * (_attandanceType == ATTEND_TYPE.Normal ? -346.5f : -73.5f);
		}

		if(_txtTitle)
		{
			// The key is built from the enum name, for example UI_AttendanceReward_Title_Normal.
			_txtTitle.text = fcSingleton<fcGameText>.Instance.GetText(string.Format("UI_AttendanceReward_Title_{0}", _attandanceType) );
		}

		fcSingleton<fcPlayerInfo>.Instance.p_attendanceInfo._flag = 0;

		if(_btnReceiveTodayCover)
		{
			// The cover shows only while the prompt is pending; tapping it plays the animation and
			// hides it.
			_btnReceiveTodayCover.gameObject.SetActive( showmsg );
		}
	
		fcSingleton<fcPlayerInfo>.Instance.p_attendanceInfo._flag = 0;
	}

	void ShowCompleteAnimation()
	{
		// Each slot's animator is set from the flag computed in SetData. Flagged slots also get
		// the complete object that SetData left hidden.
		for(int i=0;i<_lstAttendance.Count;i++)
		{
			_lstAttendance[i]._aniComplete.enabled = _lstAttendance[i]._isAnimComplete;
			if(_lstAttendance[i]._isAnimComplete)
				fcUIUtil.SetActive(_lstAttendance[i]._goComplete, true);
		}
	}


	void ShowReceiveMsgBox()
	{
		string msg = fcSingleton<fcGameText>.Instance.GetText("UI_AttendanceReceiveRewardText");
		msg = msg.Replace( "{Value}", fcSingleton<fcPlayerInfo>.Instance.p_attendanceInfo._day.ToString() );
		fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox( msg, fcE_MESSAGEBOX_TYPE.OK );

		if(_btnReceiveTodayCover)
		{
			_btnReceiveTodayCover.gameObject.SetActive( false );
		}
	}

	void OnHandle_ShowReceiveAnimation()
	{
		ShowCompleteAnimation();
		// Invoke looks the method up by name, so renaming ShowReceiveMsgBox breaks this call
		// without a compile error. The 0.7 second delay lets the animation play first.
		Invoke("ShowReceiveMsgBox", 0.7f);

		fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.COMMON_CHECK_COMPLETE_1, true);
	}


	protected override void _CloseWindow()
	{
		if(_isCheckStageRewardNotice)
		{
			fcSingleton<fcUIManager>.Instance.ShowStageClearRewardNotice();
		}

		base._CloseWindow();
	}

	protected override void _BindFunction( fcUIMessage_Basic ui_info )
	{
		switch( (fcE_Sub_Type)ui_info._sub_type )
		{
		case fcE_Sub_Type.AttendanceRefresh :
			SetAttendanceData(true);
			break;

		case fcE_Sub_Type.IngameTimeRewardRefresh:
			SetConnectRewardData(true);
			break;
		}
	}

	/// <summary>
	/// Rebuilds every slot from the table and resets the gauge, which the next Update sets again.
	/// With showmsg, floating text appears over the claimed button, or over the claim-all button
	/// when the index is -1. The claim-all wave effect is on when any slot button is enabled.
	/// </summary>
	public void SetConnectRewardData( bool showmsg=false )
	{
		for(int i = 0; i < fcSingleton<fcDataManager>.Instance._dataIngameTimeReward.Count; ++i)
		{
			if(_lstMaintainConnectReward.Count > i)
			{
				_lstMaintainConnectReward[i].SetData( fcSingleton<fcDataManager>.Instance._dataIngameTimeReward[i] );
			}
		}

		_sldRewardGauge.value = 0f;

		if(showmsg)
		{
			Vector3 pos = Vector3.up * 60;
			if(_receiveRewardIndex == -1)
			{
				string msg = fcSingleton<fcGameText>.Instance.GetText("UI_IngameTimeAllReceiveRewardText");
				fcUI_PlayerStatus.instance.ShowSimpleTextAnimation( msg, 25, _btnReceiveAllConnectReward.gameObject, pos, TextAnchor.MiddleCenter );
			}
			else
			{
				string msg = fcSingleton<fcGameText>.Instance.GetText("UI_IngameTimeReceiveRewardText");
				msg = msg.Replace( "{Value}", _lstMaintainConnectReward[_receiveRewardIndex]._itemName );
				fcUI_PlayerStatus.instance.ShowSimpleTextAnimation( msg, 25, _lstMaintainConnectReward[_receiveRewardIndex]._btnReward.gameObject, pos, TextAnchor.MiddleCenter );
			}

		}

		bool can_receive_reward = false;
		for(int i = 0; i < _lstMaintainConnectReward.Count; ++i)
		{
			if(!can_receive_reward)
			{
				can_receive_reward = _lstMaintainConnectReward[i]._btnReward.enabled;
			}
		}

		if(_waveReceiveAllConnectreward)
		{
			if(_waveReceiveAllConnectreward.enabled != can_receive_reward)
				_waveReceiveAllConnectreward.enabled = can_receive_reward;
		}

		_receiveRewardIndex = -1;
	}

	void UpdateIngameTimeRewardTime()
	{
		// The start time is now minus the accumulated in-game seconds. The remaining span computed
		// below is therefore just the table's total time, since both ends share this start.
		DateTime dt_start_time = DateTime.Now.AddSeconds(-fcSingleton<fcPlayerInfo>.Instance.p_ingameTimeRewardInfo.in_game_time);
		DateTime dt_end_time = dt_start_time.AddSeconds(fcSingleton<fcDataManager>.Instance._other_data._ingameTimeRewardTotalTime);

		TimeSpan ts_remain_time = dt_end_time - dt_start_time;

		CheckReceiveRewardState(dt_start_time, ts_remain_time);
	}

	/// <summary>
	/// Each slot owns 1/Count of the gauge. Example: 4 slots, curIndex 1 with _index 2 gives a base
	/// of 0.5; next slot time 600 and 300 seconds elapsed add 300/600*0.25 = 0.125, for a value of
	/// 0.625. At the last slot the next node is that slot itself. Unclaimed slots past their unlock
	/// time are enabled here; only SetData disables them. Returns true when every slot is claimed.
	/// </summary>
	bool CheckReceiveRewardState( DateTime dt_start, TimeSpan ts )
	{
		DateTime curTime = DateTime.Now;
		TimeSpan ts_remain = curTime - dt_start;

		int complete_count = 0;

		// Before the first threshold this is -1, so the base is 0 and the next node is slot 0.
		int curIndex = GetCurTimeIndex( (float)ts_remain.TotalSeconds );
		float showGaugeValue = (curIndex < 0) ? 0 : (float)_lstMaintainConnectReward[curIndex]._index / (float)_lstMaintainConnectReward.Count;

		MaintainConeectRewardData nextNode = ((curIndex + 1) == _lstMaintainConnectReward.Count) ?
											   _lstMaintainConnectReward[curIndex] :
											   _lstMaintainConnectReward[curIndex + 1];

		float anotherGaugeValue = ((float)ts_remain.TotalSeconds / (float)nextNode._time) * (1.0f / (float)_lstMaintainConnectReward.Count);

		_sldRewardGauge.value = showGaugeValue + anotherGaugeValue;

		bool can_receive_reward = false;
		for(int i = 0; i < _lstMaintainConnectReward.Count; ++i)
		{
			if(_lstMaintainConnectReward[i]._isCompleteReceiveReward)
			{
				++complete_count;
			}
			else if(!_lstMaintainConnectReward[i]._isCompleteReceiveReward &&
					_lstMaintainConnectReward[i]._receiveRewardTime < curTime)
			{
				_lstMaintainConnectReward[i].SetReceiveRewardState(true);
			}

			if(!can_receive_reward && _lstMaintainConnectReward[i]._btnReward != null)
			{
				can_receive_reward = _lstMaintainConnectReward[i]._btnReward.enabled;
			}
		}

		if(_btnReceiveAllConnectReward && _btnReceiveAllConnectReward.interactable != can_receive_reward)
			_btnReceiveAllConnectReward.interactable = can_receive_reward;

		return complete_count == _lstMaintainConnectReward.Count;
	}

	/// <summary>
	/// Scans from the last slot down and returns the highest slot whose required seconds are at or
	/// below the elapsed time, or -1. Thresholds 60, 300, 900 with 400 elapsed return 1.
	/// </summary>
	int GetCurTimeIndex( float remainTimeSeconds )
	{
		for(int i = _lstMaintainConnectReward.Count-1; i >= 0; --i)
		{
			if(_lstMaintainConnectReward[i]._time <= remainTimeSeconds)
				return i;
		}

		return -1;
	}

	private void OnHandle_Reward(int index)
	{
		_receiveRewardIndex = index;
		// The server index is one-based; 0 in OnHandle_AllReward requests every reward.
		fcSingleton<fcNetManager>.Instance.m_packetHandler_System.Packet_ReceiveInGameTimeRewardReq(index + 1);
	}

	private void OnHandle_AllReward()
	{
		_receiveRewardIndex = -1;
		fcSingleton<fcNetManager>.Instance.m_packetHandler_System.Packet_ReceiveInGameTimeRewardReq(0);
	}
}

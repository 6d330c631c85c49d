/*
 * Runs the hero lobby slide panel: it shows the player's name, guild, deck hero point and arena,
 * outpost and world boss ranks, and drives a separately rendered hero scene through sync
 * notifications. The selected deck slot cycles through 0..4, and RefreshHeroRenderObject sends
 * that deck's heroes and costume keys to the render scene. A click on the render image is turned
 * into texture pixel coordinates and sent out as a picking notification, and the ShowHeroMent
 * message reverses that mapping to place a speech box. Every frame, Update polls several timed
 * infos and the star gate window and sends network requests when they are due. Enter runs when the
 * panel becomes current and limits ranking, friend and guild stamina requests to one each per 10
 * seconds; Leave and _CloseWindow close the activity menu and hide the hero objects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class fcUI_Lobby : fcUIBase, fcUI_ISubPanel
{
	[SerializeField]
	private RawImage _rawImageHeroRenderView = null;
	[SerializeField]
	private Text _txtUserName = null;
	[SerializeField]
	private Text _txtGuildName = null;
	[SerializeField]
	private Text _txtHeroPoint = null;
	[SerializeField]
	private GameObject _goArenaRankingIcon = null;
	[SerializeField]
	private GameObject _goArenaRankingLeagueIcon = null;
	[SerializeField]
	private Image _imgArenaRankingIcon = null;
	[SerializeField]
	private Text _txtArenaRankingLabel = null;
	[SerializeField]
	private Text _txtArenaRankingValue = null;
	[SerializeField]
	private Text _txtOutpostRankingLabel = null;
	[SerializeField]
	private Text _txtOutpostRankingValue = null;
	[SerializeField]
	private Text _txtWorldBossRankingLabel = null;
	[SerializeField]
	private Text _txtWorldBossRankingValue = null;
	[SerializeField]
	private fcUIButton _btnSelectDeckSlotPrev = null;
	[SerializeField]
	private fcUIButton _btnSelectDeckSlotNext = null;
	[SerializeField]
	private fcUIButton _btn_hottime = null;
	[SerializeField]
	private Text _hotTime_text = null;
	[SerializeField]
	private Text _hotTitle_text = null;
	[SerializeField]
	private fcUIButton _battleSpeedBuff_btn = null;
	/// <summary>
	/// Found in _OnAwake as the "Time" child of the battle speed button.
	/// </summary>
	private Text _bsBuff_timeText = null;
	/// <summary>
	/// _OnClickBSBuff does nothing while this is null.
	/// </summary>
	private PlayerBuffInfo _battleSpeedBuff = null;
	[SerializeField]
	private List<GameObject> _lstSelectPartySlot = new List<GameObject>();
	/// <summary>
	/// Records which indicator was last turned on, so the next _UpdateSelectSlot can turn it off.
	/// </summary>
	private int _prevHeroDeckSlotIndex = 0;
	private int _heroDeckSlotIndex = 0;
	private GameObject _boss_icon_position = null;
	private GameObject _boss_icon_button = null;
	private fcUI_LobbyActivityList _lobby_activity_list = null;
	/// <summary>
	/// _starGateInfoCheck limits star gate info requests to one per 60 elapsed units, and
	/// _starGateDelay ignores hot time clicks that come within 2 units of the last accepted one.
	/// </summary>
	private fcSimpleTimer _starGateInfoCheck = new fcSimpleTimer();
	private fcSimpleTimer _starGateDelay = new fcSimpleTimer();
	/// <summary>
	/// Times from Time.realtimeSinceStartup of the last send. The friend and stamina times start at
	/// 0, so their first request goes out if more than 10 seconds have passed since startup.
	/// </summary>
	private float _send_ranking_time = 0f;
	private float _send_friend_time = 0f;
	private float _send_guildstamina_time = 0f;
	/// <summary>
	/// Start clears this and Enter sets it, so the stage clear reward notice is checked only on the
	/// first Enter after Start.
	/// </summary>
	private bool _isCheckStageClearReward = false;

	/// <summary>
	/// _BindFunction casts ui_info._sub_type to these values, so the numbers must match what
	/// senders put in _sub_type.
	/// </summary>
	public enum fcE_Sub_Type
	{
		UpdateQuestNewTag		= 0
	,	UpdateUserInfo			= 1
	,	StarGateHeroList		= 2
	,	ShowHeroMent				= 3
	}

	public override fcE_UI_Type p_ui_type
	{
		get
		{
			return fcE_UI_Type.Slide_Hero_Lobby;
		}
	}
		
	protected override void _OnAwake()
	{
		// The RawImage must be a raycast target, or the fcUIButton added below would never get
		// pointer events.
		this._rawImageHeroRenderView.raycastTarget = true;
		
		var lobby_button = this._rawImageHeroRenderView.gameObject.AddComponent<fcUIButton>();
		// No press sound and no transition, so taps on the hero view give no button feedback.
		lobby_button.soundNamePressRelease = string.Empty;
		lobby_button.transition = UnityEngine.UI.Selectable.Transition.None;
		lobby_button.onClick.AddListener(this._HeroPicking);

		// 아레나
		if( this._txtArenaRankingLabel )
		{
			this._txtArenaRankingLabel.text = fcSingleton<fcGameText>.Instance.GetText("UI_Lobby_ArenaRanking_Desc");
		}

		// 전초기지
		if( this._txtOutpostRankingLabel )
		{
			this._txtOutpostRankingLabel.text = fcSingleton<fcGameText>.Instance.GetText("UI_Lobby_OutpostRanking_Desc");
		}

		// 월드보스
		if( this._txtWorldBossRankingLabel )
		{
			this._txtWorldBossRankingLabel.text = fcSingleton<fcGameText>.Instance.GetText("UI_Lobby_WorldBossRanking_Desc");
		}

		for( int ii = 0; ii < this._lstSelectPartySlot.Count; ++ii )
		{
			this._lstSelectPartySlot[ii].SetActive(false);
		}
		
		if( this._btnSelectDeckSlotPrev )
		{
			this._btnSelectDeckSlotPrev.onClick.AddListener(_OnHandle_SelectDeckPrev);
		}
		
		if( this._btnSelectDeckSlotNext )
		{
			this._btnSelectDeckSlotNext.onClick.AddListener(_OnHandle_SelectDeckNext);
		}

		if( _btn_hottime != null )
		{
			this._btn_hottime.onClick.AddListener(_OnClickHotTime);
		}
		
		if( _hotTitle_text != null )
			_hotTitle_text.text = fcSingleton<fcGameText>.Instance.GetText("UI_HotTime_Popup_Title") ;

		_boss_icon_position = fcUIUtil.FindChild(gameObject, "StageBossIconPosition") ;
		_lobby_activity_list = fcUIUtil.FindComponent<fcUI_LobbyActivityList>(gameObject, "ActivityMenuList");

		if( _battleSpeedBuff_btn != null )
		{
			this._battleSpeedBuff_btn.onPressDown.AddListener(_OnClickBSBuff) ;
			this._battleSpeedBuff_btn.onPressUp.AddListener(delegate {fcUI_PlayerTooltip.p_instance.CloseTooltip(false);} ) ;
			_bsBuff_timeText = fcUIUtil.FindComponent<Text>(_battleSpeedBuff_btn.gameObject, "Time") ;
			_battleSpeedBuff_btn.gameObject.SetActive(false) ;
		}
	}

	private void Start()
	{
		// Start sends no ranking request itself. It stamps the time so that _SendPlayerRankingInfo
		// skips any call within the next 10 seconds.
		_send_ranking_time = Time.realtimeSinceStartup;

		fcSingleton<fcNetManager>.Instance.m_packetHandler_Hero.GetStarGateInfoReq();

		//월드보스 전투 정보 가져오기
		fcSingleton<fcNetManager>.Instance.m_packetHandler_WorldBoss.GetWorldBossInfoReq();

		fcGuildInfo guild_info = fcSingleton<fcGuildManager>.Instance.p_Player_guild;

		if( guild_info != null )
		{
			// The guild boss reward rank info is requested only when the player is in a guild and
			// the boss state is anything but Start.
			fcE_GuildBoss_State state = fcSingleton<fcGuildManager>.Instance.p_Current_BossTimeInfo.p_State;

			//if boss battle not start, request boss diplay info
			if( state != fcE_GuildBoss_State.Start )
			{
				fcSingleton<fcNetManager>.Instance.m_packetHandler_Guild.GetBossRewardRakInfoReq();
			}
		}


		// The first deck shown is the one the player uses for Normal stages.
		this._heroDeckSlotIndex = fcSingleton<fcPlayerInfo>.Instance.GetContentUseHeroDeckIndex(StageType.Normal);

		//닉네임 중복됬을때 팝업
		if( fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.name[0] == '#' )
			fcSingleton<fcUIManager>.Instance.OpenUI( fcE_UI_Type.Popup_ChangeNickName, fcUI_ChangeNickName.ChangeType.PlayerNick_OverLap, fcE_Canvas_SortOrder.TopUI );

		this._isCheckStageClearReward = false;

		// Refreshes the hero scene and switches its hero objects on.
		this._SetHeroRender();
	}

	protected override void Inner_Bind() 
	{
		base.Inner_Bind();
		// Hero_Lobby_Refresh notifications call RefreshHeroRenderObject. Inner_UnBind removes the
		// same pair.
		base.Bind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Hero_Lobby_Refresh, this.RefreshHeroRenderObject);
	}

	protected override void Inner_UnBind()
	{
		base.Inner_UnBind();
		base.UnBind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Hero_Lobby_Refresh, this.RefreshHeroRenderObject);
	}

	protected override void _OpenUI( object param )
	{
		base._OpenUI( param );
		
		this.RefreshHeroRenderObject();
		this._SendHeroObjectOnOff(true);
		this._SendPlayerRankingInfo();
	}

	private void _HeroPicking()
	{
		// Maps the screen point into pixels of the render texture. It subtracts the rect's world y
		// and half the screen, then divides by lossyScale to get rect-local units, and tests the
		// result against the rect.
		Vector2 picking_position = Input.mousePosition;
		RectTransform rect_transform = this._rawImageHeroRenderView.rectTransform;
		picking_position.y -= rect_transform.position.y;
		picking_position.x -= Screen.width * 0.5f;
		picking_position.y -= Screen.height * 0.5f;
		
		picking_position.x /= rect_transform.lossyScale.x;
		picking_position.y /= rect_transform.lossyScale.y;

		if( rect_transform.rect.Contains( picking_position ) == true )
		{
			// Adding |rect.x| and |rect.y| moves the origin to the rect's lower-left corner.
			// Example: a texture 1024 wide, uvRect x 0.25 and width 0.5, sizeDelta.x 400, and
			// local x 100 give 100*512/400 = 128, plus 256 = 384.
			picking_position.x += Mathf.Abs( rect_transform.rect.x );
			picking_position.y += Mathf.Abs( rect_transform.rect.y );
			
			Texture mainTexture = this._rawImageHeroRenderView.mainTexture;
			picking_position.x *= ( mainTexture.width * this._rawImageHeroRenderView.uvRect.width ) / rect_transform.sizeDelta.x;
			picking_position.y *= ( mainTexture.height * this._rawImageHeroRenderView.uvRect.height ) / rect_transform.sizeDelta.y;
			picking_position.x += mainTexture.width * this._rawImageHeroRenderView.uvRect.x;
			picking_position.y += mainTexture.height * this._rawImageHeroRenderView.uvRect.y;
			
			// The ShowHeroMent case in _BindFunction applies the inverse of this mapping to
			// coordinates that come back from the render scene.
			fcSyncSendInfoExtend.Notify(
				new fcSyncSendInfo_Basic(fcE_SyncSpecific.Hero_Lobby_PickingHero)
				{
					_data_float1 = picking_position.x
				, 	_data_float2 = picking_position.y
				}
			);
		}
	}

	private void Update()
	{
		UpdateAttendanceTime();
	}

	/// <summary>
	/// Does nothing unless the game is connected, in the main scene, not loading, and past login.
	/// Each info below sets a lock flag or calls Reset around its request, depending on which info
	/// it is.
	/// </summary>
	private void UpdateAttendanceTime()
	{
		//네트워크 연결이 안되어있으면 패스
		if( fcSingleton<fcNetManager>.Instance.IsConnected() == false ) return;
		//메인씬 타입이 아니면 패스
		if( fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType != fcE_GAME_SCENE_TYPE.MainScene ) return;
		//로딩씬 상태가 기본 상태가 아니면 패스
		if( fcUI_LoadingSceneManager.instance.p_state != fcUI_LoadingSceneManager.State.None ) return;
		//로그인 스탭이 끝나면 체크 ok
		if( fcGameManager.loginStep != fcGameManager.LoginStep.Done ) return;

		//초기 정보가 갱신이 필요할때 요청후 갱신될때 까지 초기화
		if( fcSingleton<fcPlayerInfo>.Instance.p_attendanceInfo.IsUpdateInfo() == true )
		{
			fcSingleton<fcPlayerInfo>.Instance.p_attendanceInfo._isLock	= true;
			// The attendance popup is closed while new attendance info is requested.
			fcSingleton<fcUIManager>.Instance.CloseWindow( fcE_UI_Type.Popup_Lobby_Attendance );
			fcSingleton<fcNetManager>.Instance.m_packetHandler_System.Packet_AttendInfoReq();
		}

		//접속 시간 보상 정보가 갱신이 되어야할 때
		if( fcSingleton<fcPlayerInfo>.Instance.p_ingameTimeRewardInfo.IsUpdateInfo() == true )
		{
			fcSingleton<fcPlayerInfo>.Instance.p_ingameTimeRewardInfo._isLock	= true;
			fcSingleton<fcNetManager>.Instance.m_packetHandler_System.Packet_InGameTimeRewardInfoReq();
		}

		//로비의 보상UI에 네임택을 표시할지 체크 - 뉴표시가 없어지는 경우 바로 안되고 뉴표시 갱신 시간에 체크하는것으로..;;
		if( fcSingleton<fcPlayerInfo>.Instance.p_ingameTimeRewardInfo.IsUpdateReceiveRewardCount() == true )
		{
			//표시 할건지 갯수확인
			fcSingleton<fcPlayerInfo>.Instance.p_ingameTimeRewardInfo._receptibleRewardCount = fcSingleton<fcPlayerInfo>.Instance.GetAbleReceiveIngameTimeRewardCount();
			//표시
			fcSingleton<fcUIManager>.Instance.UpdateNewTag( fcE_UI_Type.Slide_Hero_Lobby, 0 );
		}

		if(	fcSingleton<fcPlayerInfo>.Instance.p_presentNoticeUpdateInfo.IsUpdateTimeInfo() == true )
		{		
			fcSingleton<fcPlayerInfo>.Instance.p_presentNoticeUpdateInfo.isLock	= true;
			fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.IsExistPresentReq();
		}

		//이벤트 연결 정보 갱신 체크
		if( fcSingleton<fcPlayerInfo>.Instance.p_eventConeectInfo.IsUpdateTimeInfo() == true )
		{				

			fcSingleton<fcNetManager>.Instance.m_packetHandler_Event.Packet_IsExistEventConnectReq();

			// Reset runs after the event connect request has been sent.
			fcSingleton<fcPlayerInfo>.Instance.p_eventConeectInfo.Reset();
		}

		// Runs every frame under the same gates, so the hot time button and countdown follow the
		// clock.
		_CheckHotTime();
	}

	private void _CheckHotTime()
	{
		fcStarGateInfo starGate = fcSingleton<fcPlayerInfo>.Instance.p_StarGateInfo;

		// Compares DateTime.Now, in local time, with the stored start time. A positive value means
		// the window has not opened yet.
		double secondsToStart = (starGate._startRemain - DateTime.Now).TotalSeconds;

		//아직 스타게이트 안됨
		if( secondsToStart > 0 )
		{
			_btn_hottime.gameObject.SetActive(false) ;
			return;
		}
		//스타게이트 시작됨.
		else
		{
			_btn_hottime.gameObject.SetActive(true) ;

			TimeSpan t = starGate._endRemain - DateTime.Now ;

			_hotTime_text.text = fcSingleton<fcGameText>.Instance.GetTimeShortString( t ) ;

		//종료시간 되면
			if( t.TotalSeconds <= 0 )
			{
				_btn_hottime.gameObject.SetActive(false) ;

				//영웅선택창 열려있으면
				fcUI_HotTimeDungeonPopup heroPopup = fcSingleton<fcUIManager>.Instance.GetUI<fcUI_HotTimeDungeonPopup>( fcE_UI_Type.Popup_Hero_Lobby_HotTimeDungeonPopup );
				if(heroPopup  != null && heroPopup.isActiveAndEnabled )
				{
					fcSingleton<fcUIManager>.Instance.CloseWindow( fcE_UI_Type.Popup_Hero_Lobby_HotTime_SelectHeroPopup );
					fcSingleton<fcUIManager>.Instance.CloseWindow( fcE_UI_Type.Popup_Hero_Lobby_HotTimeDungeonPopup );
					fcSingleton<fcUIManager>.Instance.ShowMessageBoxFromGameText("UI_StarGete_TimeOver", fcE_MESSAGEBOX_TYPE.OK, null);
				}

				_SendStarGateInfoReq();
			}
		}
	}

	/// <summary>
	/// Prev wraps 0 to 4 and Next wraps 4 to 0, matching the five-slot range check in
	/// RefreshHeroRenderObject.
	/// </summary>
	private void _OnHandle_SelectDeckPrev()
	{
		this._heroDeckSlotIndex--;
		if( this._heroDeckSlotIndex < 0 )
		{
			this._heroDeckSlotIndex = 4;
		}
		this.RefreshHeroRenderObject();
	}

	private void _OnHandle_SelectDeckNext()
	{
		this._heroDeckSlotIndex++;
		if( this._heroDeckSlotIndex >= 5 )
		{
			this._heroDeckSlotIndex = 0;
		}
		this.RefreshHeroRenderObject();
	}

	/// <summary>
	/// The parameter lets the method be bound as the Hero_Lobby_Refresh handler; it is not read. It
	/// updates the texts, clamps the slot index, then notifies Hero_Lobby_ChangeHero with one entry
	/// per element of the selected deck.
	/// </summary>
	public void RefreshHeroRenderObject(fcSyncSendInfo_Basic recieve_info = null)
	{
		this._UpdateUserInfo();

		// _UpdateSelectSlot can lower the index when there are fewer than five indicators, so it
		// must run before the deck lookup below. _UpdateUserInfo runs before it and reads the
		// index before any clamping.
		this._UpdateSelectSlot();

		var heroDeckInfoArray = ( this._heroDeckSlotIndex >= 0 && this._heroDeckSlotIndex < 5 ) 
			? fcSingleton<fcPlayerInfo>.Instance.deckInfo[this._heroDeckSlotIndex] 
			: null ;
		
		if ( null != heroDeckInfoArray )
		{
			var packetForRefreshHeroLobbyObject = new fcSyncSendInfo_ChangeLobbyHero(fcE_SyncSpecific.Hero_Lobby_ChangeHero);

			for (int i = 0; i < heroDeckInfoArray.Length; i++)
			{
				if ( null == heroDeckInfoArray[i] )
				{
					// An empty deck element still adds an entry (0, null, 0), so each entry keeps
					// the position of its deck slot.
					packetForRefreshHeroLobbyObject.AddHeroInfo(0, null, 0);
				}
				else
				{
					var costumeInfo = fcSingleton<fcPlayerInfo>.Instance.GetHeroEquipCostuemInfo(heroDeckInfoArray[i].hero_no);
					// The costume keys are copied into a new array, not passed as the stored
					// array.
					var costumeKeyList = new System.Collections.Generic.List<int>();
					
					for ( int j = 0; j < costumeInfo.costume_key_list.Length; ++j )
					{
						costumeKeyList.Add(costumeInfo.costume_key_list[j]);
					}
					
					packetForRefreshHeroLobbyObject.AddHeroInfo(heroDeckInfoArray[i].hero_key, costumeKeyList.ToArray(), heroDeckInfoArray[i].costume_view_option);
				}
			}

			fcSyncSendInfoExtend.Notify(packetForRefreshHeroLobbyObject);
		}
	}

	private void _UpdateUserInfo()
	{
		if( this._txtUserName )
		{
			this._txtUserName.text = fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.name;
		}

		// 길드
		if( this._txtGuildName )
		{
			if(fcSingleton<fcGuildManager>.Instance.p_Player_guild != null)
			{
				this._txtGuildName.text = fcSingleton<fcGuildManager>.Instance.p_Player_guild.p_Name;
			}
			else
			{
				this._txtGuildName.text = fcSingleton<fcGameText>.Instance.GetText("UI_Guild_Not_Join");
			}
		}

		if( this._txtHeroPoint )
		{
			// SetText and Replace work on the shared fcGameText.p_temp_text, which must be read
			// before the next SetText overwrites it.
			fcGameText.SetText("UI_Lobby_HeroPointValue");
			fcGameText.Replace("{Value}" ,fcUIUtil.ConvertNumberToString(fcSingleton<fcPlayerInfo>.Instance.GetPartyDeckHeroPoint( this._heroDeckSlotIndex ))); 
			this._txtHeroPoint.text = fcGameText.p_temp_text;
		}

		// 아레나
		int realRank = fcSingleton<fcPlayerInfo>.Instance.arenaBasicInfo._arenaRanking;
		// realRank is passed by ref and may be changed into a rank within its league. Everything
		// below, including the zero checks, uses the changed value.
		fcE_ArenaLeagueRankType arenaLeagueType = fcDataType.ConvertRealRankToLeagueRank(ref realRank);
		if ( this._txtArenaRankingValue != null )
		{
			if ( realRank == 0 )
				fcGameText.SetText("UI_Lobby_ArenaRanking_Unranked");
			else
			{
				fcGameText.SetText("UI_Lobby_ArenaRanking_Value");
				fcGameText.Replace("{Value}", realRank.ToString());
			}
			this._txtArenaRankingValue.text = fcGameText.p_temp_text;
		}

		// A rank of 0 shows the plain icon. Any other rank shows the league icon, whose sprite
		// name is "League_" plus the league enum's name.
		fcUIUtil.SetActive(this._goArenaRankingIcon, realRank == 0);
		fcUIUtil.SetActive(this._goArenaRankingLeagueIcon, realRank != 0);
		if ( this._imgArenaRankingIcon != null && realRank != 0 )
			this._imgArenaRankingIcon.sprite = fcResourceManager.Load<Sprite>(string.Format("League_{0}", arenaLeagueType), fcE_Preload_Type.None, true);

		// 전초기지
		if( this._txtOutpostRankingValue )
		{
			// An outpost rank of 0 means not entered. Any other rank is put into the {Value} text.
			if( fcSingleton<fcPlayerInfo>.Instance.outpostInfo.rank == 0 )
			{
				fcGameText.SetText("UI_Lobby_OutpostRanking_NotEntered");
			}
			else
			{
				fcGameText.SetText("UI_Lobby_OutpostRanking_Value");
				fcGameText.Replace("{Value}" ,fcSingleton<fcPlayerInfo>.Instance.outpostInfo.rank.ToString()); 
			}
			this._txtOutpostRankingValue.text = fcGameText.p_temp_text;
		}
		// 월드보스
		if( this._txtWorldBossRankingValue )
		{
			// The world boss rank is formatted with string.Replace on the looked-up text, not
			// through the shared temp text.
			if( fcSingleton<fcBattleManager>.Instance.worldBossCurrentRanking == 0)
				this._txtWorldBossRankingValue.text = fcSingleton<fcGameText>.Instance.GetText("UI_Battle_WorldBoss_NotEntered");
			else
				this._txtWorldBossRankingValue.text = fcSingleton<fcGameText>.Instance.GetText("UI_Battle_WorldBoss_Rank").Replace("{rank}" , fcSingleton<fcBattleManager>.Instance.worldBossCurrentRanking.ToString());
		}
	}

	private void _UpdateSelectSlot()
	{
		// Clamps the index into 0..Count-1, or sets 0 when there are no indicators. Example: with
		// 3 indicators, index 4 becomes 2.
		if( this._lstSelectPartySlot != null && this._lstSelectPartySlot.Count > 0 )
		{
			if( this._heroDeckSlotIndex < 0 )
			{
				this._heroDeckSlotIndex = 0;
			}
			else if( this._heroDeckSlotIndex >= this._lstSelectPartySlot.Count )
			{
				this._heroDeckSlotIndex = this._lstSelectPartySlot.Count - 1;
			}
		}
		else
		{
			this._heroDeckSlotIndex = 0;
		}
	    
	    this._heroDeckSlotIndex = Mathf.Max(this._heroDeckSlotIndex, 0);
		
		// Turns off the previous indicator and then turns on the current one, so when the index is
		// unchanged the same object ends up active.
		if( this._lstSelectPartySlot.Count > this._prevHeroDeckSlotIndex )
		{
			fcUIUtil.SetActive(this._lstSelectPartySlot[this._prevHeroDeckSlotIndex], false);
		}
		
		if( this._lstSelectPartySlot.Count > this._heroDeckSlotIndex )
		{
			fcUIUtil.SetActive(this._lstSelectPartySlot[this._heroDeckSlotIndex], true);
		}
		
		this._prevHeroDeckSlotIndex = this._heroDeckSlotIndex;
	}

	private void _SendHeroObjectOnOff( bool is_on )
	{
		// Tells the render scene to show or hide the lobby hero objects.
		fcSyncSendInfoExtend.Notify(
			new fcSyncSendInfo_Basic( fcE_SyncSpecific.Hero_Lobby_HeroObjectOnOff )
			{
				_data_bool1 = is_on
			}
			);
	}

	protected override void _CloseWindow()
	{
		// The activity menu is closed before the base close, and the hero objects are hidden after
		// it.
		if( this._lobby_activity_list )
		{
			this._lobby_activity_list.OnHandle_CloseMenu();
		}
		
		base._CloseWindow();
		
		this._SendHeroObjectOnOff(false);
	}

	private void _SetHeroRender()
	{
		this.RefreshHeroRenderObject();
		this._SendHeroObjectOnOff(true);
	}

	/// <summary>
	/// Runs when the panel becomes the current slide. The ranking, friend, stamina and star gate
	/// requests each apply their own time limit.
	/// </summary>
	public void Enter()
	{
		this._SetHeroRender();
		this._lobby_activity_list.UpdateQuestNewTag();

		_SendPlayerRankingInfo();
		_SendFriendRequestReq();
		_SendGuildStaminaReq();
		this._SendStarGateInfoReq();

		fcSyncSendInfoExtend.Notify(
			new fcSyncSendInfo_Basic( fcE_SyncSpecific.Shop_Product_AccountPenstionUpdate )
			);

		// The reward notice appears only after coming back from a battle, only on the first Enter
		// since Start, and only when the attendance popup is not showing. The flag is set either
		// way, so later Enters skip this check.
		if (fcSingleton<fcGameManager>.Instance.p_ePrevGameSceneType == fcE_GAME_SCENE_TYPE.BattleScene
			&& !this._isCheckStageClearReward)
		{
			var uiAttendance = fcSingleton<fcUIManager>.Instance.GetUI<fcUI_PopupBase>(fcE_UI_Type.Popup_Lobby_Attendance);

			if (uiAttendance == null || !uiAttendance.IsActiveSelf)
			{
				fcSingleton<fcUIManager>.Instance.ShowStageClearRewardNotice();
			}
		}

		this._isCheckStageClearReward = true;
	}

	public void Leave()
	{
		if( this._lobby_activity_list )
		{
			this._lobby_activity_list.OnHandle_CloseMenu();
		}
		
		this._SendHeroObjectOnOff(false);
		// Also sends the main slide view back to its first tab for this panel's type.
		fcUI_MainSlidePanelView.instance.GoBackToTheFirstTab(p_ui_type);
	}

	/// <summary>
	/// Required by fcUI_ISubPanel; the lobby has nothing to do here.
	/// </summary>
	public void SlideCompletion()
	{
	}

	private void _SendPlayerRankingInfo()
	{
		// Sends only when more than 10 seconds have passed. Example: last sent at 100.0, a call at
		// 108.0 is skipped, and a call at 110.5 sends and stores 110.5.
		if( Time.realtimeSinceStartup - _send_ranking_time > 10f)
		{
			_send_ranking_time = Time.realtimeSinceStartup;
			fcSingleton<fcNetManager>.Instance.m_packetHandler_System.Packet_GetPlayerRankingInfoReq();
		}
	}

	private void _SendFriendRequestReq()
	{
		if( Time.realtimeSinceStartup - _send_friend_time > 10f)
		{
			_send_friend_time = Time.realtimeSinceStartup;
			// The cached request-type buddy entries are cleared before the request list is asked
			// for again.
			fcSingleton<fcPlayerInfo>.Instance.p_community_info.Clear(fcE_Buddy_Type.Request);
			fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.GetRequestBuddyListReq();

			//추천인코드 받음 체크
			fcSingleton<fcNetManager>.Instance.m_packetHandler_System.Packet_RecommendRewardInfoReq();
		}
	}

	private void _SendGuildStaminaReq()
	{
		if( Time.realtimeSinceStartup - _send_guildstamina_time > 10f )
		{
			// The time is stamped even when the player is in no guild, so a guild joined soon
			// after still waits out the 10 seconds.
			_send_guildstamina_time = Time.realtimeSinceStartup;
			if( fcSingleton<fcGuildManager>.Instance.p_Player_guild != null )
			{
				fcSingleton<fcNetManager>.Instance.m_packetHandler_System.Packet_GetStaminaByType(4);
			}	
		}
	}

	private void _SendStarGateInfoReq()
	{
		// Asks again only after the stored end time has passed and the check timer has run more
		// than 60.
		if( (fcSingleton<fcPlayerInfo>.Instance.p_StarGateInfo._endRemain - DateTime.Now).TotalSeconds <= 0 )
			if( _starGateInfoCheck.Get_Elapse() > 60 )
			{
				_starGateInfoCheck.Reset() ;
				fcSingleton<fcNetManager>.Instance.m_packetHandler_Hero.GetStarGateInfoReq();
			}
	}

	private void _OnClickHotTime()
	{
		// Ignores clicks that come within 2 elapsed units of the last accepted one. The
		// StarGateHeroList sub type in _BindFunction is what opens the dungeon popup.
		if(_starGateDelay.Get_Elapse() > 2)
		{
			_starGateDelay.Reset();
	        fcSingleton<fcNetManager>.Instance.m_packetHandler_Hero.GetStarGateHeroListReq();
		}
	}

	protected override void _BindFunction(fcUIMessage_Basic ui_info)
	{
		switch( (fcUI_Lobby.fcE_Sub_Type)(ui_info._sub_type) )
		{
			case fcUI_Lobby.fcE_Sub_Type.UpdateQuestNewTag	:
				{
					this._lobby_activity_list.UpdateQuestNewTag();
				}
				break ;
			case fcUI_Lobby.fcE_Sub_Type.UpdateUserInfo	: //최종 로그인 정보 업데이트 후 호출
				{
					this._UpdateUserInfo();
				}
				break ;

			case fcUI_Lobby.fcE_Sub_Type.StarGateHeroList	:
				{
					fcSingleton<fcUIManager>.Instance.OpenUI( fcE_UI_Type.Popup_Hero_Lobby_HotTimeDungeonPopup, null, fcE_Canvas_SortOrder.Popup ) ;
				}
				break ;

			case fcUI_Lobby.fcE_Sub_Type.ShowHeroMent :
				{
					// _data_string is a game text key. When it yields an empty string, no speech
					// box is made.
					string msg = fcSingleton<fcGameText>.Instance.GetText(ui_info._data_string, false);
					if( msg.Length == 0 ) 
					{
						break;
					}

					Vector2 position = new Vector2( ui_info._data_float1, ui_info._data_float2 );
					RectTransform rectTransform = this._rawImageHeroRenderView.rectTransform;
					Texture mainTexture = this._rawImageHeroRenderView.mainTexture;
					// Inverse of _HeroPicking: it removes the uv offset, scales texture pixels
					// back to rect units, moves the origin back by |rect.x| and |rect.y|, and
					// multiplies by lossyScale.
					position.x -= mainTexture.width * this._rawImageHeroRenderView.uvRect.x;
					position.y -= mainTexture.height * this._rawImageHeroRenderView.uvRect.y;
					position.x *= rectTransform.sizeDelta.x / ( mainTexture.width * this._rawImageHeroRenderView.uvRect.width );
					position.y *= rectTransform.sizeDelta.y / ( mainTexture.height * this._rawImageHeroRenderView.uvRect.height );
					position.x -= Mathf.Abs( rectTransform.rect.x );
					position.y -= Mathf.Abs( rectTransform.rect.y );
					position.x *= rectTransform.lossyScale.x;
					position.y *= rectTransform.lossyScale.y;


					GameObject newObject = null;
					fcUIUtil.CreateUIInstanceObject(
						out newObject
						, fcResourceManager.LoadPrefab("UI_LobbySpeechBox")
						, gameObject , string.Empty);

					if( newObject != null )
					{
						RectTransform newObjectRectTransform = newObject.GetComponent<RectTransform>();
						// Raises the speech box by half its own height above the mapped point,
						// keeping its z.
						newObjectRectTransform.anchoredPosition3D = 
							new Vector3(position.x, position.y + ( newObjectRectTransform.sizeDelta.y * 0.5f ), newObjectRectTransform.anchoredPosition3D.z);

						fcUI_LobbySpeechBox speechBox = newObject.GetComponent<fcUI_LobbySpeechBox>();

						if( speechBox != null )
						{
							// ShowSpeech gets the message and 3f.
							speechBox.ShowSpeech( msg, 3f );
						}
					}
				}
				break ;

			default						: break ;
		}
	}


	private void _OnClickBSBuff()
	{
		if( _battleSpeedBuff == null )
			return;

		// The tooltip text comes from the buff's description with its remaining time, placed 45
		// units above the button.
		fcUI_PlayerTooltip.p_instance.ShowNormalTooltip( _bsBuff_timeText.gameObject, _battleSpeedBuff._buffData.GetDescription(false, _battleSpeedBuff._remain_dateTime), new Vector3( 0, 45, 0 ), gameObject ) ;
	}
}

/*
 * Lays out four main panels side by side in a horizontal content strip, one viewport-sized cell
 * each, and eases the scroll position onto whichever panel has focus. _OnAwake loads the panels
 * into named child objects and records them in a list whose order gives each panel's index. Each
 * LateUpdate resizes the grid, recomputes the focused panel's centre and moves the content toward
 * it while no drag is in progress, then sets each panel's CanvasGroup alpha by whether it overlaps
 * the viewport. Focus changes go through SetFocusPanel, which matches the second
 * underscore-separated part of a UI type name against the stored panel names. A finished drag
 * never moves between panels; it only switches tabs inside the focused panel.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class fcUI_MainSlidePanelView : fcUI_Scroll
{
	/// <summary>
	/// Pairs a loaded panel with the CanvasGroup and RectTransform of the child object it was
	/// loaded under; _panel_name holds the middle token of the type name, e.g. "Npc" for
	/// Slide_Npc_Panel, and is the key SetFocusPanel searches by.
	/// </summary>
	public class PanelInfo
	{
		public fcUI_MainPanelBase _panel;
		public CanvasGroup _canvas_group;
		public RectTransform _rect_transform;
		public string _panel_name = string.Empty;
	}

	static private fcUI_MainSlidePanelView _instance = null;

	/// <summary>
	/// Focus held before the last SetFocusPanel call; _UpdatePanelAlpha calls Leave only on this
	/// panel when it drops out of view.
	/// </summary>
	private int _prevFocusPanelIndex;
	private int _focusPanelIndex;

	/// <summary>
	/// Last seen screen size; a change makes LateUpdate jump the content straight to the centre
	/// instead of easing.
	/// </summary>
	private int _screenWidth;
	private int _screenHeight;

	private GridLayoutGroup _gridLayoutGroup;
	private float _scrollRate;
	private GraphicRaycaster _slide_raycaster;

	private Vector2 _centerPosition = Vector2.zero;
	/// <summary>
	/// Lower bound on the per-frame snap step in LateUpdate, so the tail of the ease does not
	/// shrink toward zero.
	/// </summary>
	[SerializeField]	private float _minScrollSpeed = 10f;
	[SerializeField]	private string _soundNameChangeFocusPanel = string.Empty;

	private Rect _rectPanel = new Rect();
	private Rect _rectCamera = new Rect();

	/// <summary>
	/// Raised while the content is being moved toward the centre and cleared once SlideCompletion
	/// has run, so arrival work happens once per slide.
	/// </summary>
	private bool _is_slide_end = true;

	/// <summary>
	/// Index order follows the _AddPanel calls in _OnAwake; focus indices and centre positions are
	/// computed from it.
	/// </summary>
	private List<PanelInfo> _panal_info_list = new List<PanelInfo>();

	public override fcE_UI_Type		p_ui_type	{ get	{ return fcE_UI_Type.Slide_Main_Panel; }}

	//========================================================
	public static fcUI_MainSlidePanelView	instance { get { return _instance; } }

	//========================================================
	public int				focusPanelIndex		{ get { return _focusPanelIndex; } }
	public float			scrollRate			{ get { return _scrollRate; } }
	/// <summary>
	/// Content x that centres the first and the last panel, the same formula as
	/// _UpdateCenterPosition with index 0 and Count - 1; with content 4000 wide and viewport 1000,
	/// minX = -2000 + 500 = -1500 and maxX = -1500 + 3000 = 1500.
	/// </summary>
	private float			minX				{ get { return _content.rect.width * -0.5f + viewRect.rect.width * 0.5f; } }
	private float			maxX				{ get { return _content.rect.width * -0.5f + viewRect.rect.width * 0.5f + viewRect.rect.width * (_panal_info_list.Count - 1); } }

	//========================================================= UNITY
	protected override void _OnAwake()
	{
		base._OnAwake();
		_instance = this;

		// The slide canvas renders through the scroll camera; its raycaster is kept so OnEndDrag
		// can skip tab changes while raycasts are disabled.
		Canvas canvas = fcSingleton<fcUIManager>.Instance.GetCanvas( fcE_Canvas_SortOrder.SlideUI );
		canvas.worldCamera = scrollCamera;
		_slide_raycaster = canvas.gameObject.GetComponent<GraphicRaycaster>();

		// This call order fixes the indices: Npc 0, Hero 1, Battle 2, Shop 3.
		_AddPanel( fcE_UI_Type.Slide_Npc_Panel, "Panel_Npc" );
		_AddPanel( fcE_UI_Type.Slide_Hero_Panel, "Panel_Hero" );
		_AddPanel( fcE_UI_Type.Slide_Mission_Panel, "Panel_Battle" );
		_AddPanel( fcE_UI_Type.Slide_Shop_Panel, "Panel_Shop" );

		_screenWidth = Screen.width;
		_screenHeight = Screen.height;

		// elasticity also scales the snap step used in LateUpdate.
		elasticity = 0.2f;
		scrollSensitivity = 1.5f;

		_gridLayoutGroup = content.GetComponent<GridLayoutGroup>();

		_UpdatePanelSize();
		_UpdatePanelAlpha();

		if( viewRect )
		{
			viewRect.anchoredPosition3D = new Vector3( 10000f, 0f, 0f );
		}
	}

	void Start()
	{
		_UpdatePanelSize();
		// Start runs after every Awake, so all panels are loaded before the initial focus is
		// chosen.
		ShowAnotherContent();
	}

	protected override void _OnDestroy()
	{
		_instance = null;
		base._OnDestroy();
	}

	//========================================================
	public PanelInfo GetPanelInfo( int index )
	{
		// An out-of-range index yields null instead of throwing.
		if( index < 0 || index >= _panal_info_list.Count )
		{
			return null;
		}
		return _panal_info_list[index];
	}

	public PanelInfo GetCurrentPanelInfo()
	{
		return GetPanelInfo( _focusPanelIndex );
	}

	//========================================================
	protected override void _CloseWindow()
	{
	}

	protected override void LateUpdate()
	{
		// Size and centre are refreshed before the base scroll logic and the snapping below, so
		// both use the current layout.
		_UpdatePanelSize();
		_UpdateCenterPosition();

		base.LateUpdate();

		if( !isDragging )
		{
			if( _screenWidth != Screen.width || _screenHeight != Screen.height )
			{
				_screenWidth = Screen.width;
				_screenHeight = Screen.height;

				scrollTransform.anchoredPosition = _centerPosition;
			}
			else if( Vector2.Distance( _centerPosition, _scrollTransform.anchoredPosition) > 0.09f )
			{
				_is_slide_end = true;
				_velocity = Vector2.zero;
				// Zeroing _velocity stops the base scroll inertia from pulling against the snap.
				// Step = max(_minScrollSpeed, distance × elasticity): 500 units away gives 100, 30
				// away gives 6, raised to 10.
				Vector2 position = Vector2.MoveTowards( scrollTransform.anchoredPosition, _centerPosition, Mathf.Max(_minScrollSpeed, Vector2.Distance( _centerPosition, _scrollTransform.anchoredPosition ) * elasticity) );
				SetScrollAnchoredPosition( position );
			}
			else if( _is_slide_end && _panal_info_list[_focusPanelIndex]._canvas_group.alpha >= 1f )
			{
				_is_slide_end = false;
				_panal_info_list[_focusPanelIndex]._panel.SlideCompletion();

				fcSingleton<fcTutorialManager>.Instance.CheckConditionType(fcE_Tutorial_Condition_Type.ChangeScene);
				fcSingleton<fcTutorialManager>.Instance.CheckConditionType(fcE_Tutorial_Condition_Type.OpenWindow);
				fcSingleton<fcTutorialManager>.Instance.CheckConditionType(fcE_Tutorial_Condition_Type.HeroInfo_GradeUp);
				fcSingleton<fcTutorialManager>.Instance.Run();
			}
		}

		// Alpha, Enter and Leave updates are skipped while the loading manager is in any state
		// other than None.
		if(fcUI_LoadingSceneManager.instance.p_state == fcUI_LoadingSceneManager.State.None)
		{
			_UpdatePanelAlpha();
		}

		fcSingleton<fcPlayerInfo>.Instance.UpdateDeltaShopProductInfo();
   }

	/// <summary>
	/// Base OnDrag is never called, so dragging does not move the content; it moves only through
	/// the snapping in LateUpdate.
	/// </summary>
	public override void OnDrag( PointerEventData eventData )
	{
		if( _isLockDragging )
		{
			return;
		}
	}

	public override void OnEndDrag( PointerEventData eventData )
	{
		if( _isLockDragging )
		{
			return;
		}

		base.OnEndDrag( eventData );

		// A swipe needs more than 200 px between press and release and a final-frame delta that is
		// mostly horizontal with |x| over 5; a leftward delta means NextTab.
		bool isSwipe = Vector2.Distance(eventData.pressPosition, eventData.position) > 200f;
		if (isSwipe)
		{
			isSwipe = Mathf.Abs(eventData.delta.x) > Mathf.Abs(eventData.delta.y) && Mathf.Abs(eventData.delta.x) > 5f;
		}
		
		if (isSwipe)
		{
			if (_slide_raycaster.enabled)
			{
				if (eventData.delta.x < 0f)
				{
					_panal_info_list[_focusPanelIndex]._panel.NextTab();
					fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.COMMON_MENU_SWIPE, true, 1.0f, false);
				}
				else
				{
					_panal_info_list[_focusPanelIndex]._panel.PrevTab();
					fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.COMMON_MENU_SWIPE, true, 1.0f, false);
				}
			}
		}
		else if (eventData.pressPosition.x > eventData.position.x)
		{
			float dragPosition = Mathf.Abs(eventData.pressPosition.x - eventData.position.x);
			if (dragPosition > Screen.width * 0.4f)
			{
				if (_slide_raycaster.enabled)
				{
					_panal_info_list[_focusPanelIndex]._panel.NextTab();
					fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.COMMON_MENU_SWIPE, true, 1.0f, false);
				}
			}
		}
		else if (eventData.pressPosition.x < eventData.position.x)
		{
			float dragPosition = Mathf.Abs(eventData.pressPosition.x - eventData.position.x);
			if (dragPosition > Screen.width * 0.4f)
			{
				if (_slide_raycaster.enabled)
				{
					_panal_info_list[_focusPanelIndex]._panel.PrevTab();
					fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.COMMON_MENU_SWIPE, true, 1.0f, false);
				}
			}
		}
	}
	
	//========================================================
	public void SetFocusPanel( int index )
	{
		// Forwards the panel's own UI type, so the type-based overload treats it as selecting the
		// panel rather than a tab.
		if( content.transform.childCount > index )
		{
			SetFocusPanel( _panal_info_list[index]._panel.p_ui_type );
		}
	}

	/// <summary>
	/// Stops at the last panel instead of wrapping.
	/// </summary>
	private void _SetFocusNextPanel()
	{
		if( _focusPanelIndex + 1 >= content.transform.childCount )
		{
			return;
		}

		SetFocusPanel( _panal_info_list[_focusPanelIndex + 1]._panel.p_ui_type );
	}

	private void _SetFocusPrevPanel()
	{
		// Stops at the first panel instead of wrapping.
		if( _focusPanelIndex <= 0 )
		{
			return;
		}

		SetFocusPanel( _panal_info_list[_focusPanelIndex - 1]._panel.p_ui_type );
	}

	/// <summary>
	/// Types whose first token lacks "Slide" or whose second token matches no panel name return
	/// without any change. A type naming a tab rather than the panel opens that tab when it is not
	/// already current; reselecting the focused panel by its own type advances to its next tab.
	/// </summary>
	public void SetFocusPanel( fcE_UI_Type ui_type, bool isImmediately = false, bool isClosePopUp = false )
	{
		// E.g. "Slide_Hero_Panel" splits into Slide, Hero and Panel, and "Hero" selects index 1.
		string[] str = ui_type.ToString().Split('_');
		if( !str[0].Contains("Slide") )
		{
			return;
		}

		int index = -1;
		for( int i = 0; i < _panal_info_list.Count; i++ )
		{
			if( _panal_info_list[i]._panel_name == str[1] )
			{
				index = i;
				break;
			}
		}

		if( index == -1 )
		{
			return;
		}

		// Computed before the index is overwritten; drives the sound and the next-tab case below.
		bool isChanged = !(_focusPanelIndex == index);

		_prevFocusPanelIndex = _focusPanelIndex;
		_focusPanelIndex = index;
		// The centre is refreshed at once so an immediate jump below lands on the new panel.
		_UpdateCenterPosition();

		bool isFirst = _panal_info_list[_focusPanelIndex]._panel.p_ui_type == ui_type;
		if( !isFirst  && _panal_info_list[_focusPanelIndex]._panel.p_current_tab != ui_type)
		{
			fcUIManager.OpenUI( _panal_info_list[_focusPanelIndex]._panel, ui_type );
		}

		if( isChanged )
		{
			if( !isImmediately )
			{
				_PlaySoundChangedPanel();
			}
		}
		else if( isFirst )
		{
			_panal_info_list[_focusPanelIndex]._panel.NextTab();
		}

		fcUIManager.SendUIMessage( fcE_UI_Type.Panel_Main_Bottom, (int)fcUI_Global_Bottom.fcE_Sub_Type.ChangeMainSlidePanel );

		if( isImmediately )
		{
			// Jumps without easing; LateUpdate then finds no distance to cover.
			scrollTransform.anchoredPosition = _centerPosition;
		}

		if(isClosePopUp)
		{
			fcSingleton<fcUIManager>.Instance.GetCanvas( fcE_Canvas_SortOrder.Popup ).BroadcastMessage( "CloseWindow", SendMessageOptions.DontRequireReceiver );
		}
	}

	private void _UpdateCenterPosition()
	{
		// E.g. content 4000, viewport 1000, index 2: -2000 + 500 + 2000 = 500.
		_centerPosition.x = _content.rect.width * -0.5f + viewRect.rect.width * 0.5f + viewRect.rect.width * _focusPanelIndex;
	}

	/// <summary>
	/// Builds the visible window's rect and tests each panel's rect against it: overlap gives alpha
	/// 1, otherwise 0. Enter fires only for the focused panel and Leave only for the previously
	/// focused one, each on the frame its alpha flips.
	/// </summary>
	private void _UpdatePanelAlpha()
	{
		Vector2 size = viewRect.rect.size;

		_rectCamera.Set( scrollTransform.anchoredPosition.x + scrollTransform.sizeDelta.x * 0.5f - size.x * 0.5f, scrollTransform.anchoredPosition.y, size.x, size.y );

		for( int i = 0; i < _panal_info_list.Count; i++ )
		{
			PanelInfo info = _panal_info_list[i];
			if( info == null )
			{
				continue;
			}

			RectTransform rectTranform = info._rect_transform;
			_rectPanel.Set( rectTranform.anchoredPosition.x - rectTranform.sizeDelta.x * 0.5f, 0X0, rectTranform.sizeDelta.x, rectTranform.sizeDelta.y );
			if( _rectCamera.Overlaps( _rectPanel ) )
			{
				if(info._canvas_group.alpha != 1f && i == _focusPanelIndex )
				{
					info._panel.Enter();
				}
				info._canvas_group.alpha = 1f;
			}
			else
			{
				if(info._canvas_group.alpha != 0f && i == _prevFocusPanelIndex )
				{
					info._panel.Leave();
				}

				info._canvas_group.alpha = 0f;
			}
		}
	}

	/// <summary>
	/// Types without "Slide" in their first token are ignored. The CanvasGroup and RectTransform
	/// come from the named parent object, not from the loaded panel.
	/// </summary>
	private void _AddPanel( fcE_UI_Type ui_type, string parent_name )
	{
		string[] str = ui_type.ToString().Split('_');
		if( !str[0].Contains("Slide") )
		{
			return;
		}

		GameObject parent = fcUIUtil.FindChild( this.gameObject, parent_name );
		PanelInfo info = new PanelInfo();
		info._panel_name = str[1];
		info._panel = fcSingleton<fcUIManager>.Instance.LoadUI<fcUI_MainPanelBase>( ui_type, parent, true, false );
		info._canvas_group = parent.GetComponent<CanvasGroup>();
		info._rect_transform = parent.GetComponent<RectTransform>();
		_panal_info_list.Add( info );

	}

	/// <summary>
	/// Does nothing until _OnAwake has fetched the grid layout. Content width is the viewport width
	/// times the child count, and each grid cell is viewport-sized: 4 children in a 1000×600 view
	/// give a 4000×600 strip. Values are written only when they differ.
	/// </summary>
	private void _UpdatePanelSize()
	{
		if( _gridLayoutGroup == null)
			return;

		Vector2 sizeDelta = Vector2.zero;

		sizeDelta.Set( viewRect.rect.size.x * content.childCount, viewRect.rect.size.y );
		if( content.sizeDelta != sizeDelta )
		{
			content.sizeDelta = sizeDelta;
		}

		if( _gridLayoutGroup.cellSize != viewRect.rect.size )
		{
			_gridLayoutGroup.cellSize = viewRect.rect.size;
		}
	}

	private void _PlaySoundChangedPanel()
	{
		// No sound plays unless a name is set in the inspector.
		if( !string.IsNullOrEmpty( _soundNameChangeFocusPanel ) )
		{
			fcSingleton<fcSoundManager>.Instance.PlaySound( _soundNameChangeFocusPanel, true, fcE_SOUND_MIXER_GROUP.UI, 1.0f, false );
		}
	}

	/// <summary>
	/// Chooses the first focused panel from how the scene was entered; every focus call here jumps
	/// immediately and closes popups. After a battle with neither a hero story shortcut nor a
	/// selected stage, no focus call is made and the index stays at its default 0.
	/// </summary>
	private void ShowAnotherContent()
	{
		if(fcSingleton<fcGameManager>.Instance.p_ePrevGameSceneType == fcE_GAME_SCENE_TYPE.BattleScene)
		{
			if(fcSingleton<fcPlayerInfo>.Instance.shortcutHeroStoryState == HeroStoryState.BattleHeroStory)
			{
				fcSingleton<fcUIManager>.Instance.SetShortcutContent(ShortcutContent.Hero_HeroStory);

				// The story popup opens only for a positive key.
				if(fcSingleton<fcPlayerInfo>.Instance.shortcutHeroStoryKey > 0)
				{
					fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Hero_Lobby_StoryBook_Mission, fcSingleton<fcPlayerInfo>.Instance.shortcutHeroStoryKey, fcE_Canvas_SortOrder.Popup);
				}
			}
			else if(fcSingleton<fcBattleManager>.Instance.selectStageData != null)
			{
				switch(fcSingleton<fcBattleManager>.Instance.selectStageData._stageType)
				{
					case StageType.NotoriousBoss:
					case StageType.GuildBattle:
					{
						SetFocusPanel(fcE_UI_Type.Slide_Hero_Panel, true, true);
						fcSingleton<fcGuildManager>.Instance.OpenGuild(fcE_UI_Type.Count);
					}
					break;

					case StageType.Normal:
					case StageType.Arena:
					case StageType.WorldBoss:
					case StageType.Outpost:
					case StageType.Adventure:
					case StageType.RegionBoss:
					case StageType.Training:
					case StageType.Test:
					{
						SetFocusPanel(fcE_UI_Type.Slide_Mission_Panel, true, true);
					}
					break;
					
					case StageType.Tutorial:
					{
						SetFocusPanel(fcE_UI_Type.Slide_Hero_Panel, true, true);
					}
					break;
					case StageType.Buddy:
					{
						// Buddy stages restore the last UI type opened in the main scene; a friend
						// visit reopens the friend list popup instead.
						fcE_UI_Type uiType = fcSingleton<fcUIManager>.Instance.p_last_OpenUIType_mainScene;
						SetFocusPanel(fcE_UI_Type.Slide_Hero_Panel, true, true);

						if(uiType == fcE_UI_Type.Popup_Hero_Lobby_Guild_Memeber)
						{
							fcSingleton<fcGuildManager>.Instance.OpenGuild(uiType);
						}
						else if(uiType == fcE_UI_Type.Popup_Hero_Lobby_Friend_Visit)
						{
							fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Hero_Lobby_Friend, null, fcE_Canvas_SortOrder.Popup);
						}
						else
						{
							fcSingleton<fcUIManager>.Instance.OpenUI(uiType, null, fcE_Canvas_SortOrder.Popup);
						}

					}
					break;

					case StageType.EventDungeon_Normal:
					{
						SetFocusPanel(fcE_UI_Type.Slide_Hero_Panel, true, true);
						fcSingleton<fcNetManager>.Instance.m_packetHandler_Event.Packet_EventDungeonInfoListReq();
						fcSingleton<fcNetManager>.Instance.m_packetHandler_Event.Packet_EventDungeonDetailInfoReq(fcSingleton<fcPlayerInfo>.Instance.p_currentEventDungeonInfo._event_no);
						break;
					}
				}
			}			
		}
		else
		{
			SetFocusPanel(fcE_UI_Type.Slide_Hero_Panel, true, true);
		}

		// The shortcut is cleared after use so it affects only this entry into the scene.
		fcSingleton<fcPlayerInfo>.Instance.shortcutHeroStoryState = HeroStoryState.Count;
		fcSingleton<fcPlayerInfo>.Instance.shortcutHeroStoryKey = 0;

		bool isShowAttendance = false;
		fcSingleton<fcUserConfig>.Instance.GetUserConfig("SHOW_ATTENDANCE", ref isShowAttendance);

		if(isShowAttendance)
		{
			// The popup's argument is true unless the previous scene was the battle scene.
			fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Lobby_Attendance, fcSingleton<fcGameManager>.Instance.p_ePrevGameSceneType != fcE_GAME_SCENE_TYPE.BattleScene, fcE_Canvas_SortOrder.Popup );
		}
		else
		{
			if(fcSingleton<fcGameManager>.Instance.p_ePrevGameSceneType != fcE_GAME_SCENE_TYPE.BattleScene)
			{
				fcSingleton<fcUIManager>.Instance.ShowStageClearRewardNotice();
			}
		}
	}

	/// <summary>
	/// Does nothing unless the loading manager reports IsCloseUI; otherwise maps the type to its
	/// slide type, finds the panel of that type and returns it to its first tab.
	/// </summary>
	public void GoBackToTheFirstTab(fcE_UI_Type slideUIType)
	{
		if (fcUI_LoadingSceneManager.instance.IsCloseUI == false)
			return;

		fcE_UI_Type slideType = fcUIUtil.GetUIAttrSlideType(slideUIType);
		if(slideType != fcE_UI_Type.None)
		{
			PanelInfo panel = _panal_info_list.Find(item => { return item._panel.p_ui_type == slideType; });

			if(panel == null)
			{
				return;
			}

			panel._panel.FIrstTab();
		}	
	}

	public int GetMainPanelIndex()
	{
		// Index of the Hero panel, or -1 when none is loaded.
		return _panal_info_list.FindIndex(item => { return item._panel.p_ui_type == fcE_UI_Type.Slide_Hero_Panel; });
	}

	public bool IsFirstTab(int panelIndex)
	{
		// An index past the end counts as being on the first tab.
		if(_panal_info_list.Count > panelIndex)
		{
			return _panal_info_list[panelIndex]._panel.p_tab_index == 0;
		}

		return true;
	}

	/// <summary>
	/// True only when every panel reports loaded; an empty list gives true.
	/// </summary>
	public bool IsLoadComplete()
	{
		for(int i = 0; i < _panal_info_list.Count; i++)
		{
			if(_panal_info_list[i]._panel.p_isLoadComplete == false)
			{
				return false;
			}
		}

		return true;
	}
}

/*
 * Shows a three-tab popup for events, the event costume shop and the event dungeon, with lists
 * read from player info. A tab shows cached data when it was stamped within the last ten seconds
 * and no entry has passed its end time; otherwise it asks the server for a new list. Opening the
 * popup or a CheckTab message picks a tab, and _SetData turns its toggle on. The toggle listener
 * _OnHandle_Tab then either redraws from cache through RefreshItemList or sends a list request.
 * _BindFunction handles messages that switch tabs, redraw a list, stamp refresh times or request
 * fresh data; Update ticks only the current tab's group each frame.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class fcUI_ContentEventListPopup : fcUI_PopupBase
{
	/// <summary>
	/// Values arrive as the _sub_type of UI messages handled in _BindFunction.
	/// </summary>
	public enum fcE_Sub_Type
	{
		SwitchTab = 0,
		Refresh = 1,
		EventDungeon_Refresh = 2,
		Open_EventDungeon = 3,
		Refresh_BuyComplete_EventCostume = 4,
		RefreshByServerReq = 5,
		Refresh_EventDungeonCoinUI = 6,
		CheckTab = 7
	}

	[Serializable]
	public class TabData
	{
		public fcUIToggle _toggle;

		public Text _txt;

		public GameObject _goTag;

		public Text _txtTag;
	}

	/// <summary>
	/// The first three values index the tab, scroll and refresh-time arrays; Count means no tab is
	/// selected.
	/// </summary>
	public enum TabType
	{
		Event,
		CostumeShop,
		EventDungeon,
		Count
	}

	public enum EventState
	{
		Prev,
		Ing,
		EpisodeClear,
		End
	}

	/// <summary>
	/// Number of seconds a tab's refresh stamp counts as fresh in _OnHandle_Tab.
	/// </summary>
	private const float TAB_REFRESH_TIME_GAP = 10f;

	[SerializeField]
	private Text _txtTitle;

	[SerializeField]
	private fcUIButton _btnCover;

	[SerializeField]
	private fcUIButton _btnClose;

	[SerializeField]
	private RectTransform _tooltipAnchor;

	[SerializeField]
	private Text _txtCurTime;

	[SerializeField]
	private fcUI_ScrollRect _scrollRect;

	[SerializeField]
	private fcUI_ContentEventGroupItem _gridContentEventGroupItem;

	[SerializeField]
	private fcUI_EventCostumeShopGroupItem _gridEventCostumeShopGroupItem;

	[SerializeField]
	private fcUI_EventDungeonGroupItem _gridEventDungeonGroupItem;

	/// <summary>
	/// Set once a RefreshByServerReq message has been handled, so later ones are ignored until
	/// SwitchTab, Refresh or reopening clears it.
	/// </summary>
	private bool _isUpdateServerReq;

	[SerializeField]
	private fcUI_ContentEventListPopup.TabData[] _lstTab = new fcUI_ContentEventListPopup.TabData[3];

	[SerializeField]
	private GameObject[] _lstScrollObject = new GameObject[3];

	[SerializeField]
	private fcUI_ScrollRect[] _lstScrollRect = new fcUI_ScrollRect[3];

	[SerializeField]
	private GameObject[] _lstTag = new GameObject[3];

	private Text[] _lstTagTextCount = new Text[3];

	/// <summary>
	/// Last refresh stamp per tab. Unstamped entries hold the default DateTime, so their first
	/// check always counts as stale.
	/// </summary>
	private DateTime[] _lstRefreshTime = new DateTime[3];

	private string strCurTimeGetText = string.Empty;

	private fcUI_ContentEventListPopup.TabType _curTabType = fcUI_ContentEventListPopup.TabType.Count;

	public override fcE_UI_Type p_ui_type
	{
		get
		{
			return fcE_UI_Type.Popup_ContentsEventList;
		}
	}

	public fcUI_ContentEventListPopup()
	{
	}

	protected override void OnAwake()
	{
		if (_txtTitle)
		{
			_txtTitle.text = fcSingleton<fcGameText>.Instance.GetText("UI_ContentsEventTitle", true);
		}
		if (_btnCover)
		{
			_btnCover.onClick.AddListener(new UnityAction(_CloseWindow));
		}
		if (_btnClose)
		{
			_btnClose.onClick.AddListener(new UnityAction(_CloseWindow));
		}
		strCurTimeGetText = fcSingleton<fcGameText>.Instance.GetText("UI_ContentsEventCurTime", true);
		// Tab index i maps to TabType i. The local copy gives each lambda its own tab value, not a
		// shared loop variable.
		for (int i = 0; (i < 3); i = (i + 1))
		{
			if (_lstTab[i] != null && _lstTab[i]._toggle != null)
			{
				fcUI_ContentEventListPopup.TabType tabType = (fcUI_ContentEventListPopup.TabType)i;
				_lstTab[i]._toggle.onValueChanged.AddListener((bool isOn) => this._OnHandle_Tab(tabType, isOn));
				// The text key is built from the enum name, for example
				// UI_EventContentList_Toggle_CostumeShop for index 1.
				fcUIUtil.SetGameTextToChild(_lstTab[i]._toggle.gameObject, "Text", string.Format("UI_EventContentList_Toggle_{0}", tabType));
			}
		}
		fcUIUtil.SetActive(_txtCurTime, false);
	}

	protected override void _OpenUI(object param = null)
	{
		base._OpenUI(param);
		_isUpdateServerReq = false;
		// The open parameter must be a boxed TabType; Count asks for the event list without
		// choosing a tab.
		_curTabType = (fcUI_ContentEventListPopup.TabType)param;
		if (_curTabType < fcUI_ContentEventListPopup.TabType.Count)
		{
			// Stamps the requested tab, not the dungeon tab it may be redirected to below. When
			// Event is redirected, the dungeon tab stays unstamped and its first check sends a
			// dungeon list request.
			_lstRefreshTime[(int)_curTabType] = DateTime.Now;
		}
		// The Event tab is skipped when no event is in progress.
		if (_curTabType == fcUI_ContentEventListPopup.TabType.Event && fcSingleton<fcPlayerInfo>.Instance.p_eventsInProgressCount == 0)
		{
			_curTabType = fcUI_ContentEventListPopup.TabType.EventDungeon;
		}
		if (_curTabType != fcUI_ContentEventListPopup.TabType.Count)
		{
			_SetData(_curTabType);
		}
		else
		{
			fcSingleton<fcNetManager>.Instance.m_packetHandler_Event.Packet_EventContentsInfoListReq();
		}
	}

	private void _SetData(fcUI_ContentEventListPopup.TabType tabType)
	{
		// If the toggle is already on, assigning true again would not change its value, so the
		// handler is called directly. Otherwise the assignment goes through the listener added in
		// OnAwake.
		if (_lstTab[(int)tabType]._toggle.isOn)
		{
			_OnHandle_Tab(tabType, true);
		}
		else
		{
			_lstTab[(int)tabType]._toggle.isOn = true;
		}
		_SetTag();
	}

	/// <summary>
	/// Only the group belonging to the current tab gets GroupUpdate; with Count, none is updated.
	/// </summary>
	private void Update()
	{
		fcUI_ContentEventListPopup.TabType tabType = this._curTabType;
		if (tabType != fcUI_ContentEventListPopup.TabType.Event)
		{
			if (tabType != fcUI_ContentEventListPopup.TabType.CostumeShop)
			{
				if (tabType == fcUI_ContentEventListPopup.TabType.EventDungeon && this._gridEventDungeonGroupItem != null)
				{
					this._gridEventDungeonGroupItem.GroupUpdate();
				}
			}
			else if (this._gridEventCostumeShopGroupItem != null)
			{
				this._gridEventCostumeShopGroupItem.GroupUpdate();
			}
		}
		else if (this._gridContentEventGroupItem != null)
		{
			this._gridContentEventGroupItem.GroupUpdate();
		}
	}

	/// <summary>
	/// Sets each tab's badge from a count in player info. The costume shop count stays 0, so its
	/// badge is always hidden. The badge text is only written when the count is positive.
	/// </summary>
	private void _SetTag()
	{
		for (fcUI_ContentEventListPopup.TabType tabType = fcUI_ContentEventListPopup.TabType.Event; (int)tabType < (int)fcUI_ContentEventListPopup.TabType.Count; tabType = (fcUI_ContentEventListPopup.TabType)((int)tabType + 1))
		{
			int tagCount = 0;
			switch (tabType)
			{
				case fcUI_ContentEventListPopup.TabType.Event:
				{
					tagCount = fcSingleton<fcPlayerInfo>.Instance.p_eventsInProgressCount;
					break;
				}
				case fcUI_ContentEventListPopup.TabType.CostumeShop:
				{
					break;
				}
				case fcUI_ContentEventListPopup.TabType.EventDungeon:
				{
					tagCount = fcSingleton<fcPlayerInfo>.Instance.p_eventDungeonProgressCount;
					break;
				}
			}
			fcUIUtil.SetActive(_lstTab[(int)tabType]._goTag, (tagCount > 0));
			if (_lstTab[(int)tabType]._txtTag && tagCount > 0)
			{
				_lstTab[(int)tabType]._txtTag.text = tagCount.ToString();
			}
		}
	}

	protected override void _CloseWindow()
	{
		// Closes any open player tooltip together with the popup.
		fcUI_PlayerTooltip.p_instance.CloseTooltip(false);
		base._CloseWindow();
	}

	private void _OnHandle_Tab(fcUI_ContentEventListPopup.TabType tabType, bool isOn)
	{
		// A toggle turning off is ignored; only the newly selected tab acts.
		if (!isOn)
		{
			return;
		}
		this._curTabType = tabType;
		// Example: a tab stamped 8 seconds ago gives 8 <= 10 and takes the cache path. One stamped
		// 11 seconds ago falls through to the request path.
		if ((DateTime.Now - this._lstRefreshTime[(int)tabType]).TotalSeconds <= TAB_REFRESH_TIME_GAP)
		{
			switch (tabType)
			{
				case fcUI_ContentEventListPopup.TabType.Event:
				{
					if (!this.IsRefreshEvent())
					{
						// Redraws from cache without restamping, so the ten-second window still
						// runs from the previous stamp.
						this.RefreshItemList(this._curTabType, false);
					}
					else
					{
						fcSingleton<fcNetManager>.Instance.m_packetHandler_Event.Packet_EventContentsInfoListReq();
					}
					break;
				}
				case fcUI_ContentEventListPopup.TabType.CostumeShop:
				// The costume shop shares the event dungeon list, so both tabs check dungeon end
				// times.
				case fcUI_ContentEventListPopup.TabType.EventDungeon:
				{
					if (!this.IsRefreshEventDungeon())
					{
						this.RefreshItemList(this._curTabType, false);
					}
					else
					{
						fcSingleton<fcNetManager>.Instance.m_packetHandler_Event.Packet_EventDungeonInfoListReq();
					}
					break;
				}
			}
		}
		else
		{
			switch (tabType)
			{
				case fcUI_ContentEventListPopup.TabType.Event:
				{
					fcSingleton<fcNetManager>.Instance.m_packetHandler_Event.Packet_EventContentsInfoListReq();
					break;
				}
				case fcUI_ContentEventListPopup.TabType.CostumeShop:
				{
					// After the window has passed, the costume shop still reuses a non-empty,
					// unexpired dungeon list and restamps its time. An empty list counts as a
					// reason to ask the server.
					if (fcSingleton<fcPlayerInfo>.Instance.p_lstEventDungeon.Count != 0 && !this.IsRefreshEventDungeon())
					{
						this.RefreshItemList(this._curTabType, true);
					}
					else
					{
						fcSingleton<fcNetManager>.Instance.m_packetHandler_Event.Packet_EventDungeonInfoListReq();
					}
					break;
				}
				case fcUI_ContentEventListPopup.TabType.EventDungeon:
				{
					fcSingleton<fcNetManager>.Instance.m_packetHandler_Event.Packet_EventDungeonInfoListReq();
					break;
				}
			}
		}
	}

	/// <summary>
	/// Shows only the scroll object whose index equals the tab, fills that tab's group from player
	/// info, and optionally stamps _curTabType. Callers pass the current tab, so the stamp goes to
	/// the tab that was drawn.
	/// </summary>
	private void RefreshItemList(fcUI_ContentEventListPopup.TabType tabType, bool updateRefreshTime = false)
	{
		for (int i = 0; (i < 3); i = (i + 1))
		{
			fcUIUtil.SetActive(_lstScrollObject[i], (i == (int)tabType));
		}
		switch (tabType)
		{
			case fcUI_ContentEventListPopup.TabType.Event:
			{
				if (_gridContentEventGroupItem)
				{
					_gridContentEventGroupItem.RefreshContentsEventItem(_lstScrollRect[0], fcSingleton<fcPlayerInfo>.Instance.p_lstEventContents, _tooltipAnchor);
				}
				break;
			}
			case fcUI_ContentEventListPopup.TabType.CostumeShop:
			{
				if (_gridEventCostumeShopGroupItem)
				{
					_gridEventCostumeShopGroupItem.RefreshEventCostumeShopItem(_lstScrollRect[1], fcSingleton<fcPlayerInfo>.Instance.p_lstEventDungeon);
				}
				break;
			}
			case fcUI_ContentEventListPopup.TabType.EventDungeon:
			{
				if (_gridEventDungeonGroupItem)
				{
					_gridEventDungeonGroupItem.RefreshEventDungeonItem(_lstScrollRect[2], fcSingleton<fcPlayerInfo>.Instance.p_lstEventDungeon);
				}
				break;
			}
		}
		if (updateRefreshTime)
		{
			_lstRefreshTime[(int)_curTabType] = DateTime.Now;
		}
		_SetTag();
	}

	/// <summary>
	/// True when any event entry ended before the current server time; an empty list gives false.
	/// </summary>
	private bool IsRefreshEvent()
	{
		for (int i = 0; (i < fcSingleton<fcPlayerInfo>.Instance.p_lstEventContents.Count); i = (i + 1))
		{
			if (fcSingleton<fcPlayerInfo>.Instance.p_lstEventContents[i]._event_end_time < fcSingleton<fcPlayerInfo>.Instance.GetCurServerTime())
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Same end-time test as IsRefreshEvent, applied to the dungeon list that both the costume shop
	/// and dungeon tabs use.
	/// </summary>
	private bool IsRefreshEventDungeon()
	{
		for (int i = 0; (i < fcSingleton<fcPlayerInfo>.Instance.p_lstEventDungeon.Count); i = (i + 1))
		{
			if (fcSingleton<fcPlayerInfo>.Instance.p_lstEventDungeon[i]._event_end_time < fcSingleton<fcPlayerInfo>.Instance.GetCurServerTime())
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Closes the current tab's sub-popups before requesting its list again, so they do not stay
	/// open over data that is about to be replaced.
	/// </summary>
	private void RefreshByServerReq()
	{
		switch (_curTabType)
		{
			case fcUI_ContentEventListPopup.TabType.Event:
			{
				fcSingleton<fcNetManager>.Instance.m_packetHandler_Event.Packet_EventContentsInfoListReq();
				break;
			}
			case fcUI_ContentEventListPopup.TabType.CostumeShop:
			{
				fcSingleton<fcUIManager>.Instance.CloseWindow(fcE_UI_Type.Popup_EventCostumePurchasePopup);
				fcSingleton<fcNetManager>.Instance.m_packetHandler_Event.Packet_EventDungeonInfoListReq();
				break;
			}
			case fcUI_ContentEventListPopup.TabType.EventDungeon:
			{
				fcSingleton<fcUIManager>.Instance.CloseWindow(fcE_UI_Type.Popup_EventDungeonStagePopup);
				fcSingleton<fcUIManager>.Instance.CloseWindow(fcE_UI_Type.Popup_EventDungeonDeckSettingPopup);
				fcSingleton<fcNetManager>.Instance.m_packetHandler_Event.Packet_EventDungeonInfoListReq();
				break;
			}
		}
	}

	protected override void _BindFunction(fcUIMessage_Basic ui_info)
	{
		switch ((fcUI_ContentEventListPopup.fcE_Sub_Type)ui_info._sub_type)
		{
			case fcUI_ContentEventListPopup.fcE_Sub_Type.SwitchTab:
			{
				this._isUpdateServerReq = false;
				// _data_int1 carries the tab index, and _SetData runs the normal tab selection on
				// it.
				this._curTabType = (fcUI_ContentEventListPopup.TabType)ui_info._data_int1;
				this._SetData(this._curTabType);
				break;
			}
			case fcUI_ContentEventListPopup.fcE_Sub_Type.Refresh:
			{
				this._isUpdateServerReq = false;
				this._curTabType = (fcUI_ContentEventListPopup.TabType)ui_info._data_int1;
				// _data_bool1 chooses whether this redraw restamps the tab's refresh time.
				this.RefreshItemList(this._curTabType, ui_info._data_bool1);
				break;
			}
			case fcUI_ContentEventListPopup.fcE_Sub_Type.EventDungeon_Refresh:
			{
				// Redraws whichever tab is current, not a tab named in the message.
				this.RefreshItemList(this._curTabType, ui_info._data_bool1);
				break;
			}
			case fcUI_ContentEventListPopup.fcE_Sub_Type.Open_EventDungeon:
			{
				break;
			}
			case fcUI_ContentEventListPopup.fcE_Sub_Type.Refresh_BuyComplete_EventCostume:
			{
				if (this._gridEventCostumeShopGroupItem)
				{
					this._gridEventCostumeShopGroupItem.CheckComplete();
				}
				break;
			}
			case fcUI_ContentEventListPopup.fcE_Sub_Type.RefreshByServerReq:
			{
				// Only the first such message acts. Later ones do nothing until _isUpdateServerReq
				// is cleared again.
				if (!this._isUpdateServerReq)
				{
					this._isUpdateServerReq = true;
					this._SetTag();
					this.RefreshByServerReq();
				}
				break;
			}
			case fcUI_ContentEventListPopup.fcE_Sub_Type.Refresh_EventDungeonCoinUI:
			{
				// Coin display is only updated while the dungeon tab is showing.
				if (this._curTabType != fcUI_ContentEventListPopup.TabType.EventDungeon)
				{
					break;
				}
				if (this._gridEventDungeonGroupItem)
				{
					this._gridEventDungeonGroupItem.UpdateCoin();
				}
				break;
			}
			case fcUI_ContentEventListPopup.fcE_Sub_Type.CheckTab:
			{
				// Repeats the tab choice made at the end of _OpenUI, without stamping a refresh
				// time.
				if (this._curTabType == fcUI_ContentEventListPopup.TabType.Event && fcSingleton<fcPlayerInfo>.Instance.p_eventsInProgressCount == 0)
				{
					this._curTabType = fcUI_ContentEventListPopup.TabType.EventDungeon;
				}
				if (this._curTabType != fcUI_ContentEventListPopup.TabType.Count)
				{
					this._SetData(this._curTabType);
				}
				else
				{
					fcSingleton<fcNetManager>.Instance.m_packetHandler_Event.Packet_EventContentsInfoListReq();
				}
				break;
			}
		}
	}
}

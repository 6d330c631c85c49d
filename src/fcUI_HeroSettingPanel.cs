using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

/// <summary>
/// FcUI heropanel.
/// </summary>
public class fcUI_HeroSettingPanel : fcUIBase, fcUI_ISubPanel
{
	/// <summary>
	/// Each member names one kind of UI message handled in _BindFunction, which casts the incoming
	/// integer _sub_type to this enum. Members take their default position values, so inserting or
	/// reordering them changes which case a given integer reaches.
	/// </summary>
	public enum fcE_Sub_Type
	{
		ChangePartySlot,
		ResetScrollMovePosition,
		Refresh,
		RestoreDeck,
		SetRestoreDeck,
		Cancel_PartyDeck,
		OpenHeroSelectMenu,
		CloseHeroSelectMenu,
		SetActive,
		SaveCostDeck,
		OpenFromShortCutSet,
		SetFocusChild,
		SetScrollPanelSize,
	}

	/// <summary>
	/// Read from _data_int1 of an OpenHeroSelectMenu message. OwnHero and NotOwnHero choose which
	/// hero group opens the item menu and may widen the scroll margin. PartyHero sends the request
	/// to the in-scroll party deck instead.
	/// </summary>
	public enum fcE_HeroOpenMenu_Type
	{
		OwnHero,
		NotOwnHero,
		PartyHero,
	}
	
	#region local section
	[SerializeField]
	private fcUI_HeroScrollRect		_scrollRectHero				= null;
	/// <summary>
	/// The party deck shown inside the scroll content. Its heroDeckIndex decides which deck every
	/// edit, snapshot and list rebuild in this class works on.
	/// </summary>
	private fcUI_HeroPartyDeck		_heroPartyDeck				= null;
	/// <summary>
	/// The second deck instance, parented to the scroll rect itself rather than its content.
	/// SetActiveHeroPartyDeckPopup shows either this one or _heroPartyDeck, never both.
	/// </summary>
	private fcUI_HeroPartyDeck		_heroPartyDeckPopup			= null;
	private fcUI_HeroGroupItem		_ownedHeroGroupItem			= null;
	private fcUI_HeroGroupItem		_notownedHeroGroupItem		= null;

	/// <summary>
	/// True while a chosen hero is waiting to be placed. OnClickPartyDeckSlot only places a hero
	/// while this is set, and OnClickPartyDeck skips its menu toggling while it is set.
	/// </summary>
	private bool					_isPartySelectMode			= false;

	private	string					_heroDragItemName			= AssetName.Prefab.HERO_SETTING_ITEM;
	[SerializeField]
	private CanvasGroup				_canvasGroup				= null;
	[SerializeField]
	private Canvas					_canvasDragHeroItemAnchor	= null;
	/// <summary>
	/// A single floating copy of a hero item under the drag anchor canvas. It follows the pointer
	/// during a drag, and OnHandler_EndDrag tests its rect for overlap.
	/// </summary>
	private fcUI_HeroSettingItem	_heroDragitem				= null;

	/// <summary>
	/// Owned heroes that pass every filter and are not already in the current deck.
	/// UpdateHeroDragList rebuilds it and passes it to the owned group.
	/// </summary>
	private List<HeroInfo>			lstHero						= new List<HeroInfo>();
	/// <summary>
	/// Heroes shown in the guidebook that the player does not own and that pass the rarity and
	/// class filters. UpdateHeroDragList fills it for the not-owned group.
	/// </summary>
	private List<fcDataInfoCharacterBase> lstCharacterBase        = new List<fcDataInfoCharacterBase>();

	private int ownHeroCount;
	private int notOwnHeroCount;

	/// <summary>
	/// One hero_no array per deck type, with 0 for an empty slot. _SetBeforeHandRestoreDeck fills
	/// it on each refresh, and a RestoreDeck message writes it back into the player's deck info.
	/// </summary>
	private ulong[][]				_restoreHeroDeck			= new ulong[(int)HeroDeckType.Count][];		// 되돌리기 용 파티 덱			(취소)
	/// <summary>
	/// Baseline of each deck as it stood before the first edit in a session. SaveHeroDeck fills it
	/// and _checkDeckChange compares the live deck against it.
	/// </summary>
	private ulong[][]				_tempHeroDeck				= new ulong[(int)HeroDeckType.Count][];		// 임시 저장용 파티 덱			(완료)
	/// <summary>
	/// Marks that a deck's baseline was taken. It stops SaveHeroDeck from overwriting the baseline
	/// on later edits, and _checkDeckChange clears it when it reads the baseline.
	/// </summary>
	private bool[]					_isSaveHeroDeck				= new bool[(int)HeroDeckType.Count];

	/// <summary>
	/// One on/off value per rarity, indexed by the enum's integer value, where 1 means shown.
	/// IsCheckShowHeroRarity rejects values at or below None and at or above 5 before indexing.
	/// </summary>
	private int[]					_filterHeroRarity			= new int[5];
	/// <summary>
	/// 0 shows every hero. Any value above 0 keeps only owned heroes for which
	/// IsEquipmentByEquipHero returns true, and it has no effect on the not-owned list.
	/// </summary>
	private int						_filterHeroEquipped			= 0;
	private int[]					_filterHeroClass			= new int[7];
	/// <summary>
	/// Set by an OpenFromShortCutSet message and cleared by the next _OpenUI. While set, _OpenUI
	/// refreshes locally instead of requesting the guild battle deck.
	/// </summary>
	private bool					_openFromshortcut			= false;

	/// <summary>
	/// Base bottom margin of the scroll content. _SetPanelSizeByOpenMenu adds the overflow of an
	/// open menu on top of it.
	/// </summary>
	private const float				SIZEGAP_SCROLLY				= 135f;
	#endregion

	#region System
	public override fcE_UI_Type p_ui_type { get { return fcE_UI_Type.Slide_Hero_List; } }
	/// <summary>
	/// Gets the hero party deck.
	/// </summary>
	/// <value>The hero party deck.</value>
	public fcUI_HeroPartyDeck heroPartyDeck { get { return _heroPartyDeck; } }

	/// <summary>
	/// Order matters here: the deck buffers come first, then the groups and decks created under
	/// _scrollRectHero, then the toggles of the new main deck are wired, and the drag copy is
	/// created last. _scrollRectHero must already be assigned.
	/// </summary>
	protected override void _OnAwake ()
	{
		base._OnAwake ();

		// Create Window sorting Order가 zOrder이므로 Create시에 보이고 싶은 순서로 Create
		for (int i = 0; i < (int)HeroDeckType.Count; ++ i)
		{
			// Adventure, Arena, WorldBoss and GuildBattle get 10 slots and every other type gets
			// 5. SaveHeroDeck and _checkDeckChange index these buffers up to the length of the
			// matching deckInfo array, so each buffer must be at least that long.
			if (i == (int)HeroDeckType.Adventure)
			{
				_tempHeroDeck[i]		= new ulong[10];
				_restoreHeroDeck[i]		= new ulong[10];
			}
			else if (i == (int)HeroDeckType.Arena)
			{
				_tempHeroDeck[i]		= new ulong[10];
				_restoreHeroDeck[i]		= new ulong[10];
			}
			else if (i == (int)HeroDeckType.WorldBoss)
			{
				_tempHeroDeck[i]		= new ulong[10];
				_restoreHeroDeck[i]		= new ulong[10];
			}
			else if (i == (int)HeroDeckType.GuildBattle)
			{
				_tempHeroDeck[i]		= new ulong[10];
				_restoreHeroDeck[i]		= new ulong[10];
			}
			else
			{
				// 5가지의 타입으로 인한 5칸 슬롯이지만 5번째 타입은 레벨에 따른 잠금 슬롯이 존재한다.
				_tempHeroDeck[i]		= new ulong[5];
				_restoreHeroDeck[i]		= new ulong[5];
			}
			// Start with no baseline, so the first edit of each deck takes a snapshot.
			_isSaveHeroDeck[i]		= false;
		}

		GameObject prefab;
		prefab	= fcResourceManager.LoadPrefab("UX_HeroGroupItem");
		// Both groups come from the same prefab and differ only in their title key. The owned
		// group is moved to the end of the sibling order.
		CreateHeroGroupItem(prefab, ref _ownedHeroGroupItem, "UI_HeroTab_OwnedHero");
		CreateHeroGroupItem(prefab, ref _notownedHeroGroupItem, "UI_HeroTab_NotownedHero");
		_ownedHeroGroupItem.rectTransform.SetAsLastSibling();

		prefab	= fcResourceManager.LoadPrefab("UX_Hero_Top_PartySelect");

		// The main deck sits at the content origin and scrolls with the list. The popup is
		// parented to the scroll rect at a fixed offset, so it stays put while the content
		// scrolls. It is created hidden because isPopup is true.
		CreatePartyDeckItem(prefab, ref _heroPartyDeck, _scrollRectHero.content, Vector3.zero);
		CreatePartyDeckItem(prefab, ref _heroPartyDeckPopup, _scrollRectHero.transform, new Vector3(0, 504.5f, 0), true);


		_scrollRectHero.heroPartyDeck	= _heroPartyDeck;
		_scrollRectHero.AddGroupItem(_ownedHeroGroupItem);
		_scrollRectHero.AddGroupItem(_notownedHeroGroupItem);

		if(_ownedHeroGroupItem != null)
		{
			_ownedHeroGroupItem.TitleLabel	= fcSingleton<fcGameText>.Instance.GetText("UI_HeroTab_OwnedHero");
		}
		if(_notownedHeroGroupItem != null)
		{
			_notownedHeroGroupItem.TitleLabel = fcSingleton<fcGameText>.Instance.GetText("UI_HeroTab_NotownedHero");
		}
		// Filters are reset before the toggles are wired, so each toggle's initial isOn reflects
		// the all-on state.
		_ResetFilter();
		
		if (_heroPartyDeck != null)
		{
			// 토글 별 필터 적용
			for (int i = 0; i < _filterHeroRarity.Length; ++ i)
			{
				// The enum value is copied into a per-iteration local, so each listener closure
				// keeps its own rarity instead of sharing the loop variable.
				HERO_RARITY_TYPE heroRarity = (HERO_RARITY_TYPE)i;
				fcUIToggle toggle			= _heroPartyDeck.p_lstFilter_HeroRarity[i];
				if (toggle == null)	{ continue; }	// 토글이 없으면 스킵

				// isOn is assigned before AddListener, so this initial assignment cannot trigger
				// OnToggleHeroRarityFilter.
				toggle.isOn					= _filterHeroRarity[i] == 1;
				toggle.onValueChanged.AddListener((isOn)=>
				{
					OnToggleHeroRarityFilter(heroRarity, isOn);
				});
			}
			{
				if(_heroPartyDeck.p_filter_HeroEquip)
				{
					_heroPartyDeck.p_filter_HeroEquip.isOn			= _filterHeroEquipped == 1;
					_heroPartyDeck.p_filter_HeroEquip.onValueChanged.AddListener((isOn)=>{	OnToggleHeroEquippedFilter(isOn);	});
				}
				
				
			}

			for (int i = 0; i < _filterHeroClass.Length; ++ i)
			{
				// Same closure-safe copy as the rarity loop, applied to the class toggles.
				fcE_HERO_CLASS heroClass	= (fcE_HERO_CLASS)i;
				fcUIToggle toggle			= _heroPartyDeck.p_lstFilter_HeroClass[i];
				if (toggle == null)	{ continue; }	// 토글이 없으면 스킵

				toggle.isOn					= _filterHeroClass[i] == 1;
				toggle.onValueChanged.AddListener((isOn)=>
				{
					OnToggleHeroClassFilter(heroClass, isOn);
				});
			}
		}

		prefab								= fcResourceManager.LoadPrefab(AssetName.Prefab.HERO_SETTING_ITEM);
		GameObject	obj						= null;
		// The drag copy is instantiated under the drag anchor canvas, which Start later hides and
		// gives its own sorting order.
		fcUIUtil.CreateUIInstanceObject(out obj, prefab, _canvasDragHeroItemAnchor.gameObject, string.Empty);
		_heroDragitem = obj.GetComponent<fcUI_HeroSettingItem>();
		
		_scrollRectHero.SetHeroSettingParent(this);
		// The anchor is moved to the end of the sibling order so the dragged copy draws after the
		// other children.
		_canvasDragHeroItemAnchor.transform.SetAsLastSibling();
	}

	/// <summary>
	/// Each sync event is routed to a handler here. HeroPanel_Click_Hero_PartyDeckSlot reaches
	/// OnChangedPartyDeckType, and HeroPanel_Click_Hero_ChangePartyDeckType reaches
	/// OnClickPartyDeckSlot. Go by these pairings, not by the names.
	/// </summary>
	protected override void Inner_Bind()
	{
		base.Inner_Bind();
		Bind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.HeroPanel_Click_Hero_PartyDeckSlot, OnChangedPartyDeckType);
		Bind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.HeroPanel_Click_Hero_ChangePartyDeckType, OnClickPartyDeckSlot);
		Bind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.HeroPanel_Toggle_PartyDeck, OnTogglePartyDeck);
		Bind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.HeroPanel_Toggle_PartyDeck_GuildBattleDelay, OnToggleDelayGuildBattlePartyDeck);

		Bind<fcSyncSendInfo_HeroItem_Click>(fcE_SyncSpecific.HeroPanel_Click_Hero, OnHandleSelectedHero);
		Bind<fcSyncSendInfo_HeroItem_Click>(fcE_SyncSpecific.HeroPanel_OpenMenu_Hero, OnHandleClickedHeroMenu);

		Bind<fcSyncSendInfo_HeroItem_Click>(fcE_SyncSpecific.HeroPanel_Click_PartyHero, OnClickPartyDeck);
		Bind<fcSyncSendInfo_HeroItem_Click>(fcE_SyncSpecific.HeroPanel_OpenMenu_PartyHero, OnHandleClickedPartyHeroMenu);
	}

	protected override void Inner_UnBind()
	{
		// Must remove exactly the event and handler pairs added in Inner_Bind.
		base.Inner_UnBind();
		UnBind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.HeroPanel_Click_Hero_PartyDeckSlot, OnChangedPartyDeckType);
		UnBind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.HeroPanel_Click_Hero_ChangePartyDeckType, OnClickPartyDeckSlot);
		UnBind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.HeroPanel_Toggle_PartyDeck, OnTogglePartyDeck);
		UnBind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.HeroPanel_Toggle_PartyDeck_GuildBattleDelay, OnToggleDelayGuildBattlePartyDeck);

		UnBind<fcSyncSendInfo_HeroItem_Click>(fcE_SyncSpecific.HeroPanel_Click_Hero, OnHandleSelectedHero);
		UnBind<fcSyncSendInfo_HeroItem_Click>(fcE_SyncSpecific.HeroPanel_OpenMenu_Hero, OnHandleClickedHeroMenu);

		UnBind<fcSyncSendInfo_HeroItem_Click>(fcE_SyncSpecific.HeroPanel_Click_PartyHero, OnClickPartyDeck);
		UnBind<fcSyncSendInfo_HeroItem_Click>(fcE_SyncSpecific.HeroPanel_OpenMenu_PartyHero, OnHandleClickedPartyHeroMenu);
	}

	/// <summary>
	/// Builds the hero lists with preload on, then runs the deck updates and the select-mode setup
	/// one frame later. It ends by giving the drag anchor its own sorting order and hiding it.
	/// </summary>
	private IEnumerator Start	()
	{
		UpdateHeroDragList(true, true);
		yield return null;
		
		_heroPartyDeck.UpdateDeckInfo(true);
		_heroPartyDeckPopup.UpdateDeckInfo(true);

		if(_isPartySelectMode == true)
		{
			SetPartySelectMode(true);
		}
		_heroPartyDeck.SetPartySelectMode(_isPartySelectMode);
		_canvasDragHeroItemAnchor.overrideSorting	= true;
		// overrideSorting lets the drag anchor use this fixed order instead of inheriting the
		// parent canvas order.
		_canvasDragHeroItemAnchor.sortingOrder		= 405;
		fcUIUtil.SetActive(_canvasDragHeroItemAnchor.gameObject, false);
	}
	protected override void _OpenUI(object param)
    {
		// While the tutorial runs, all filters are switched back on before the panel opens.
		if(fcSingleton<fcTutorialManager>.Instance.p_is_run)
		{
			_ResetFilter();
		}
		
		base._OpenUI(param);

		// With the guild battle deck selected, and the panel not opened from a shortcut, the deck
		// is requested from the server and no local refresh happens here. The shortcut flag is
		// cleared afterwards either way.
		if(_heroPartyDeck.heroDeckIndex == (int)HeroDeckType.GuildBattle
			&& _openFromshortcut == false)
		{
			fcSingleton<fcNetManager>.Instance.m_packetHandler_GuildBattle.GetGuildBattleDeckInfoReq();
		}
		else
		{
			_RefreshHeroSettingPanel(true);
		}
		_openFromshortcut = false;
		
		SetActiveAlpha(true);

		// Both the filter and the big-deck view of the main deck are told to close on every open.
		if(_heroPartyDeck)
		{
			_heroPartyDeck.OnHandle_OpenFilter(false, true);
			_heroPartyDeck.OnHandle_OpenBigDeck(false, true);
		}
	}
	
	private void _SetBeforeHandRestoreDeck()
	{
		// Decks whose buffer was never allocated are skipped.
		for (int i = 0; i < _restoreHeroDeck.Length; ++ i)
		{
			if (_restoreHeroDeck[i] == null) { continue; }
			_SetBeforeHandRestoreDeck(i);
		}
	}

	private void _SetBeforeHandRestoreDeck(int index)
	{
		// When deckInfo has no entry for this index, info is null and every restore slot becomes
		// 0. A deck shorter than the buffer, for example 5 entries against 10 slots, zero-fills
		// slots 5 to 9.
		HeroInfo[] info = (fcSingleton<fcPlayerInfo>.Instance.deckInfo.Length > index) ? fcSingleton<fcPlayerInfo>.Instance.deckInfo[index] : null;
		for (int i = 0; i < _restoreHeroDeck[index].Length; ++ i)
		{
			if (info != null && info.Length > i)
			{
				_restoreHeroDeck[index][i]	= info[i] == null ? 0 : info[i].hero_no;
			}
			else
			{
				_restoreHeroDeck[index][i]	= 0;
			}
		}
	}

	private void _RestoreDeck(int index)
	{
		// Returns without change when either array lacks this deck index. Only slots that exist in
		// both arrays are written.
		if (_restoreHeroDeck.Length <= index || fcSingleton<fcPlayerInfo>.Instance.deckInfo.Length <= index)	{ return; }
		for (int i = 0; i < _restoreHeroDeck[index].Length; ++ i)
		{
			if (_restoreHeroDeck[index].Length > i && fcSingleton<fcPlayerInfo>.Instance.deckInfo[index].Length > i)
			{
				// Each saved hero_no is turned back into a HeroInfo through GetHeroInfo, so the
				// live deck gets the snapshot's heroes again.
				fcSingleton<fcPlayerInfo>.Instance.deckInfo[index][i]	= fcSingleton<fcPlayerInfo>.Instance.GetHeroInfo(_restoreHeroDeck[index][i]);
			}
		}
	}

	/// <summary>
	/// Leaves select mode first, then closes every hero-group menu, every party-deck menu and the
	/// deck popup.
	/// </summary>
	public void UpdateHeroDeck()
	{
		if(_isPartySelectMode)	{ SetPartySelectMode(false); }
		CancelMenuAndPopup();
	}

	public void CancelMenuAndPopup()
	{
		// No list item equals null, so every item in both groups and in the party deck is closed.
		CheckHeroGroupMenuClose(null);
		CheckPartyDeckMenuClose(null);
		SetActiveHeroPartyDeckPopup(false);
	}

	private void _RefreshHeroSettingPanel(bool isUpdateScroll = true)
	{
		// Selection is cleared before the lists are rebuilt, and the restore snapshot is taken
		// after the deck view is updated, so it records the deck as it now stands.
		ResetSelectHero();
		UpdateHeroDragList(isUpdateScroll, false);
		UpdatePartyDeck(isUpdateScroll);
		_SetBeforeHandRestoreDeck();
		fcUIUtil.SetActive(_canvasDragHeroItemAnchor.gameObject, false);
		CloseItemMenu();
	}

	public void UpdatePartyDeck(bool isUpdate)
	{
		_heroPartyDeck.UpdateDeckInfo(isUpdate);
	}

	private void SetHeroGroupPosition(fcUI_HeroGroupItem groupitem, int count, bool isUpdateGroupItem)
	{
		// Hidden groups are not resized. Their counts are still kept for the next size pass.
		if (groupitem != null && groupitem.gameObject.activeInHierarchy == true)
		{
			_scrollRectHero.UpdateContentObjectSize(groupitem, count, 0.5f, isUpdateGroupItem);
		}
	}

	private void UpdateHeroDragList(bool resetPosition = true, bool isPreload = false)
	{
		// heromanager에는 dictionary로 보유하기에 sort할 수 없기에 list로 복제 후 사용
		List<HeroInfo> orgCharacters	= new List<HeroInfo>(fcSingleton<fcPlayerInfo>.Instance.dicHeroList.Values);

		lstHero.Clear();
        lstCharacterBase.Clear();
        for (int i = 0; i < orgCharacters.Count; ++i)
		{
			HeroInfo hero_info = orgCharacters[i];
			// 이미 파티덱에 들어가있는 애들이면 수동타입이여도 포함시키지 않는다, listHero에 포함시키지 않는다.
			if(fcSingleton<fcPlayerInfo>.Instance.IsSelectedHeroDeck(_heroPartyDeck.heroDeckIndex, hero_info.hero_no)) { continue; }

			fcDataInfoHero hero_data		= fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>(hero_info.hero_key, fcE_DATAINFO_TYPE.Hero);
			if (hero_data == null)	{ continue; }
			if (IsCheckShowHeroRarity(hero_data._heroRarity)	== false)					{ continue; }
			// The equipment check runs only when the equipment filter is on.
			if (_filterHeroEquipped	> 0)
			{
				bool isIncludeEquipment	= fcSingleton<fcPlayerInfo>.Instance.IsEquipmentByEquipHero(hero_info.hero_no);
				if (isIncludeEquipment	== false)										{ continue; }
			}
			if (isCheckShowheroClass(hero_data._heroClass)		== false)				{ continue; }

			lstHero.Add(hero_info);
        }

        // Walks the hero data table in its own order. heroListIdx moves forward only when the next
        // owned hero's key matches the current entry. An owned hero that is not matched here is
        // still skipped in the else branch by the GetHeroInfoByKey check, so the not-owned list
        // holds only unowned heroes whatever the order.
        int heroListIdx                             = 0;
        List<fcDataInfoBase> orgData	            = new List<fcDataInfoBase>(fcSingleton<fcDataManager>.Instance._data_list[(int)fcE_DATAINFO_TYPE.Hero].Values);
        for (int i = 0; i < orgData.Count; ++i)
        {
            if(lstHero.Count > heroListIdx && lstHero[heroListIdx].hero_key == orgData[i]._key)
            {
                heroListIdx++;
            }
            else
            {
                fcDataInfoHero dataInfo = orgData[i] as fcDataInfoHero;
                // Entries that are not hero data, or that are hidden from the guidebook, are left
                // out.
                if(dataInfo == null || dataInfo._isShowGuideBook == false) { continue; }
                // 보유한 애들은 패스
                if(fcSingleton<fcPlayerInfo>.Instance.GetHeroInfoByKey(orgData[i]._key) != null) { continue; }
                fcDataInfoCharacterBase dataInfoCharacterBase = orgData[i] as fcDataInfoCharacterBase;
                if(IsCheckShowHeroRarity(dataInfoCharacterBase._heroRarity) == false) { continue; }
                if(isCheckShowheroClass(dataInfoCharacterBase._heroClass) == false) { continue; }
                lstCharacterBase.Add(dataInfoCharacterBase);
            }
        }

		// Scrolling back to the start is optional, so slot placements can rebuild the list without
		// moving the view.
		if (resetPosition == true)
		{
			ResetScrollMovePosition();
		}

		_ownedHeroGroupItem.RefreshHeroInfoOwned(lstHero, fcUI_Define.UI_HeroGroupItem.OwnedType.Normal, _scrollRectHero, false, isPreload);
        _notownedHeroGroupItem.RefreshHeroInfoNotOwned(lstCharacterBase, null, false, _scrollRectHero, isPreload);
		// The counts are kept so later size passes can resize the groups without rebuilding the
		// lists.
		ownHeroCount								= lstHero.Count;
		notOwnHeroCount								= lstCharacterBase.Count;
		// 스크롤 사이즈 조절
		_SetPanelSizeByOpenMenu(false, 0f, true);
	}

	/// <summary>
	/// The margin is SIZEGAP_SCROLLY when closed and menuHeight plus SIZEGAP_SCROLLY when a menu is
	/// open. For example, a 200 overflow gives 335 and closed gives 135. Both groups are then
	/// resized with the stored counts.
	/// </summary>
	private void _SetPanelSizeByOpenMenu(bool isMenuOpen, float menuHeight, bool isUpdateGroupItem = true)
	{
		if (_scrollRectHero != null)
		{
			_scrollRectHero.contentMarginHeight	= isMenuOpen ? (menuHeight + SIZEGAP_SCROLLY) : SIZEGAP_SCROLLY;
			SetHeroGroupPosition(_ownedHeroGroupItem, ownHeroCount, isUpdateGroupItem);
			SetHeroGroupPosition(_notownedHeroGroupItem, notOwnHeroCount, isUpdateGroupItem);
		}
	}

	private void CreateHeroGroupItem(GameObject prefab, ref fcUI_HeroGroupItem groupItem, string textkey)
	{ 
		// The new group goes under the scroll content at the origin. Its minimum width is the
		// content width minus 10, which matches its 10-unit left padding.
		GameObject obj					= Instantiate(prefab);
		obj.transform.SetParent(_scrollRectHero.content);
		obj.transform.localPosition		= Vector3.zero;
		obj.transform.localScale		= Vector3.one;
		groupItem						= obj.GetComponent<fcUI_HeroGroupItem>();
		groupItem.TitleLabel			= fcSingleton<fcGameText>.Instance.GetText(textkey);
		groupItem.minimumSize			= new Vector2(_scrollRectHero.defaultContentSize.x - 10f, 0);
		groupItem.rectOffset.left		= 10;		
		groupItem.heroDragItemName		= _heroDragItemName;
	}

	private void CreatePartyDeckItem(GameObject prefab, ref fcUI_HeroPartyDeck partyDeck, Transform Parent, Vector3 pos, bool isPopup = false)
	{
		GameObject obj					= Instantiate(prefab);
		obj.transform.SetParent(Parent);
		obj.transform.localPosition		= pos;
		obj.transform.localScale		= Vector3.one;
		partyDeck						= obj.GetComponent<fcUI_HeroPartyDeck>();
		// Only the non-popup deck starts active. The popup starts hidden with its filter hidden.
		partyDeck.isPopup				= isPopup;
		partyDeck.gameObject.SetActive(isPopup == false);
		if(isPopup)
		{
			partyDeck.HideFilter();
			// 새로 생성된 팝업에 효과 추가
			fcUI_ActionOpenWindow actionopenWnd	= _heroPartyDeckPopup.gameObject.AddComponent<fcUI_ActionOpenWindow>();
			actionopenWnd._animationSpeed		= 6f;
			actionopenWnd._isAlphaAnimation		= true;
			actionopenWnd._isAnimationScaleX	= true;
			actionopenWnd._isAnimationScaleY	= false;
		}
	}

	/// <summary>
	/// A rarity is shown only if it lies inside the array and is not None or lower, and its entry
	/// is 1. For example, value 2 with _filterHeroRarity[2] == 1 passes, while any value of 5 or
	/// more fails.
	/// </summary>
	private bool IsCheckShowHeroRarity(HERO_RARITY_TYPE rarity)
	{
		if (rarity <= HERO_RARITY_TYPE.None
			|| (int)rarity >= _filterHeroRarity.Length)		{ return false; }
		return _filterHeroRarity[(int)rarity]	== 1;
	}

	private bool isCheckShowheroClass(fcE_HERO_CLASS hero_class)
	{
		// Same rule as the rarity check, applied to the 7-entry class array.
		if (hero_class <= fcE_HERO_CLASS.None
			|| (int)hero_class >= _filterHeroClass.Length)	{ return false; }
		return _filterHeroClass[(int)hero_class]	== 1;
	}

	// 선택되었던 영웅을 최소화하거나 파티덱에 배치
	private void OnClickSelectedHero()
	{
		// In select mode a click only cancels the selection. Otherwise a null item is sent to both
		// click handlers, which closes every hero menu and every party-deck menu.
		if(_isPartySelectMode)
		{
			SetPartySelectMode(false);
		}
		else
		{
			OnHandleSelectedHero(new fcSyncSendInfo_HeroItem_Click(fcE_SyncSpecific.HeroPanel_Click_Hero, string.Empty, null));
			OnClickPartyDeck(new fcSyncSendInfo_HeroItem_Click(fcE_SyncSpecific.HeroPanel_Click_PartyHero, string.Empty, null));
		}
	}

	private void OnDraggingSelectedHero(PointerEventData eventData)
	{
		// The focus effect follows the pointer only while a hero is waiting to be placed.
		if(_isPartySelectMode)
		{
			_heroPartyDeck.UpdateFocusEffect(eventData);
		}
	}
	
	private void OnEndDragSelectedHero(PointerEventData eventData)
	{
		if(_isPartySelectMode)
		{
			// 10 is treated as "no slot hit". The slot is looked up on whichever deck is visible,
			// and a hit places the selected hero there. The focus effect and the popup are cleared
			// in every case.
			int heroPartyIndex = 10;
			if(_heroPartyDeckPopup.IsActiveSelf)
			{
				heroPartyIndex = _heroPartyDeckPopup.GetPartySlotIndex(eventData.pointerCurrentRaycast.gameObject);
			}
			else
			{
				heroPartyIndex = _heroPartyDeck.GetPartySlotIndex(eventData.pointerCurrentRaycast.gameObject);
			}
			if(heroPartyIndex != 10)
			{
				OnClickPartyDeckSlot(heroPartyIndex);
				_heroPartyDeck.UpdateDeckInfo(false);
			}
			_heroPartyDeck.UpdateFocusEffect(null);
			SetActiveHeroPartyDeckPopup(false);
		}
	}

	// 선택된 영웅은 다른 그룹에 메뉴가 열려있으면 닫는다.
	private bool CheckHeroGroupMenuClose(fcUI_HeroSettingItem dragInfo)
	{
		// Closes every item except dragInfo. A match in the owned group returns true and turns
		// select mode on, which also snapshots the deck. A match in the not-owned group turns
		// select mode off. With null, every item is closed and select mode is left unchanged.
		bool found = false;
		if (_ownedHeroGroupItem != null)
		{
			for (int i = 0; i < _ownedHeroGroupItem.lstHeroDragInfo.Count; ++ i)
			{
				if (_ownedHeroGroupItem.lstHeroDragInfo[i] != dragInfo)
				{
					_ownedHeroGroupItem.lstHeroDragInfo[i].Notify_Active(false);
				}
				else
				{
					found				= true;
					SetPartySelectMode(found);					
				}
			}
		}
		if (_notownedHeroGroupItem != null)
		{
			for (int i = 0; i < _notownedHeroGroupItem.lstHeroDragInfo.Count; ++ i)
			{
				if (_notownedHeroGroupItem.lstHeroDragInfo[i] != dragInfo)
				{
					_notownedHeroGroupItem.lstHeroDragInfo[i].Notify_Active(false);
				}
				else
				{
					SetPartySelectMode(false);
				}
			}
		}
		return found;
	}

	// 선택된 영웅은 파티에 영웅이 선택되어 있으면 닫는다.
	private void CheckPartyDeckMenuClose(fcUI_HeroSettingItem draginfo)
	{
		// Closes the menu of every party-deck item except draginfo. Passing null closes all of
		// them.
		if(heroPartyDeck)
		{	
			for (int i = 0; i < heroPartyDeck.lstHeroDeck.Count; ++ i)
			{
				if (heroPartyDeck.lstHeroDeck[i] != draginfo)
				{
					heroPartyDeck.lstHeroDeck[i].CloseMenu();
				}
			}
		}
	}
    #endregion
    
    #region 선택된 영웅

    /// <summary>
    /// 영웅을 선택한경우(펼친 메뉴가 있는 경우에는 닫기)
    /// </summary>
    /// <param name="dragInfo"></param>
    private void OnHandleSelectedHero(fcSyncSendInfo_HeroItem_Click send_info)
	{
		// Unpacks the sync message and forwards its drag item.
		OnHandleSelectedHero(send_info.dragItem);
	}

	/// <summary>
	/// 영웅을 선택한경우(펼친 메뉴가 있는 경우에는 닫기)
	/// </summary>
	/// <param name="dragInfo"></param>
	private void OnHandleSelectedHero(fcUI_HeroSettingItem dragInfo)
	{
		// 조각없이(_heroPartyDeck_Popup 이 열려 있는 경우 선택 가능 )선택 불가보유영웅 그룹에 메뉴가 열려있으면 닫는다.
		bool found						= CheckHeroGroupMenuClose(dragInfo);
		//파티덱메뉴가 열려있으면 닫는다
		CheckPartyDeckMenuClose(null);

		// Clicking an already selected item closes it and leaves select mode. Otherwise its menu
		// opens, an owned hero also starts party selection, and the item is raised and focused in
		// the scroll view.
		if (dragInfo != null)
		{
			if (dragInfo.IsSelected == true)
			{
				dragInfo.CloseMenu();
				SetPartySelectMode(false);
			}
			else
			{
				dragInfo.OpenMenu(false);
				if(found == true)
				{
					dragInfo.OnHandle_PartySelect();
				}
				dragInfo.transform.SetAsLastSibling();
				_scrollRectHero.SetFocusChildObject(dragInfo.gameObject, false);
			}

			bool isOpenPartyDeck		= false;
			// Only items with a hero_no above 0 can bring up the deck popup.
			if (dragInfo.hero_no > 0)
			{
				// The row is index / constrainCount of the first group. For example, with 4 per
				// row, index 5 is row 1 and shows the popup only once the content has scrolled
				// past 70. Index 9 is row 2, and in that branch the row is always above 0, so the
				// result is true.
				if (dragInfo.index / _scrollRectHero.lstHeroGroupItem[0].constrainCount <= 1)
				{
					isOpenPartyDeck		= _scrollRectHero.content.anchoredPosition.y > 70f;	// 조각이 없을때도 파티덱선택 가능
				}
				else
				{
					isOpenPartyDeck		= dragInfo.index / _scrollRectHero.lstHeroGroupItem[0].constrainCount > 0 || _heroPartyDeckPopup.IsActiveSelf == true;	// 조각이 없을때도 파티덱선택 가능
				}
			}

			if (isOpenPartyDeck)
			{
				// The popup tracks the item's selected state. When it is shown, it is switched to
				// the main deck's current deck index so its slots match.
				SetActiveHeroPartyDeckPopup(dragInfo.IsSelected);
				// 파티덱슬롯이 열려있는 상태에서 새로 다시 슬롯을 선택하는 상황에 대해서 팝업 슬롯 포지션에 영향을 미치고 있어서 계속 슬롯포지션이 유지되는  문제발생
				if(dragInfo.IsSelected == true)
				{
					_heroPartyDeckPopup.OnToggleChangePartyDeckByPopup(_heroPartyDeck.heroDeckIndex, true);
				}
			}
			// The popup takes party input only while it is used and the item is still selected.
			_heroPartyDeckPopup.SetPartySelectMode(isOpenPartyDeck && dragInfo.IsSelected);
		}
	}

	/// <summary>
	/// 선택된 영웅의 메뉴를 선택
	/// </summary>
	/// <param name="strMenu"></param>
	private void OnHandleClickedHeroMenu(fcSyncSendInfo_HeroItem_Click send_info)
	{
		OnHandleClickedHeroMenu(send_info.menu, send_info.dragItem);
	}

	/// <summary>
	/// 선택된 영웅의 메뉴를 선택
	/// </summary>
	/// <param name="strMenu"></param>
	private void OnHandleClickedHeroMenu(string strMenu, fcUI_HeroSettingItem dragInfo)
	{
		// Ignored while the panel is inactive or when there is no item.
		if (gameObject.activeInHierarchy == false)	{ return; }
		if (dragInfo == null)						{ return; }

		// Any menu string containing "Information" opens the preview popup. An Information variant
		// that no case matches keeps the default _tabIndex.
		if (strMenu.Contains("Information"))
		{
			fcUI_HeroPreviewManager.Info info	= new fcUI_HeroPreviewManager.Info();
			info._hero_info						= dragInfo.heroInfo;
			info._hero_data						= dragInfo.heroData;
			info._is_initialized				= true;
			switch(strMenu)
			{
			case "Information_Ability":
				info._tabIndex	= (int)fcUI_Define.UI_HeroInfoPopup.HEROINFO_TYPE.Ability;
				break;
			case "Information_Equip":
				info._tabIndex	= (int)fcUI_Define.UI_HeroInfoPopup.HEROINFO_TYPE.Equipment;
				break;
			case "Information_Story":
				info._tabIndex	= (int)fcUI_Define.UI_HeroInfoPopup.HEROINFO_TYPE.HeroStory;
				break;
			case "Information_Costume":
				info._tabIndex	= (int)fcUI_Define.UI_HeroInfoPopup.HEROINFO_TYPE.Costume;
				break;
			}
			fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Hero_List_Preview, info, fcE_Canvas_SortOrder.Popup); 
		}
		else
		{
			switch(strMenu)
			{
			// Enters select mode, so the next deck slot click places this hero.
			case "PartySelect":
				SetPartySelectMode(true);
				break;
			// 드랍증표 위치
			case "DropInfo":
				fcUI_RewardPlacePopup.RewardPlaceInfo info	= new fcUI_RewardPlacePopup.RewardPlaceInfo();
				info._target_type							= fcUI_Define.UI_RewardPlace.RewardTargetType.Hero;
				info._target_value							= dragInfo.heroData;
				fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Common_RewardPlace, info, fcE_Canvas_SortOrder.Popup); 
				break;
			case "Advancement":
				fcUI_HeroInfo_AdvancementPopup.AdvancementOpenInfo advancementInfo	= new fcUI_HeroInfo_AdvancementPopup.AdvancementOpenInfo(dragInfo.heroInfo);
				fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Hero_List_Preview_Advancement, advancementInfo, fcE_Canvas_SortOrder.Popup);
				break;
			}
		}
	}
	/// <summary>
	/// 파티덱의 영웅 선택
	/// </summary>
	/// <param name="dragInfo"></param>
	private void OnHandleClickedPartyHeroMenu(fcSyncSendInfo_HeroItem_Click send_info)
	{
		OnHandleClickedPartyHeroMenu(send_info.menu, send_info.dragItem);
	}

	/// <summary>
	/// 파티덱의 영웅 선택
	/// </summary>
	/// <param name="dragInfo"></param>
	private void OnHandleClickedPartyHeroMenu(string strMenu, fcUI_HeroSettingItem dragInfo)
	{
		// Same guards as the hero-list menu handler.
		if (gameObject.activeInHierarchy == false)	{ return; }
		if (dragInfo == null)						{ return; }

		if (strMenu.Contains("Information"))
		{
			// Each party-deck menu action first goes through OnClickPartyDeck. Outside select
			// mode, that closes this item's menu if it is selected, before the popup opens.
			OnClickPartyDeck(dragInfo);
			fcUI_HeroPreviewManager.Info info	= new fcUI_HeroPreviewManager.Info();
			info._hero_info						= dragInfo.heroInfo;
			info._hero_data						= dragInfo.heroData;
			info._is_initialized				= true;
			switch(strMenu)
			{
			case "Information_Ability":
				info._tabIndex	= (int)fcUI_Define.UI_HeroInfoPopup.HEROINFO_TYPE.Ability;
				break;
			case "Information_Equip":
				info._tabIndex	= (int)fcUI_Define.UI_HeroInfoPopup.HEROINFO_TYPE.Equipment;
				break;
			case "Information_Story":
				info._tabIndex	= (int)fcUI_Define.UI_HeroInfoPopup.HEROINFO_TYPE.HeroStory;
				break;
			case "Information_Costume":
				info._tabIndex	= (int)fcUI_Define.UI_HeroInfoPopup.HEROINFO_TYPE.Costume;
				break;
			}
			fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Hero_List_Preview, info, fcE_Canvas_SortOrder.Popup);
		}
		else
		{
			switch(strMenu)
			{
			// 파티덱에서 선택하여 요일던전파티 선택.
			case "PartySelect":
				// 선택되어 있던 파티덱의 영웅 선택 OFF && 내 영웅 목록때 영웅 ON
				dragInfo.CloseMenu();
				// Removing a hero from the deck: the baseline is snapshotted, index -1 only takes
				// the hero off, then the deck and the list are rebuilt so the hero shows up again
				// among owned heroes.
				SaveHeroDeck(_heroPartyDeck.heroDeckIndex);
				SetOnOffHeroDeck(_heroPartyDeck.heroDeckIndex, -1, dragInfo.hero_no);
				_heroPartyDeck.UpdateDeckInfo(false);
				UpdateHeroDragList();
				break;
			case "DropInfo":
				OnClickPartyDeck(dragInfo);
				fcUI_RewardPlacePopup.RewardPlaceInfo info	= new fcUI_RewardPlacePopup.RewardPlaceInfo();
				info._target_type							= fcUI_Define.UI_RewardPlace.RewardTargetType.Hero;
				info._target_value							= dragInfo.heroData;
				fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Common_RewardPlace, info, fcE_Canvas_SortOrder.Popup); 
				break;
			case "Advancement":
				OnClickPartyDeck(dragInfo);
				fcUI_HeroInfo_AdvancementPopup.AdvancementOpenInfo advancementInfo	= new fcUI_HeroInfo_AdvancementPopup.AdvancementOpenInfo(dragInfo.heroInfo);
				fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Hero_List_Preview_Advancement, advancementInfo, fcE_Canvas_SortOrder.Popup);
				break;
			}
		}
	}

	/// <summary>
	/// Keeps the flag and the main deck's mode in step. Turning the mode on also takes the deck
	/// baseline, but only the first time in a session.
	/// </summary>
	public void SetPartySelectMode(bool isEnable)
	{
		_isPartySelectMode	= isEnable;
		_heroPartyDeck.SetPartySelectMode(isEnable);
		if(_isPartySelectMode)
		{
			SaveHeroDeck(_heroPartyDeck.heroDeckIndex);
		}
	}
	#endregion

	#region Deck Section
	/// <summary>
	/// 파티덱에 있는 영웅 클릭
	/// </summary>
	/// <param name="dragInfo"></param>
	private void OnClickPartyDeck(fcSyncSendInfo_HeroItem_Click send_info)
	{
		// Unpacks the sync message and forwards its drag item.
		OnClickPartyDeck(send_info.dragItem);
	}

	/// <summary>
	/// 파티덱에 있는 영웅 클릭
	/// </summary>
	/// <param name="dragInfo"></param>
	private void OnClickPartyDeck(fcUI_HeroSettingItem dragInfo)
	{
		// 영웅파티리스트 모드 ON 으로 파티덱에 영웅을 선택하고 배치 된 배틀팀을선택시 선택된영웅은 OFF
		if(_isPartySelectMode == false)
		{
			// Outside select mode, hero-list menus are closed, every other party item is closed,
			// and the clicked item's menu is toggled. In select mode only the deck view is
			// refreshed.
			CheckHeroGroupMenuClose(null);
			//파티덱선택되었으면 닫고 다시 클릭하면 영웅선택
			CheckPartyDeckMenuClose(dragInfo);
			if (dragInfo != null)
			{
				if (dragInfo.IsSelected == true)
				{
					dragInfo.CloseMenu();
				}
				else
				{
					dragInfo.OpenMenu(true);
					dragInfo.transform.SetAsLastSibling();
				}
			}
		}

		if(_heroPartyDeck)
		{
			_heroPartyDeck.UpdateDeckInfo(false);
		}
	}
	#endregion

	#region Party Deck Section
	/// <summary>
	/// 파티덱 번호로 
	/// </summary>
	/// <param name="send_info"></param>
	private void OnClickPartyDeckSlot(fcSyncSendInfo_Basic send_info)
	{
		// _data_int1 carries the slot index and _data_bool1 says whether the click came from the
		// popup deck.
		OnClickPartyDeckSlot(send_info._data_int1, send_info._data_bool1);
	}

	private void OnClickPartyDeckSlot(int index, bool isPartyDeckPopup = false)
	{
		// Acts only in select mode. The selected owned hero is placed at the slot. With no
		// selected hero, hero_no 0 is passed. Select mode ends and the list is rebuilt without
		// moving the scroll.
		if (_isPartySelectMode == true)
		{
			SaveHeroDeck(_heroPartyDeck.heroDeckIndex);
			fcUI_HeroSettingItem dragitem = GetSelectedHeroDragInfo() as fcUI_HeroSettingItem;
			if (dragitem != null)
			{
				dragitem.CloseMenu();
			}

			SetOnOffHeroDeck(_heroPartyDeck.heroDeckIndex, index, dragitem != null ? dragitem.hero_no	: 0);
			SetPartySelectMode(false);
			UpdateHeroDragList(false);
			
			// A placement from the popup also refreshes the main deck and hides the popup again.
			if(isPartyDeckPopup)
			{
				_heroPartyDeck.UpdateDeckInfo(false);
				SetActiveHeroPartyDeckPopup(false);
			}
		}
	}

	private void OnTogglePartyDeck(fcSyncSendInfo_Basic send_info)
	{
		// Choosing the guild battle deck only sends a server request here. The switch itself
		// happens in OnToggleDelayGuildBattlePartyDeck when the GuildBattleDelay event is sent.
		if(send_info._data_int1 == (int)HeroDeckType.GuildBattle)
		{
			fcSingleton<fcNetManager>.Instance.m_packetHandler_GuildBattle.GetGuildBattleDeckInfoReq();
			return;
		}
		// The main deck and the popup are moved to the same deck index so their slots stay in
		// step.
		_heroPartyDeck.OnToggleChangePartyDeck(send_info._data_int1, true);
		_heroPartyDeckPopup.OnToggleChangePartyDeckByPopup(send_info._data_int1, false);
	}

	private void OnToggleDelayGuildBattlePartyDeck(fcSyncSendInfo_Basic send_info)
	{
		_heroPartyDeck.OnToggleChangePartyDeck(send_info._data_int1, true);
		_heroPartyDeckPopup.OnToggleChangePartyDeckByPopup(send_info._data_int1, false);
	}

	/// <summary>
	/// 파티덱 편성
	/// </summary>
	/// <param name="index">덱 인덱스</param>
	/// <param name="srcIndex">교체 인덱스</param>
	private void SetPartyDeck(int index, fcUI_HeroSettingItem info)
	{
		// Snapshots the baseline, deactivates the source item, places its hero at the slot (0 when
		// there is no item), and rebuilds the list without scrolling.
		SaveHeroDeck(_heroPartyDeck.heroDeckIndex);
		if (info != null)
		{
			info.Notify_Active(false);
		}
		SetOnOffHeroDeck(_heroPartyDeck.heroDeckIndex, index, info != null ? info.hero_no : 0);
		UpdateHeroDragList(false);
	}

	/// <summary>
	/// 파티덱 교체 (월드보스 덱도 가져와서 파티덱을 사용)
	/// </summary>
	private void SetOnOffHeroDeck(int deckIndex, int index, ulong hero_no)
	{
		// The hero is taken off first and then placed at index, so moving a hero already in the
		// deck goes through removal. An index of -1 only removes. Each step that returns true
		// plays its own sound, so a move can play both.
		bool offEffect = false;
		bool onEffect = false;

		offEffect = fcSingleton<fcPlayerInfo>.Instance.SetOffHeroDeck(deckIndex, hero_no);
		if (index != -1)
		{
			onEffect = fcSingleton<fcPlayerInfo>.Instance.SetOnHeroDeck(deckIndex, index, fcSingleton<fcPlayerInfo>.Instance.GetHeroInfo(hero_no));
		}
 
		if (offEffect)
		{
			fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.HERO_HERO_PARTYRELEASE_1, true);
		}
		if (onEffect)
		{
			fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.HERO_HERO_PARTYJOIN_1, true);
		}
	}

	/// <summary>
	/// 파티덱 슬롯 변경
	/// </summary>
	/// <param name="deckIndex">덱 인덱스</param>
	/// <param name="srcIndex">변경 슬롯</param>
	/// <param name="destIndex">변경 슬롯</param>
	private void SwapHeroDeck(int deckIndex, int srcIndex, int destIndex)
	{
		// The baseline is taken before the swap, so _checkDeckChange can later detect it.
		SaveHeroDeck(deckIndex);
		fcSingleton<fcPlayerInfo>.Instance.SwapHeroDeck(deckIndex, srcIndex, destIndex);
		fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.HERO_HERO_PARTYJOIN_1, true);
	}

	/// <summary>
	/// 파티덱 타입 교체
	/// </summary>
	/// <param name="send_info"></param>
	private void OnChangedPartyDeckType(fcSyncSendInfo_Basic send_info = null)
	{
		// Runs on the event named HeroPanel_Click_Hero_PartyDeckSlot. It clears selection and
		// rebuilds the list for the now current deck.
		ResetSelectHero();
		UpdateHeroDragList();
	}
	#endregion

	#region Save Section
	/// <summary>
	/// 덱 추가 저장 (변경된 경우만)
	/// </summary>
	/// <param name="deckIndex"></param>
	private void SaveHeroDeck(int deckIndex)
	{
		// Copies the live deck only when no baseline exists yet, so later edits keep the first
		// state. For example, with deck [A,B], the first edit stores [A,B], and after any later
		// moves _checkDeckChange still compares against [A,B].
		if (!_isSaveHeroDeck[deckIndex])
		{
			_isSaveHeroDeck[deckIndex]	= true;
			HeroInfo[] backupDeck		= fcSingleton<fcPlayerInfo>.Instance.deckInfo[deckIndex];
			for (int i = 0; i < backupDeck.Length; ++ i)
			{
				_tempHeroDeck[deckIndex][i]	= backupDeck[i] != null ? backupDeck[i].hero_no : 0;
			}
		}
	}

	/// <summary>
	/// 덱 추가 저장 (배틀,요일 던전,산장)
	/// </summary>
	/// <param name="deckIndex"></param>
	private ulong[] GetHeroDeckNo(int deckIndex)
	{
		// Turns the live deck into hero_no values, with 0 for empty slots. As a side effect it
		// always leaves select mode.
		HeroInfo[] backupDeck		= fcSingleton<fcPlayerInfo>.Instance.deckInfo[deckIndex];
		ulong[] deckParty	        = new ulong[backupDeck.Length];

        for (int i = 0; i < backupDeck.Length; ++ i)
		{
			deckParty[i]			= backupDeck[i] == null ? 0 : backupDeck[i].hero_no;
		}

		SetPartySelectMode(false);
		return deckParty;
	}
	#endregion 

	#region 리셋 Section
	/// <summary>
	/// Closes every menu and leaves select mode, which does not take a snapshot.
	/// </summary>
	public void ResetSelectHero()
	{
		CheckHeroGroupMenuClose(null);
		CheckPartyDeckMenuClose(null);
		SetPartySelectMode(false);
	}
	#endregion

	#region 덱 정보 요청 Section
	private void SetHeroDeck_Req()
	{
		// Sends one request for each deck that changed since its baseline. _checkDeckChange clears
		// the baseline flag, so each session is reported only once. For guild battle only a Get
		// request is sent here; its Set request goes through _SaveCostDeck.
		for (int deckIndex = 0; deckIndex < (int)HeroDeckType.Count; ++ deckIndex)
		{
			if (_checkDeckChange(deckIndex))
			{
				if (deckIndex == (int)HeroDeckType.Adventure)			{ fcSingleton<fcNetManager>.Instance.m_packetHandler_Adventure.SetAdventureDeckInfoReq(GetHeroDeckNo(deckIndex));	}
				else if(deckIndex == (int)HeroDeckType.Arena)			{ fcSingleton<fcNetManager>.Instance.m_packetHandler_Arena.SetArenaDeckInfoReq(GetHeroDeckNo(deckIndex));			}
				else if(deckIndex == (int)HeroDeckType.WorldBoss)		{ fcSingleton<fcNetManager>.Instance.m_packetHandler_WorldBoss.SetWorldBossDeckInfoReq(GetHeroDeckNo(deckIndex));	}
                else if (deckIndex == (int)HeroDeckType.GuildBattle)        { fcSingleton<fcNetManager>.Instance.m_packetHandler_GuildBattle.GetGuildBattleDeckInfoReq();	}
                else														{ fcSingleton<fcNetManager>.Instance.m_packetHandler_System.Packet_SetHeroDeckReq(deckIndex);					}
            }
		}
	}
	#endregion

	#region Filter Setion
	/// <summary>
	/// 영웅 등급 필터
	/// </summary>
	/// <param name="heroRarity"></param>
	/// <param name="isOn"></param>
	private void OnToggleHeroRarityFilter(HERO_RARITY_TYPE heroRarity, bool isOn)
	{
		// Out-of-range or None rarities are ignored. Otherwise the filter is stored, the scroll is
		// reset, selection is cleared and both lists are rebuilt.
		if (heroRarity <= HERO_RARITY_TYPE.None
			|| (int)heroRarity >= _filterHeroRarity.Length)	{ return; }

		_filterHeroRarity[(int)heroRarity]	= isOn ? 1 : 0;
		if (_scrollRectHero != null)		{ _scrollRectHero.ResetMovePosition(); }
		ResetScrollMovePosition();
		ResetSelectHero();
		UpdateHeroDragList();
	}

	/// <summary>
	/// 영웅 장비 필터
	/// </summary>
	/// <param name="isOn"></param>
	private void OnToggleHeroEquippedFilter(bool isOn)
	{
		// Stores the equipment filter, resets the scroll and selection, and rebuilds the lists.
		_filterHeroEquipped					= isOn ? 1 : 0;
		if (_scrollRectHero != null)		{ _scrollRectHero.ResetMovePosition(); }
		ResetScrollMovePosition();
		ResetSelectHero();
		UpdateHeroDragList();
	}

	/// <summary>
	/// 전투 타입 필터
	/// </summary>
	/// <param name="heroClass"></param>
	/// <param name="isOn"></param>
	private void OnToggleHeroClassFilter(fcE_HERO_CLASS heroClass, bool isOn)
	{
		// Same range guard and rebuild sequence as the rarity filter.
		if (heroClass <= fcE_HERO_CLASS.None 
			|| (int)heroClass >= _filterHeroClass.Length)	{ return; }

		_filterHeroClass[(int)heroClass]	= isOn ? 1 : 0;
		if (_scrollRectHero != null)
		{
			_scrollRectHero.ResetMovePosition();
		}
		ResetScrollMovePosition();
		ResetSelectHero();
		UpdateHeroDragList();
	}	


	/// <summary>
	/// 스크롤 수정
	/// </summary>
	public void ResetScrollMovePosition()
	{
		if (_scrollRectHero != null)
			_scrollRectHero.ResetMovePosition();
	}

	/// <summary>
	/// Turns every rarity and class on and the equipment filter off. The toggles are not updated
	/// here.
	/// </summary>
	private void _ResetFilter()
	{
		for (int i = 0; i < _filterHeroRarity.Length; ++ i)
		{
			_filterHeroRarity[i] = 1;
		}
		_filterHeroEquipped = 0;
		for (int i = 0; i < _filterHeroClass.Length; ++ i)
		{
			_filterHeroClass[i] = 1;
		}
	}
	#endregion

	#region Hero Data
	/// <summary>
	/// Only the owned group is searched, and the first selected item found is returned.
	/// </summary>
	public fcUI_HeroItemBase GetSelectedHeroDragInfo()
	{
		if(_ownedHeroGroupItem)
		{
			return _ownedHeroGroupItem.lstHeroDragInfo.Find(item => item.IsSelected);
		}
		return null;
	}

	public int FindHeroIndex(ulong hero_no)
	{
		// The party deck index wins when it is not -1. Otherwise the owned group's result is
		// returned.
		int index			= _heroPartyDeck.FindHeroIndex(hero_no);
		if(index != -1)				{ return index; }
		if(_ownedHeroGroupItem)		{ index = _ownedHeroGroupItem.FindHeroIndex(hero_no); }
		return index;
	}

	public int GetHeroCount(ulong hero_no)
	{
		// The count comes from whichever collection holds the hero. The owned group is checked
		// last, so it wins if the hero is found in both.
		int count = 0;
		int index			= _heroPartyDeck.FindHeroIndex(hero_no);
		if(index != -1)				{ count = _heroPartyDeck.GetHeroDeckCount(); }
		index				= _ownedHeroGroupItem.FindHeroIndex(hero_no);
		if(index != -1)				{ count = _ownedHeroGroupItem.GetHeroCount(); }
		return count;
	}

	public HeroInfo FindNextHeroInfo(ulong hero_no)
	{
		// Looks in the party deck first and falls back to the owned group.
		HeroInfo heroInfo	= _heroPartyDeck.FindNextHeroInfo(hero_no);
		if(heroInfo != null)						{ return heroInfo; }
		if(_ownedHeroGroupItem != null)				{ heroInfo = _ownedHeroGroupItem.FindNextHeroInfo(hero_no);}
		return heroInfo;
	}
	public HeroInfo FindPrevHeroInfo(ulong hero_no)
	{
		HeroInfo heroInfo	= _heroPartyDeck.FindPrevHeroInfo(hero_no);
		if(heroInfo != null)						{ return heroInfo; }
		if(_ownedHeroGroupItem != null)				{ heroInfo = _ownedHeroGroupItem.FindPrevHeroInfo(hero_no);}
		return heroInfo;
	}

    public fcDataInfoCharacterBase FindNextHeroData(int hero_key)
    {
        // Not-owned heroes are navigated by hero key through the not-owned group only.
        if(_notownedHeroGroupItem != null)  { return _notownedHeroGroupItem.FindNextHeroData(hero_key); }
        return null;
    }
    public fcDataInfoCharacterBase FindPrevHeroData(int hero_key)
    {
        if(_notownedHeroGroupItem != null)  { return _notownedHeroGroupItem.FindPrevHeroData(hero_key); }
        return null;
    }
    #endregion

    #region 선택된 영웅 Drag
    public void OnHandler_StartDrag(HeroInfo hero_info, int index, PointerEventData eventData, bool isPartyDeck)
    {
        // Dragging from the list while the content has scrolled past 150 uses the popup deck.
        // Otherwise the inline deck enters select mode. All party-deck menus are closed first
        // either way.
        bool isRightHandPosition      = (isPartyDeck == false && _scrollRectHero.content.anchoredPosition.y > 150);
		// drag시 파티덱 부분을 열어준다.
		if(_heroPartyDeck)
		{
			for (int i = 0; i < _heroPartyDeck.lstHeroDeck.Count; ++ i)
			{
				_heroPartyDeck.lstHeroDeck[i].CloseMenu();
			}

			if(isRightHandPosition == false)
			{
				_heroPartyDeck.SetPartySelectMode(true);
			}
		}

		if(isPartyDeck == true)
		{
			// A drag that starts in the party deck sets the scroll's auto-scroll rate to 0.
			_scrollRectHero.SetAutoScrollRate(0, false);
		}

		// 드레그 오브젝트 활성화시키고 정보 전달 후 위치 잡아준다.
		if(_heroDragitem)
		{
			// The drag copy is shown with the dragged hero and its effect, then placed at the
			// pointer at once.
			fcUIUtil.SetActive(_canvasDragHeroItemAnchor.gameObject, true);
			_heroDragitem.SetData(hero_info, false);
			_heroDragitem.SetPartySelectMode(true);
			_heroDragitem.SetEffect(true);

			if(isRightHandPosition == true)
			{
				SetActiveHeroPartyDeckPopup(true);
				_heroPartyDeckPopup.OnToggleChangePartyDeckByPopup(_heroPartyDeck.heroDeckIndex, true);
				_heroPartyDeckPopup.SetPartySelectMode(true);
			}
			
			// 드래그 되는 오브젝트를 옮기는 것은 UIManager가 아닌 이곳 CanvasView에서 동작하도록 변경
			OnHandler_OnDrag(eventData.position);
		}
	}
	
	/// <summary>
	/// The screen point is mapped onto the slide panel's scroll rect. If the mapping fails, the
	/// copy keeps its last position.
	/// </summary>
	public void OnHandler_OnDrag(Vector3 pos)
	{
		Vector3 position = _heroDragitem.transform.position;
		if (!RectTransformUtility.ScreenPointToWorldPointInRectangle(fcUI_MainSlidePanelView.instance.scrollTransform, pos, fcUI_MainSlidePanelView.instance.scrollCamera, out position))
		{
			return;
		}
		_heroDragitem.transform.position = position;
	}

	public void OnHandler_EndDrag(fcUI_HeroSettingItem swapItem)
	{
		// Candidates come from whichever deck is visible. A candidate must differ from the dragged
		// item, have an active parent, and overlap the drag copy.
		fcUIUtil.SetActive(_canvasDragHeroItemAnchor.gameObject, false);
		// 파티덱이 교체되기위해 영웅스왑가능 아이템 추출
		bool isPopup					= _heroPartyDeckPopup.IsActiveSelf;
		fcUI_HeroPartyDeck heroDeck		= isPopup ? _heroPartyDeckPopup : _heroPartyDeck;
		if (heroDeck)
		{
			// 크로스체크가 가능한 교환이 가능한 상태 리스트 생성
			List<fcUI_HeroSettingItem>  lstSwapReadySettingItem	= new List<fcUI_HeroSettingItem>();
			for (int i = 0; i < heroDeck.lstHeroDeck.Count; ++ i)
			{
				bool isAbleSwap	= isAbleSwapState(swapItem, heroDeck.lstHeroDeck[i]);
				if (isAbleSwap == true)
				{
					// A gap of -30 shrinks the target's width and height by 30, so the copy must
					// sit deeper inside a slot before it counts.
					bool isOverlap	= OverlapRect(_heroDragitem.rectTransform, heroDeck.lstHeroDeck[i].rectTransform, -30f);
					if(isOverlap == true)
					{
						lstSwapReadySettingItem.Add(heroDeck.lstHeroDeck[i]);
					}
				}
			}
			// 리스트에서 가장 가까운 목록을 추출하여 교환할 아이템으로 셋팅한다.
			fcUI_HeroSettingItem targetItem	= CheckNearestSwapItem(_heroDragitem, lstSwapReadySettingItem);
			// 스왑 할 아이템이 있는 경우 스왑 우선으로 처리
			if (targetItem != null)
			{
				int target_index	= heroDeck.lstHeroDeck.FindIndex(item => item == targetItem);
				// -1 means the dragged item is not in this deck, so its hero is placed at the
				// target slot. Otherwise the two slots are swapped within the main deck's deck
				// index.
				int src_index		= heroDeck.lstHeroDeck.FindIndex(item => item == swapItem);
				//타겟이 다른 덱일떄
				if(src_index == -1)	{ SetPartyDeck(target_index, swapItem); }
				else				{ SwapHeroDeck(_heroPartyDeck.heroDeckIndex, src_index, target_index); }
			}
		}
		//공통 처리
		swapItem.SetPartySelectMode(false);
		// Whatever the result, select mode ends, the popup is hidden if it was used, and the main
		// deck is redrawn.
		SetPartySelectMode(false);
		if(isPopup == true)				{ SetActiveHeroPartyDeckPopup(false); }
		if (heroPartyDeck != null)		{ heroPartyDeck.UpdateDeckInfo(false);}
	}
	
	/// <summary>
	/// 대상군 리스트(list dest) 중에서 src와 가장 가까운 아이템을 targetItem으로 리턴한다.
	/// </summary>
	/// <param name="src">원본</param>
	/// <param name="dest">대상 리스트</param>
	/// <returns></returns>
	private fcUI_HeroSettingItem CheckNearestSwapItem(fcUI_HeroSettingItem src, List<fcUI_HeroSettingItem> lstdest)
	{
		// The first candidate is always taken, and a later one replaces it only when strictly
		// nearer, so ties keep the earlier slot. An empty list returns null.
		float minDist					= -1f;
		fcUI_HeroSettingItem retItem	= null;
		Vector3 orgItemPos				= _CalcTooltipPositionUpToParent(gameObject, src.rectTransform);

		for (int i = 0; i < lstdest.Count; i ++)
		{
			//객체들  객체의 부모는..또는 이벤트 핸들러자식객체로 도월한 heropanel transform
			Vector3 distItemPos			= _CalcTooltipPositionUpToParent(gameObject, lstdest[i].rectTransform);

			// 위치 차이의 절대값을 취득한다.
			float thisDist				= Vector3.Distance(orgItemPos, distItemPos);

			// 가장 가까운지 체크해 선택한 아이템을 담는다.
			if (i == 0 || minDist > thisDist)
			{
				retItem					= lstdest[i];
				minDist					= thisDist;
			}
		}
		return retItem;
	}

	/// <summary>
	/// The result is a plain sum of anchored positions from goTarget up to and including goParent,
	/// not a world position. Scale, rotation and pivot are not applied. goParent must be an
	/// ancestor of goTarget, and every node on the way must have a RectTransform.
	/// </summary>
	private Vector3 _CalcTooltipPositionUpToParent(GameObject goParent, RectTransform goTarget)
	{
		//' 월드 위치를 start부터 parent까지 합침
		Vector3 calcVec3	= goTarget.anchoredPosition3D;

        // 타겟에서 부모에 해당하는 Vec가 나올때까지 그상위 보카를 합친다.
        // 
        // UI_RectTransfrom0
        // =UI_RectTransfrom1 / itemobject
        //      =UI_RectTransfrom2(content)   / parent
        //          UI_RectTransfrom3(scroll) 
        //            
        Transform	calTransform	= null;
		// Trace for target T under P under goParent G: the sum starts at T, adds P, then adds G,
		// and the loop stops.
		while (calTransform != goParent.transform)
		{
			calTransform			= (calTransform == null) ?  goTarget.transform.parent : calTransform.parent;
			if (calTransform != null)
			{
				calcVec3			+= calTransform.GetComponent<RectTransform>().anchoredPosition3D;
			}
		}

		return calcVec3;
	}
	
	private bool isAbleSwapState(fcUI_HeroItemBase src, fcUI_HeroItemBase dest)
	{
		// A target whose parent is inactive cannot take a drop.
		if (!dest.transform.parent.gameObject.activeInHierarchy)	{ return false; }	// transform이 hyperchy가 아니면 넘어감
		
		if (src == dest)										{ return false; }	// 선택한 객체가 체크위한 객체면  넘어감
		return true;
	}
	
	/**
	 * 두 오브젝트의 인식영역 참조값을 비교한다. targetRect의 인식영역에 src_rt가 포함되는지를 판단한다. 기본값은 0f
	 * 
	 * src_rt 원본 좌표
	 * dest_rt 대상 좌표
	 * gap 각 방향으로 늘려주는 값(음수도 가능)
	 * 
	 */
	private bool OverlapRect(RectTransform src, RectTransform dest, float gap = 0f)
	{
		// RECT : LEFT, TOP, WIDTH, HEIGHT

		Rect movingRect		= src.rect;
		Rect targetRect;
		// The gap changes only the target's width and height; its x and y offsets are not used.
		if (gap == 0)
		{
			targetRect		= dest.rect;
		}
		else
		{
			targetRect		= new Rect(dest.rect.x,
				dest.rect.y,
				dest.rect.width + gap,
				dest.rect.height + gap);
		}

		// 원본 좌표
		Vector3 srcPos		= _CalcTooltipPositionUpToParent(gameObject, src);
		// 대상 좌표
		Vector3 destPos		= _CalcTooltipPositionUpToParent(gameObject, dest);
        
		// Axis-aligned overlap test on the summed positions. For example, src at x 0 with width
		// 100 against dest at x 50 with target width 70: 0 < 120 and 100 > 50, so it overlaps on x
		// if y overlaps too.
		return (srcPos.x < destPos.x	+ targetRect.width			&&
				srcPos.x + movingRect.width > destPos.x										&&
				srcPos.y < destPos.y	+ targetRect.height			&&
				srcPos.y + movingRect.height > destPos.y);
	}
	#endregion

	#region Util
	public void SetEnableDrag(bool enable)
	{
		if (_scrollRectHero != null)
		{
			_scrollRectHero.SetEnableDrag(enable);
		}
	}

	/// <summary>
	/// Deactivates every item in every group of the scroll rect and closes every party-deck menu.
	/// </summary>
	public void AllCloseHerosMenu()
	{
		if (_scrollRectHero != null)
		{
			for (int i = 0; i < _scrollRectHero.lstHeroGroupItem.Count; ++ i)
			{
				for (int j = 0; j < _scrollRectHero.lstHeroGroupItem[i].lstHeroDragInfo.Count; ++ j)
				{
					_scrollRectHero.lstHeroGroupItem[i].lstHeroDragInfo[j].Notify_Active(false);
				}
			}
		}
		if (_heroPartyDeck)
		{
			for (int i = 0; i < _heroPartyDeck.lstHeroDeck.Count; ++ i)
			{
				_heroPartyDeck.lstHeroDeck[i].CloseMenu();
			}
		}
	}

	/// <summary>
	/// Toggle SetActive
	/// </summary>
	/// <param name="active"></param>
	public void SetActiveHeroPartyDeckPopup(bool active)
	{
		// Exactly one of the two decks is active after this call.
		fcUIUtil.SetActive(_heroPartyDeckPopup,	active);
		fcUIUtil.SetActive(_heroPartyDeck,		!active);
	}

	/// <summary>
	/// 선택된 영웅의 팝업메뉴를 초기화 시킨다
	/// </summary>
	public void CloseItemMenu()
	{
		if (_ownedHeroGroupItem)					{ _ownedHeroGroupItem.CloseSelectHeroMenu(); }
		if (_notownedHeroGroupItem)					{ _notownedHeroGroupItem.CloseSelectHeroMenu();}
		if (_heroPartyDeck)							{ _heroPartyDeck.CloseSelectHeroMenu();}
	}

	private void SetActiveAlpha(bool active)
	{
		if (_canvasGroup)
		{
			// Changes only alpha, so a hidden panel still lays out.
			_canvasGroup.alpha				= (active==true? 1 : 0);
		}
	}
    #endregion

    #region System
    /// <summary>
    /// Changed decks are reported first, then the selection and menus are reset.
    /// </summary>
    protected override void _CloseWindow()
	{
		base._CloseWindow();

		SetHeroDeck_Req();
		UpdateHeroDeck();
	}

	public void Enter ()
	{
		
	}

	public void Leave ()
	{
		// Leaving this slide returns the main view to its first tab.
		fcUI_MainSlidePanelView.instance.GoBackToTheFirstTab(p_ui_type);
	}

	public void SlideCompletion ()
	{
	}

	protected override void _BindFunction (fcUIMessage_Basic ui_info)
	{
		switch ((fcE_Sub_Type)ui_info._sub_type)
		{
		case fcE_Sub_Type.ChangePartySlot:			if (_heroPartyDeck){_heroPartyDeck.OnToggleDirectPartySlot(ui_info._data_int1);}	break;
		case fcE_Sub_Type.ResetScrollMovePosition:	ResetScrollMovePosition();															break;

		case fcE_Sub_Type.Refresh:
			// Refresh runs only while the panel is active and does not move the scroll.
			if (IsActiveSelf == true)
				_RefreshHeroSettingPanel(false);
			break;
		case fcE_Sub_Type.Cancel_PartyDeck:						UpdateHeroDeck();													break;
		case fcE_Sub_Type.SetActive:							SetActiveAlpha(ui_info._data_bool1);								break;
		case fcE_Sub_Type.RestoreDeck:							_RestoreDeck(ui_info._data_int1);									break;
		case fcE_Sub_Type.SetRestoreDeck:						_SetBeforeHandRestoreDeck(ui_info._data_int1);						break;
		case fcE_Sub_Type.OpenHeroSelectMenu:
		{
			fcUI_HeroSettingItem heroSettingItem				= ui_info._data_object as fcUI_HeroSettingItem;
			fcE_HeroOpenMenu_Type openMenuType					= (fcE_HeroOpenMenu_Type)ui_info._data_int1;
			switch(openMenuType)
			{
			case fcE_HeroOpenMenu_Type.OwnHero:
			case fcE_HeroOpenMenu_Type.NotOwnHero:
			{
				fcUI_HeroGroupItem groupItem					= (openMenuType == fcE_HeroOpenMenu_Type.OwnHero) ? _ownedHeroGroupItem : _notownedHeroGroupItem;
				// Widens the scroll when the menu would overflow. For example, an item at y -350
				// that is 100 high becomes -400. With a 300-high menu and 600 of content, the
				// overflow is 400+300-600=100, so the margin grows by 100 and the view
				// auto-scrolls.
				bool isOpenMenu									= heroSettingItem.openMenuCount > 0;
				if(isOpenMenu == true)
				{
					Vector3 converedPosition					= _CalcTooltipPositionUpToParent(groupItem.gameObject, heroSettingItem.rectTransform);
					converedPosition.y							-= heroSettingItem.rectTransform.sizeDelta.y * 0.5f;
					float minusHeight							= Mathf.Abs(converedPosition.y) + heroSettingItem.preferredOpenMenuHeight - _scrollRectHero.content.sizeDelta.y;
					isOpenMenu									= minusHeight > 0;
					if(isOpenMenu)
					{
						_SetPanelSizeByOpenMenu(true, minusHeight, false);
					}
				}
				// _data_int2 is passed through unchanged to the group's menu call.
				groupItem.OpenSelectHeroMenu(heroSettingItem, ui_info._data_int2);
				if(isOpenMenu)
				{
					_scrollRectHero.SetAutoScrollRate(1f, false);
				}
			}
			break;
			case fcE_HeroOpenMenu_Type.PartyHero:
				_heroPartyDeck.OpenSelectHeroMenu(heroSettingItem, ui_info._data_int2);
				break;
			}
		}
		break;
		case fcE_Sub_Type.CloseHeroSelectMenu:
			CloseItemMenu();
			// Closes every open menu and returns the margin to its base without resizing the group
			// items.
			_SetPanelSizeByOpenMenu(false, 0f, false);
			break;
		case fcE_Sub_Type.SaveCostDeck:
			_SaveCostDeck(ui_info._data_int1);
			break;
		case fcE_Sub_Type.OpenFromShortCutSet:
			_openFromshortcut = true;
			break;
		// _data_int1 holds a hero key. A key of 0 returns from _BindFunction at once.
		case fcE_Sub_Type.SetFocusChild:
			// idx만들기
			if(ui_info._data_int1 == 0)
			{
				return;
			}
			int heroKey = ui_info._data_int1;
			fcUI_HeroItemBase _target   = null;
			// _target is null here, so the owned group is always searched first, and the not-owned
			// group only when no active owned item matches.
			if (_target == null)
			{
				if (_ownedHeroGroupItem)
				{
					_target			= _ownedHeroGroupItem.lstHeroDragInfo.Find(item => item.IsActiveSelf && item.hero_key == heroKey);
				}
			}
			if (_target == null)
			{
				if (_notownedHeroGroupItem)
				{
					_target			= _notownedHeroGroupItem.lstHeroDragInfo.Find(item => item.IsActiveSelf && item.hero_key == heroKey);
				}
			}

			if (_scrollRectHero && _target != null)
			{
				fcUI_HeroSettingItem dragInfo			= _target.GetComponent<fcUI_HeroSettingItem>();
				if (dragInfo != null)
				{
					// The menu is opened so the item can be focused in the scroll view, then
					// closed again at once.
					dragInfo.OpenMenu(false);
					dragInfo.transform.SetAsLastSibling();
					_scrollRectHero.SetFocusChildObject(dragInfo.gameObject, false);
					dragInfo.CloseMenu();
				}
			}
			break;
		case fcE_Sub_Type.SetScrollPanelSize:
			_SetPanelSizeByOpenMenu(false, 0f, true);
			break;
		}
	}

	private bool _CheckHeroDeckCost(int deckIndex, int maxCost)
	{
		int heroCost = fcSingleton<fcPlayerInfo>.Instance.GetPartyDeckHeroCost(deckIndex);

		// The cost limit is inclusive, so a deck whose cost equals maxCost passes.
		if(heroCost <= maxCost)
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	private bool _checkDeckChange(int deckIndex)
	{
		// Reading the baseline consumes it: the flag is cleared even when nothing changed. The
		// first differing slot returns true. For example, baseline [5,0] against live [5,7]
		// returns true at slot 1. A deck with no baseline returns false.
		if (_isSaveHeroDeck[deckIndex])
		{
			_isSaveHeroDeck[deckIndex]	= false;
			HeroInfo[] backupDeck		= fcSingleton<fcPlayerInfo>.Instance.deckInfo[deckIndex];
			for (int i = 0; i < backupDeck.Length; ++ i)
			{
				if ((backupDeck[i] != null && _tempHeroDeck[deckIndex][i] == 0)
					|| (backupDeck[i] == null && _tempHeroDeck[deckIndex][i] != 0)
					|| (backupDeck[i] != null && backupDeck[i].hero_no != _tempHeroDeck[deckIndex][i]))
				{
					return true;
				}
			}
		}
		return false;
	}

	private void _SaveCostDeck(int deckIndex)
	{
		
		// Only the guild battle deck is handled. Other deck indexes do nothing.
		HeroDeckType heroDeckType = (HeroDeckType)deckIndex;
		if (heroDeckType == HeroDeckType.GuildBattle)
		{
			// 길드가입이 안되있다
			if(fcSingleton<fcGuildManager>.Instance.p_Player_guild == null)
			{
				// 팝업 띄우고 끄고 파티덱창 닫기
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_GuildBattleDeck_No_Guild"), fcE_MESSAGEBOX_TYPE.OK, null);
				// Without a guild, the guild battle deck is emptied and the delayed toggle event
				// switches the deck view.
				for (int i = 0; i < fcSingleton<fcPlayerInfo>.Instance.guildBattleDeckInfo.Length; ++i )
				{
					fcSingleton<fcPlayerInfo>.Instance.guildBattleDeckInfo[i]	= null;
				}

				fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.HeroPanel_Toggle_PartyDeck_GuildBattleDelay) 
				                                                     { _data_int1 = (int)HeroDeckType.GuildBattle });
				return;
			}

			// 길드전 덱 코스트가 최대 코스트여야 한다.

			int maxCost = fcSingleton<fcDataManager>.Instance._other_data.p_GuildBattle_HeroMaxCost;
			// Over the cost limit, the save stops with a message.
			bool isSatisfied	= _CheckHeroDeckCost(deckIndex, maxCost);
			if(isSatisfied == false)
			{
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_GuildBattleDeck_CostOver"),  fcE_MESSAGEBOX_TYPE.OK, null);
				return;
			}

			ulong[] currentDeck = GetHeroDeckNo(deckIndex);
			// Counts filled slots. Fewer than 10 non-empty slots stops the save.
			int count = 0;
			for(int i = 0 ; i < currentDeck.Length; i++)
			{
				if(currentDeck[i] != 0)
				{
					++count;
				}
			}


			if(count < 10)
			{
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_GuildBattleDeck_Not_Enough_Hero"),  fcE_MESSAGEBOX_TYPE.OK, null);
				return;
			}

			// This consumes the baseline flag, so a deck saved here is not reported again by
			// SetHeroDeck_Req on close. A deck never edited in this session counts as unchanged.
			if(_checkDeckChange(deckIndex) == false)
			{
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_GuildBattleDeck_SameDeck"),  fcE_MESSAGEBOX_TYPE.OK, null);
				return;
			}

			fcSingleton<fcNetManager>.Instance.m_packetHandler_GuildBattle.SetGuildBattleDeckInfoReq(GetHeroDeckNo(deckIndex));
		}
	}
    #endregion
}

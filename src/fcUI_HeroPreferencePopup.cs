/*
 * Popup that ranks heroes by how often they were used in a chosen mode (Adventure, Outpost, Arena
 * or WorldBoss). _OpenUI takes the mode as its parameter, lays out the scroll area for that mode,
 * selects the filter tab for the current outpost day or world boss, and fills the list.
 * GetItemList picks the source list from player info using the stored tab or region index and
 * sorts it. SetItem turns that list into pooled fcUI_HeroPreferenceItem rows. The filter toggles
 * wired in OnAwake change the tab index and rebuild the list through the same SetItem path.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class fcUI_HeroPreferencePopup : fcUI_PopupBase
{
	[SerializeField] private fcUIButton _btnCover;
	[SerializeField] private fcUIButton _btnClose;

	[SerializeField] private Text _txtTitle;

	[SerializeField] private fcUI_ScrollRect _scrollRect;
	[SerializeField] private fcUI_GridLayoutGroup _scrollGrid;

	/// <summary>
	/// Outpost toggles are indexed by the value from _GetIndexByType(Outpost), and world boss
	/// toggles by a boss's position in the WorldBossData key order.
	/// </summary>
	[SerializeField] private fcUIToggle[] _lstOutpostFilter = new fcUIToggle[OutpostCount];
	[SerializeField] private fcUIToggle[] _lstWorldBossFilter = new fcUIToggle[WorldBossCount];

	public enum HeroPreferenceType
	{
		Adventure,
		Outpost,
		Arena,
		WorldBoss,
		Count
	}

	public enum fcE_Sub_Type
	{
		RefreshAdventurePreference
	}

	private const string ItemName = "UI_HeroPreferenceItem";

	private const int Filter_Count = 7;
	private const int OutpostCount = 7;
	private const int WorldBossCount = 4;

	/// <summary>
	/// Pool of row instances kept across refreshes; rows are hidden rather than destroyed when a
	/// list gets shorter.
	/// </summary>
	private List<fcUI_HeroPreferenceItem> _lstHeroPrefrenceItem = new List<fcUI_HeroPreferenceItem>();

	[SerializeField] private GameObject _goExtensionFilterAnchor;
	[SerializeField] private GameObject _goOutpostFilter;
	[SerializeField] private GameObject _goWorldBossFilter;
	[SerializeField] private GameObject _goLock;
	
	private int _tabIndex = 0;
	private int _outpostTabIndex = 0;
	private int _worldBosstabIndex = 0;
	private int _adventureSelectRegionIndex;

	public override fcE_UI_Type p_ui_type
	{
		get
		{
			return fcE_UI_Type.Popup_Common_HeroPrefrence;
		}
	}
	
	/// <summary>
	/// Starts at Count so the first _OpenUI always sees a change of type and runs SetUIByType.
	/// </summary>
	private fcUI_HeroPreferencePopup.HeroPreferenceType _prefrenceType = fcUI_HeroPreferencePopup.HeroPreferenceType.Count;

	/// <summary>
	/// Read by GetItemList for Adventure, so it must be set before the popup opens in that mode.
	/// </summary>
	public int adventureSelectRegionIndex
	{
		set{ _adventureSelectRegionIndex = value; }
	}

	protected override void OnAwake()
	{
		if (_txtTitle)
			_txtTitle.text = fcSingleton<fcGameText>.Instance.GetText("UI_Preference_Title", true);


		if (_btnCover)
			_btnCover.onClick.AddListener(_CloseWindow);

		if (_btnClose)
			_btnClose.onClick.AddListener(_CloseWindow);

		int outpostIndex = _GetIndexByType(fcUI_HeroPreferencePopup.HeroPreferenceType.Outpost);

		for (int i = 0; i < _lstOutpostFilter.Length; i++)
		{
			// Copy the loop variable, because a lambda capturing i would see its final value, not
			// this toggle's index.
			int tempOutpostIndex = i;
			Text txt = fcUIUtil.FindComponent<Text>(_lstOutpostFilter[i].gameObject, "Text");
			if (txt)
			{
				// The key is built from the enum name and position, e.g. Outpost and i = 2 give
				// "UI_Preference_Outpost_Filter2".
				txt.text = fcSingleton<fcGameText>.Instance.GetText( 
					string.Format("UI_Preference_{0}_Filter{1}", fcUI_HeroPreferencePopup.HeroPreferenceType.Outpost, i), true);
			}

			_lstOutpostFilter[i].onValueChanged.AddListener((bool isOn) => 
			{
				_OnOutpostToggleFilter(tempOutpostIndex, isOn);
			});

			// The listener is registered before this initial selection, so this assignment goes
			// through the same handler as a click.
			if (tempOutpostIndex == outpostIndex)
			{
				_lstOutpostFilter[i].isOn = true;
			}
		}


		int worldBossIndex = _GetIndexByType(fcUI_HeroPreferencePopup.HeroPreferenceType.WorldBoss);

		for (int i = 0; i < _lstWorldBossFilter.Length; i++)
		{
			int tempWorldBossIndex = i;
			Text txt = fcUIUtil.FindComponent<Text>(_lstWorldBossFilter[i].gameObject, "Text");
			if (txt)
			{
				txt.text = fcSingleton<fcGameText>.Instance.GetText(
					string.Format("UI_Preference_{0}_Filter{1}", fcUI_HeroPreferencePopup.HeroPreferenceType.WorldBoss, i), true);
			}

			_lstWorldBossFilter[i].onValueChanged.AddListener((bool isOn) =>
			{
				_OnWorldBossToggleFilter(tempWorldBossIndex, isOn);
			});

			// If the current boss key is not found, worldBossIndex equals the key count and no
			// toggle is turned on here.
			if (tempWorldBossIndex == worldBossIndex)
			{
				_lstWorldBossFilter[i].isOn = true;
			}
		}
		
		fcUIUtil.SetGameTextToChild(_goLock, "SpeechText", "UI_Preference_Lock");
	}

	protected override void _OpenUI(object param = null)
	{
		base._OpenUI();

		// The parameter must be a boxed HeroPreferenceType.
		HeroPreferenceType targetType = (HeroPreferenceType)param;

		if (this._prefrenceType != targetType)
		{
			SetUIByType(targetType);
		}

		this._prefrenceType = targetType;


		// Re-sync the filter tab with the current outpost day or world boss each time the popup
		// opens; turning the toggle on runs its handler, which stores the new tab index and
		// rebuilds the list.
		int tempTabIndex = _GetIndexByType(this._prefrenceType);
        if(this._prefrenceType == fcUI_HeroPreferencePopup.HeroPreferenceType.Outpost &&  this._outpostTabIndex != tempTabIndex)
		{
			_lstOutpostFilter[tempTabIndex].isOn = true;
		}
		else if(this._prefrenceType == fcUI_HeroPreferencePopup.HeroPreferenceType.WorldBoss && this._worldBosstabIndex != tempTabIndex && tempTabIndex < _lstWorldBossFilter.Length)
		{
			_lstWorldBossFilter[tempTabIndex].isOn = true;
		}

		SetItem(this._prefrenceType);
		SetActiveLock(GetItemList(targetType));
	}


	
	private void SetActiveLock(List< FavoriteHeroRankInfo > lstItem)
	{
		int count = lstItem == null ? 0 : lstItem.Count;
		// The lock notice is shown only when there is nothing to rank, including when no list
		// exists for the selected tab.
		fcUIUtil.SetActive(_goLock, count == 0);
	}

	private void SetUIByType(HeroPreferenceType type)
	{
		// These objects are activated first because the content size below reads
		// _goExtensionFilterAnchor.activeSelf.
		fcUIUtil.SetActive(_goExtensionFilterAnchor, type == fcUI_HeroPreferencePopup.HeroPreferenceType.Outpost || type == fcUI_HeroPreferencePopup.HeroPreferenceType.WorldBoss);
		fcUIUtil.SetActive(_goOutpostFilter, type == HeroPreferenceType.Outpost);
		fcUIUtil.SetActive(_goWorldBossFilter, type == HeroPreferenceType.WorldBoss);

		if (_scrollRect)
		{
            // Modes with a filter row get a shorter scroll view (720 instead of 819 high) placed
            // lower, leaving room for the toggles.
            switch(type)
			{
			case HeroPreferenceType.Outpost:
			case HeroPreferenceType.WorldBoss:
			_scrollRect.rectTransformBase.anchoredPosition3D = new Vector3(0f, -728f, 0f);
			_scrollRect.rectTransformBase.sizeDelta = new Vector2(720f, 720f);
				break;
			default:
				_scrollRect.rectTransformBase.anchoredPosition3D = new Vector3(0f, -676f, 0f);
				_scrollRect.rectTransformBase.sizeDelta = new Vector2(720f, 819f);
				break;
			}
		}

		if (_scrollRect)
		{
			// Default content height is 680 when the filter row is shown and 816 otherwise.
			_scrollRect.defaultContentSize = new Vector2(720f, _goExtensionFilterAnchor.activeSelf ? 680 : 816 );
		}
	}

	/// <summary>
	/// Instantiates a row, hands it to the grid and records it in the pool; the prefab must carry
	/// fcUI_HeroPreferenceItem.
	/// </summary>
	private fcUI_HeroPreferenceItem AddScrollItem(GameObject prefab)
	{
		GameObject goChild = GameObject.Instantiate(prefab);

		if (_scrollGrid)
		{
			_scrollGrid.AddScrollItem(goChild);
		}

		fcUI_HeroPreferenceItem item = goChild.GetComponent<fcUI_HeroPreferenceItem>();
		_lstHeroPrefrenceItem.Add(item);

		return item;
	}

	private void SetItem(HeroPreferenceType type)
	{
		// A null list is treated as an empty ranking throughout this method.
		List< FavoriteHeroRankInfo > lstItem = GetItemList(type);

		GameObject goItemResource = fcResourceManager.LoadPrefab(ItemName, fcE_Preload_Type.None, true);

		int itemCount = lstItem == null ? 0 : lstItem.Count;

		// When the new list is shorter than the pool, trailing rows are hidden; rows still needed
		// are re-activated in the loop below.
		if (_lstHeroPrefrenceItem.Count > itemCount)
		{
			int _canDestroyMaxCount = Mathf.Max(0, itemCount - 1);
			for (int i = _canDestroyMaxCount; i < _lstHeroPrefrenceItem.Count; i++)
				_lstHeroPrefrenceItem[i].gameObject.SetActive(false);
		}

		//Update List
		long totalCount = 0;
		// The sum of all use counts is the denominator for each row's gauge.
		if (lstItem != null)
		{
			for (int i = 0; i < lstItem.Count; i++)
			{
				totalCount += lstItem[i]._use_cnt;
			}
		}

		int curIndexer = 0;
		for (int i = 0; i < itemCount; i++)
		{
			fcUI_HeroPreferenceItem scrollItem = null;

			// Reuse an existing pooled row when there is one, and instantiate only for the part of
			// the list the pool does not yet cover.
			if (_lstHeroPrefrenceItem.Count > curIndexer)
			{
				scrollItem = _lstHeroPrefrenceItem[curIndexer];
			}
			else
			{
				scrollItem = AddScrollItem(goItemResource);
			}

			bool isPossible = itemCount > curIndexer;
			scrollItem.gameObject.SetActive(isPossible);

			if (isPossible)
			{
				// curIndexer is also the rank index, so the sorted order from GetItemList decides
				// the displayed ranks.
				scrollItem.SetData(curIndexer, lstItem[curIndexer], totalCount);

				if (_scrollGrid)
				{
					_scrollGrid.UpdateThisItemPostion(curIndexer);
				}

				curIndexer++;
			}
		}

		SetActiveLock(lstItem);


		if (_scrollGrid)
		{
			// Grid, panel and scroll content are resized for the new count, and the scroll returns
			// to its start position.
			_scrollGrid._UpdatePanelSize(itemCount);
		}

		if (_scrollRect)
		{
			_scrollRect.UpdateContentObjectSize(_scrollGrid, itemCount, 1f, true);
			_scrollRect.ResetMovePosition();
		}
	}

	private void _OnOutpostToggleFilter(int index, bool isOn)
	{
		// Ignores toggles being switched off and re-selection of the current tab, so each real tab
		// change rebuilds the list once.
		if (isOn && _outpostTabIndex != index)
		{
			_outpostTabIndex = index;

			SetItem(fcUI_HeroPreferencePopup.HeroPreferenceType.Outpost);
		}
	}

	private void _OnWorldBossToggleFilter(int index, bool isOn)
	{
		if (isOn && _worldBosstabIndex != index)
		{
			_worldBosstabIndex = index;

			SetItem(fcUI_HeroPreferencePopup.HeroPreferenceType.WorldBoss);
		}
	}

	private List< FavoriteHeroRankInfo > GetItemList(HeroPreferenceType type)
	{
		// Arena and Adventure copy entries into this new list; Outpost and WorldBoss replace it
		// with the list stored in player info, or null if the key is absent.
		List< FavoriteHeroRankInfo > lstItem = new List<FavoriteHeroRankInfo>();

		switch (type)
		{
			case HeroPreferenceType.Outpost:
				// The stored lists are keyed by outpost tab index.
				fcSingleton<fcPlayerInfo>.Instance.lstFavoriteHeroRankOutpost.TryGetValue(_outpostTabIndex, out lstItem);
			break;
			case HeroPreferenceType.Arena:

			lstItem.AddRange(fcSingleton<fcPlayerInfo>.Instance.lstFavoriteHeroRankArena);

			break;
			case HeroPreferenceType.Adventure:

		// A region index with no stored list leaves the result empty rather than null.
		if (fcSingleton<fcPlayerInfo>.Instance.lstFavoriteHeroRankAdventure.ContainsKey( _adventureSelectRegionIndex))
				lstItem.AddRange(fcSingleton<fcPlayerInfo>.Instance.lstFavoriteHeroRankAdventure[_adventureSelectRegionIndex]);

			break;

			case HeroPreferenceType.WorldBoss:

				Dictionary<int, fcDataInfoBase> dataList = fcSingleton<fcDataManager>.Instance._data_list[(int)fcE_DATAINFO_TYPE.WorldBossData];

				int i = 0;
				// The tab index is a position in the key enumeration of WorldBossData, which is
				// turned back into a boss key here; e.g. keys 101, 102, 103 with tab 1 select 102.
				foreach (int bossKey in dataList.Keys)
				{
					if (i == _worldBosstabIndex)
					{
						fcSingleton<fcPlayerInfo>.Instance.lstFavoriteHeroRankWorldBoss.TryGetValue(bossKey, out lstItem);
						break;
					}
					i++;
				}

			break;
		}

		if (lstItem != null)
		{
			// Sort in place by use count descending, then by hero key ascending; e.g. (key 5, 10
			// uses), (key 3, 10 uses), (key 7, 20 uses) sort as 7, 3, 5. For Outpost and WorldBoss
			// this reorders the list held in player info.
			lstItem.Sort((FavoriteHeroRankInfo x, FavoriteHeroRankInfo y) =>
			{
				if (x._use_cnt > y._use_cnt)
					return -1;

				if (x._use_cnt < y._use_cnt)
					return 1;

				if (x._hero_key < y._hero_key)
					return -1;

				if (x._hero_key > y._hero_key)
					return 1;

				return 0;
			});
		}

		return lstItem;
	}

	private int _GetIndexByType(HeroPreferenceType type)
	{
		switch (type)
		{
			case HeroPreferenceType.Outpost:
				// The outpost weekday value is used directly as the filter toggle index.
				return fcSingleton<fcPlayerInfo>.Instance.outpostInfo.wday;

			case HeroPreferenceType.WorldBoss:
				int index = 0;

				Dictionary<int, fcDataInfoBase> dataList = fcSingleton<fcDataManager>.Instance._data_list[(int)fcE_DATAINFO_TYPE.WorldBossData];

				// Same enumeration as GetItemList, so the index it returns maps back to the same
				// boss key there.
				foreach (int bossKey in dataList.Keys)
				{
					if (bossKey == fcSingleton<fcBattleManager>.Instance.worldBossInfo._boss_key)
						break;

					index++;
				}

				return index;

			default:
				return 0;
		}
	}
}

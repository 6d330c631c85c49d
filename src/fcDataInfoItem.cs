/*
 * Describes one item: its type, sub type, grade, rarity, icon, reward and upgrade keys, and
 * shortcut flags. Load reads the sheet and files experience potions into the manager's lists, and
 * Load_Trans fills the name and description. DoSubAfterLoad counts the item's reward places and
 * raises the manager's shared maximum. CheckData rejects rows whose type or grade is Count or
 * whose icon is empty.
 */
using System.Collections.Generic;
using UnityEngine;


public class fcDataInfoItem : fcDataInfoBase
{
	/// <summary>
	/// Count is the initial value, which CheckData treats as an error.
	/// </summary>
	public fcE_ITEM_TYPE	_itemType = fcE_ITEM_TYPE.Count;
	public fcE_ITEM_SUB_TYPE _item_sub_type;
	public ITEM_GRADE_TYPE	_itemGrade = ITEM_GRADE_TYPE.Count;
	public ITEM_RARITY_TYPE _itemRarity;
	public int 				_gainStageSky;						// 아이템 획득 경로(스테이지 키값)
	public int				_expValue;							// 아이템 사용 시 획득 경험치
	public string 			_icon = string.Empty;				// 아이템 아이콘
	public int				_itemUpgradeKey;					// 카드 업그레이드 그룹 키
	public int				_heroGoodsCombineKey;
	public int				_rewardGroupKey;

	public string			_description_key = string.Empty;
	public string			_description = string.Empty;

	//소재 획득 경로
	private Dictionary<fcUI_Define.UI_RewardPlace.RewardPlaceGroupType, List<fcUI_RewardPlaceInfo>> _dicRewardPlaceInfo = new Dictionary<fcUI_Define.UI_RewardPlace.RewardPlaceGroupType, List<fcUI_RewardPlaceInfo>>();

	public bool				_isShortcut_Stage;
	public bool				_isShortcut_Shop;
	public bool				_isShortcut_Company;
	public bool				_isShortcut_MiniMap;
	public bool				_isShortcut_StarGate;

	/// <summary>
	/// Exposes the dictionary itself, so anything added through it changes the total that
	/// DoSubAfterLoad computes.
	/// </summary>
	public Dictionary<fcUI_Define.UI_RewardPlace.RewardPlaceGroupType, List<fcUI_RewardPlaceInfo>> dicRewardPlaceInfo
	{
		get
		{
			return _dicRewardPlaceInfo;
		}
	}

	#region
	private int _rewardPlaceInfoCount;
	public int rewardPlaceInfoCount
	{
		get
		{
			return _rewardPlaceInfoCount;
		}
	}
	#endregion
	public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
	{
		fcE_DATA_LOAD_RESULT t_rt = base.Load(dataSheet);
		if (t_rt != fcE_DATA_LOAD_RESULT.OK)
		{
			return t_rt;
		}

		string t_String = string.Empty;

		if (!dataSheet.GetData("ItemType", ref t_String, false))
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}
		_itemType = fcDataType.GetItemType(t_String);

		if (!dataSheet.GetData("ItemSubType", ref t_String, false))
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}
		_item_sub_type = fcDataType.GetItemSubType(t_String);
			


		int t_Value = 0;
		if (!dataSheet.GetData("ItemGrade", ref t_Value, false))
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}
		// The integer is cast to the enum without a range check; CheckData catches only the value
		// equal to Count.
		_itemGrade = (ITEM_GRADE_TYPE)t_Value;

		if (!dataSheet.GetData("ItemRarity", ref t_String, false))
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}
		_itemRarity = fcDataType.GetItemRarityType(t_String);
		
		if (!dataSheet.GetData("GainStageKey", ref _gainStageSky, false))
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}
		if (!dataSheet.GetData("ExpValue", ref _expValue, false))
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}
		if (!dataSheet.GetData("IconResource", ref _icon, false))
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}
		if (!dataSheet.GetData("ItemUpgradeKey", ref _itemUpgradeKey, false))
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}
		if (!dataSheet.GetData("HeroGoodsCombineKey", ref _heroGoodsCombineKey, false))
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}
		if (!dataSheet.GetData("RewardGroupKey", ref _rewardGroupKey, false)) return fcE_DATA_LOAD_RESULT.FAIL;

		if (!dataSheet.GetData("Shortcut_Stage", ref _isShortcut_Stage, false)) return fcE_DATA_LOAD_RESULT.FAIL;
		if (!dataSheet.GetData("Shortcut_Shop", ref _isShortcut_Shop, false)) return fcE_DATA_LOAD_RESULT.FAIL;
		if (!dataSheet.GetData("Shortcut_Company", ref _isShortcut_Company, false)) return fcE_DATA_LOAD_RESULT.FAIL;
		if (!dataSheet.GetData("Shortcut_MiniMap", ref _isShortcut_MiniMap, false)) return fcE_DATA_LOAD_RESULT.FAIL;
		if (!dataSheet.GetData("Shortcut_StarGate", ref _isShortcut_StarGate, false)) return fcE_DATA_LOAD_RESULT.FAIL;


		// Turns each literal backslash-n pair in _description into a newline. Replace swaps every
		// occurrence at once, so the loop normally stops after one pass, and chk caps it at 100
		// passes. It works on whatever _description holds when Load runs.
		int chk = 0;
		//텍스트 치환
		while (_description.IndexOf("\\n") != -1)
		{
			_description = _description.Replace("\\n", "\n");
			chk++;
			if (chk >= 100) break;
		}

		// Only ExpPotion and CardExpPotion items are added to a manager list here; other types are
		// not.
		if (_itemType == fcE_ITEM_TYPE.ExpPotion)
		{
			fcSingleton<fcDataManager>.Instance._dataExpItem.Add(this);
		}
		else if (_itemType == fcE_ITEM_TYPE.CardExpPotion)
		{
			fcSingleton<fcDataManager>.Instance._dataCardExpItem.Add(this);
		}

		return fcE_DATA_LOAD_RESULT.OK;
	}

	public override bool Load_Trans(fcDataSheet dataSheet, bool load_text = true)
	{
		// Name goes into the base class's _name_key and _name fields, and Desc fills the
		// description key and text.
		Load_Trans_String(dataSheet, "Name", ref _name_key, ref _name, load_text);
		Load_Trans_String(dataSheet, "Desc", ref _description_key, ref _description, load_text);

		return true;
	}

	public override bool DoSubAfterLoad()
	{
		if (!base.DoSubAfterLoad()) return false;
		
		fcUIUtil.SetItemRewardPlaceList(this);

		// Reset before summing, so a repeated call does not add to an earlier total.
		_rewardPlaceInfoCount = 0;

		foreach (var item in _dicRewardPlaceInfo.Values)
		{
			_rewardPlaceInfoCount += item.Count;
		}

		// Keeps the largest reward-place count over all items. Lists of 2 and 3 entries give 5,
		// which replaces a manager maximum of 4 but not one of 6.
		fcSingleton<fcDataManager>.Instance.contentRewardPlaceListMax = Mathf.Max(_rewardPlaceInfoCount, fcSingleton<fcDataManager>.Instance.contentRewardPlaceListMax);
		
		return true;
	}

	public override bool CheckData()
	{
		if (_itemType == fcE_ITEM_TYPE.Count)
		{
			return this.PrintError("item type is error !!! ", true);
		}

		if (_itemGrade == ITEM_GRADE_TYPE.Count)
		{
			return this.PrintError("item grade is error !!! ", true);
		}

		if (_icon == string.Empty)
		{
			return this.PrintError("item icon is null !!! ", true);
		}

		return true;
	}
}

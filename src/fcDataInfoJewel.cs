/*
 * Describes one jewel: its type, costume slot, rarity, skill-stat, break, enhance and
 * enhance-condition group keys, icon and shortcut flags. Load reads the sheet and hands the row to
 * the manager's SetJewelKeyByBreakGroupKey. DoAfterLoad registers the icon before the base step.
 * DoSubAfterLoad counts reward places the same way the item class does and raises the manager's
 * shared maximum.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Hashtable = System.Collections.Hashtable;

public class fcDataInfoJewel : fcDataInfoBase
{
	public JewelType		_jewel_type;				// 보석 타입
	public ITEM_RARITY_TYPE			_rarity;
	public int				_jewelskillStatGroupKey;		// 보석 그룹 키값
	public int				_breakGroupKey;				// 분해 그룹 키값
	public int				_enhanceGroupKey;				// 강화 그룹 키값
	public int				_enchanceConditionGroupKey;
	
	public bool				_isShortcut_MiniMap;
	public bool				_isShortcut_StarGate;

	//소재 획득 경로
	private Dictionary<fcUI_Define.UI_RewardPlace.RewardPlaceGroupType, List<fcUI_RewardPlaceInfo>> _dicRewardPlaceInfo = new Dictionary<fcUI_Define.UI_RewardPlace.RewardPlaceGroupType, List<fcUI_RewardPlaceInfo>>();

	public CostumeType _slot_type = CostumeType.Count;
	public	string				_iconName = string.Empty;

	/// <summary>
	/// These three start true while MiniMap and StarGate start false, but Load reads all five from
	/// their Shortcut columns.
	/// </summary>
	public bool _isShortcut_Stage = true;
	public bool _isShortcut_Company = true;
	public bool _isShortcut_Shop = true;

	public Dictionary<fcUI_Define.UI_RewardPlace.RewardPlaceGroupType, List<fcUI_RewardPlaceInfo>> dicRewardPlaceInfo
	{
		get
		{
			return _dicRewardPlaceInfo;
		}
	}

	#region
	private int _rewardPlaceInfoCount;
	/// <summary>
	/// The same total the item class exposes as rewardPlaceInfoCount, here with a p_ prefix; it
	/// stays 0 until DoSubAfterLoad runs.
	/// </summary>
	public int p_rewardPlaceInfoCount
	{
		get
		{
			return _rewardPlaceInfoCount;
		}
	}
	#endregion
	public fcDataInfoJewel()
	{
	}
	
	public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
	{
		fcE_DATA_LOAD_RESULT t_rt = base.Load(dataSheet);
		if (t_rt != fcE_DATA_LOAD_RESULT.OK)
		{
			return t_rt;
		}
		
		string t_String = string.Empty;

		if (!dataSheet.GetData("JewelType", ref t_String, false))
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}
		_jewel_type = fcDataType.GetJewelType(t_String);
		
		if (!dataSheet.GetData("CostumeType", ref t_String, false))
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}
		_slot_type = fcDataType.GetCostumeType(t_String);

		if (!dataSheet.GetData("Rarity", ref t_String, false))
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}
		_rarity = fcDataType.GetItemRarityType(t_String);


		if (!dataSheet.GetData("JewelSkillStatGroupKey", ref _jewelskillStatGroupKey, false))
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}
		if (!dataSheet.GetData("BreakGroupKey", ref _breakGroupKey, false))
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}
		if (!dataSheet.GetData("EnhanceGroupKey", ref _enhanceGroupKey, false))
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}
		if (!dataSheet.GetData("EnhanceConditionGroupKey", ref _enchanceConditionGroupKey, false))
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}
		if (!dataSheet.GetData("ResIcon", ref _iconName, false))
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}

		if (!dataSheet.GetData("Shortcut_Stage", ref _isShortcut_Stage, false)) return fcE_DATA_LOAD_RESULT.FAIL;
		if (!dataSheet.GetData("Shortcut_Shop", ref _isShortcut_Shop, false)) return fcE_DATA_LOAD_RESULT.FAIL;
		if (!dataSheet.GetData("Shortcut_Company", ref _isShortcut_Company, false)) return fcE_DATA_LOAD_RESULT.FAIL;
		if (!dataSheet.GetData("Shortcut_MiniMap", ref _isShortcut_MiniMap, false)) return fcE_DATA_LOAD_RESULT.FAIL;
		if (!dataSheet.GetData("Shortcut_StarGate", ref _isShortcut_StarGate, false)) return fcE_DATA_LOAD_RESULT.FAIL;

		// Registration comes after every column read, so a row that fails any read is not
		// registered by break group key.
		fcSingleton<fcDataManager>.Instance.SetJewelKeyByBreakGroupKey(this);

		return fcE_DATA_LOAD_RESULT.OK;
	}
	
	public override bool DoAfterLoad()
	{
		// The icon is registered before base.DoAfterLoad, and the base result becomes this
		// method's result.
		fcSingleton<fcDataManager>.Instance.SetJewelIconData(this);
		return base.DoAfterLoad();
	}

	public override bool DoSubAfterLoad()
	{
		if (!base.DoSubAfterLoad()) return false;

		fcUIUtil.SetJewelRewardPlaceList(this);

		// Reset before summing every list in the dictionary after
		// fcUIUtil.SetJewelRewardPlaceList(this) has run, so repeated calls do not accumulate.
		_rewardPlaceInfoCount = 0;
		
		foreach (var item in _dicRewardPlaceInfo.Values)
		{
			_rewardPlaceInfoCount += item.Count;
		}

		// Updates the same running maximum as the item class. For example, 3 entries against a
		// maximum of 5 leave 5.
		fcSingleton<fcDataManager>.Instance.contentRewardPlaceListMax = Mathf.Max(_rewardPlaceInfoCount, fcSingleton<fcDataManager>.Instance.contentRewardPlaceListMax);

		return true;
	}
}

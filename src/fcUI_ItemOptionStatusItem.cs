/*
 * Shows one equipment stat line, its name and its formatted value, after converting the equipment
 * stat type to the matching hero stat type. SetChangeData also reports whether the stat differs
 * from the one shown before.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcUI_ItemOptionStatusItem : fcMono
{
	[SerializeField] Text _txtStatName = null;
	[SerializeField] Text _txtStatValue = null;

	EquipmentStatInfo _statInfo = null;

	public void SetData(EquipmentStatInfo statInfo)
	{
		_statInfo = statInfo;
		_Show(statInfo);
	}

	public bool SetChangeData(EquipmentStatInfo statInfo)
	{
		if (statInfo == null)
			return false;

		// True on the first set or when the type or value changed. A null input keeps the old stat
		// and returns false.
		bool isChanged = _statInfo == null || _statInfo.type != statInfo.type || _statInfo.value != statInfo.value;
		_statInfo = statInfo;
		_Show(statInfo);
		return isChanged;
	}

	void _Show(EquipmentStatInfo statInfo)
	{
		if (statInfo == null)
			return;

		HERO_STAT_TYPE statType = fcUIUtil.GetHeroStatTypeByEquipmentStatType((EquipmentStatType)statInfo.type);
		if (_txtStatName != null)
			_txtStatName.text = fcSingleton<fcGameText>.Instance.GetText("UI_Stat_" + statType, true);
		if (_txtStatValue != null)
			_txtStatValue.text = fcUIUtil.ConvertHeroStatValueToString(statType, statInfo.value, 0f, false, false);
	}
}

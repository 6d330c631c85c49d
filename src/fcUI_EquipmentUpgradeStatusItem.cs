/*
 * Shows one equipment stat row of an upgrade preview: the stat name, its current value and the
 * value after the upgrade. The result is highlighted and an arrow shown only when it differs from
 * the current value, and a separate mark flags a stat the upgrade adds; a null stat leaves the row
 * unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcUI_EquipmentUpgradeStatusItem : fcMono
{
	[SerializeField] Text _txtStatName = null;
	[SerializeField] Text _txtCurrentValue = null;
	[SerializeField] Text _txtResultValue = null;
	[SerializeField] GameObject _goArrow = null;
	[SerializeField] GameObject _goAddStat = null;

	public void SetData(EquipmentStatInfo statInfo, float resultValue, bool isAddStat)
	{
		if (statInfo == null)
			return;

		HERO_STAT_TYPE statType = fcUIUtil.GetHeroStatTypeByEquipmentStatType((EquipmentStatType)statInfo.type);
		// Exact float comparison, so any difference at all counts as a change.
		bool isChanged = resultValue != statInfo.value;

		if (_txtStatName != null)
			_txtStatName.text = fcSingleton<fcGameText>.Instance.GetText("UI_Stat_" + statType, true);
		if (_txtCurrentValue != null)
			_txtCurrentValue.text = fcUIUtil.ConvertHeroStatValueToString(statType, statInfo.value, 0f, false, false);
		if (_txtResultValue != null)
		{
			_txtResultValue.text = fcUIUtil.ConvertHeroStatValueToString(statType, resultValue, 0f, false, false);
			_txtResultValue.color = isChanged ? fcUIUtil.HERO_UPGRADE_ON_COLOR : Color.white;
		}
		fcUIUtil.SetActive(_goArrow, isChanged);
		fcUIUtil.SetActive(_goAddStat, isAddStat);
	}
}

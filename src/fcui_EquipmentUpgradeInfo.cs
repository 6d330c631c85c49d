/*
 * Pairs an equipment record with a level-up flag, taking the record directly or looking it up by
 * serial number.
 */
using UnityEngine;
using System.Collections;									// 반드시 추가
using UnityEngine.UI;											// UI 관련

public class fcui_EquipmentUpgradeInfo
{
	public EquipmentInfo _info;
	public bool _levelup = true;

	public fcui_EquipmentUpgradeInfo(ulong serial_no, bool levelup)
	{
		_info = fcSingleton<fcPlayerInfo>.Instance.GetEquipmentInfo(serial_no);
		_levelup = levelup;
    }

	public fcui_EquipmentUpgradeInfo(EquipmentInfo info, bool levelup)
	{
		_info = info;
		_levelup = levelup;
	}
}

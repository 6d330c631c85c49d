/*
 * Wraps one piece of equipment with its position index, and looks up its equipment data record by
 * key once in the constructor. After that it only exposes the three values read-only.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcEquipmentGroupItemInfo
{
	private EquipmentInfo _equipmentinfo;
	private int _index = 0;
	private fcDataInfoEquipment _equipmentdata = null;
	
	public fcEquipmentGroupItemInfo(EquipmentInfo info,int index)
	{
		_equipmentinfo = info;
		_index = index; 
		// The record is fetched here only once, so later changes to the equipment's key are not
		// reflected in p_Equipmentdata.
		_equipmentdata = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoEquipment>(_equipmentinfo.key, fcE_DATAINFO_TYPE.Equipment);		
	}

 	public EquipmentInfo p_Equipmentinfo
	{
		get
		{
			return _equipmentinfo;
		}
	}

	public int p_Index
	{
		get
		{
			return _index;
		}
	}

	public fcDataInfoEquipment p_Equipmentdata
	{
		get
		{
			return _equipmentdata;
		}
	}
}

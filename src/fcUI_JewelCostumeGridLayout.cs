/*
 * Grid of the player's jewels that fit one costume's slot type, sorted highest grade first, each
 * drawn by a pooled fcUI_JewelItem_Costume added through AddScrollItem. RefreshJewelList rebuilds
 * the pool and restarts the base positioning coroutine. RefreshJewelInfo either rebuilds with the
 * remembered hero and costume, or refreshes only the entry holding a given jewel.
 */
using System.Collections.Generic;
using UnityEngine;

public class fcUI_JewelCostumeGridLayout : fcUI_GridLayoutGroup
{
	[SerializeField] string _dragResourceName = "UX_JewelItemCostume";

	List<fcUI_JewelItem_Costume> _lstCostumeJewelDragInfo = new List<fcUI_JewelItem_Costume>();
	HeroInfo _heroInfo = null;
	int _costumeKey = 0;

	public List<fcUI_JewelItem_Costume> p_LstCostumeJewelDragInfo { get { return _lstCostumeJewelDragInfo; } }

	public override void AddScrollItem(GameObject goChild)
	{
		base.AddScrollItem(goChild);
		// Both lists are appended in the same call, so entry i here and child i in the base list
		// stay matched.
		_lstCostumeJewelDragInfo.Add(fcUIUtil.CreateComponent<fcUI_JewelItem_Costume>(goChild));
	}

	public void RefreshJewelList(HeroInfo heroInfo, int costumeKey)
	{
		_heroInfo = heroInfo;
		_costumeKey = costumeKey;

		fcDataInfoCostume costumeData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCostume>(costumeKey, fcE_DATAINFO_TYPE.Costume);
		List<fcJewelInfo> lstJewel = new List<fcJewelInfo>();
		if (costumeData != null)
		{
			foreach (fcJewelInfo jewel in fcSingleton<fcPlayerInfo>.Instance.p_DicJewelInfo.Values)
			{
				if (jewel.JewelData != null && jewel.JewelData._slot_type == costumeData._costume_type)
					lstJewel.Add(jewel);
			}
		}
		lstJewel.Sort((x, y) => y.p_Grade.CompareTo(x.p_Grade));

		GameObject prefab = null;
		for (int i = 0; i < lstJewel.Count; i++)
		{
			if (i >= _lstCostumeJewelDragInfo.Count)
			{
				if (prefab == null)
					prefab = fcResourceManager.LoadPrefab(_dragResourceName);
				GameObject go = null;
				// The instance is created without a parent, and AddScrollItem then moves it under
				// the content.
				fcUIUtil.CreateUIInstanceObject(out go, prefab, null);
				if (go == null)
					break;
				AddScrollItem(go);
			}
			fcUIUtil.SetActive(_lstCostumeJewelDragInfo[i], true);
			_lstCostumeJewelDragInfo[i].SetData(lstJewel[i], heroInfo, costumeKey);
		}
		for (int i = lstJewel.Count; i < _lstCostumeJewelDragInfo.Count; i++)
			fcUIUtil.SetActive(_lstCostumeJewelDragInfo[i], false);

		// Restarting by name drops any layout pass still running, so only the newest list gets
		// positioned.
		StopCoroutine("UpdateChildrenPosition");
		StartCoroutine("UpdateChildrenPosition");
	}

	public void RefreshJewelInfo(int slotNo)
	{
		// Rebuilds only while active, because a coroutine cannot be started on an inactive object.
		if (IsActive)
			RefreshJewelList(_heroInfo, _costumeKey);
	}

	public void RefreshJewelInfo(ulong jewelNo)
	{
		for (int i = 0; i < _lstCostumeJewelDragInfo.Count; i++)
		{
			fcUI_JewelItem_Costume item = _lstCostumeJewelDragInfo[i];
			if (item.p_JewelInfo != null && item.p_JewelInfo.p_Jewel_serial_no == jewelNo)
				item.Refresh();
		}
	}
}

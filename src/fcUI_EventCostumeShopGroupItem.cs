/*
 * Lays out one costume-shop group per event that has shop data, stacked top-down under this
 * object, and reuses pooled fcUI_CostumeShopGroupItem instances across refreshes.
 * RefreshEventCostumeShopItem fills and positions the pool, hides the surplus and resizes the
 * scroll content. GroupUpdate and CheckComplete forward only to groups left active.
 */
using System.Collections.Generic;
using UnityEngine;

public class fcUI_EventCostumeShopGroupItem : fcMono
{
	[SerializeField] string _itemResourceName = "UX_CostumeShopGroupItem";
	[SerializeField] float _spacing = 10f;

	List<fcUI_CostumeShopGroupItem> _lstGroup = new List<fcUI_CostumeShopGroupItem>();

	public void RefreshEventCostumeShopItem(fcUI_ScrollRect scrollRect, List<EventDungeonInfo> lstInfo)
	{
		int count = 0;
		float posY = 0f;
		GameObject prefab = null;
		if (lstInfo != null)
		{
			for (int i = 0; i < lstInfo.Count; i++)
			{
				List<fcDataInfoCostumeShop> lstShop = fcSingleton<fcDataManager>.Instance.GetCostumeShopDataList(lstInfo[i]._event_key);
				if (lstShop == null || lstShop.Count == 0)
					continue;

				// Events without shop data are skipped, so count can trail i, and the pool grows
				// only when every pooled group is in use. A failed instantiation ends the loop.
				if (count >= _lstGroup.Count)
				{
					if (prefab == null)
						prefab = fcResourceManager.LoadPrefab(_itemResourceName);
					GameObject go = null;
					fcUIUtil.CreateUIInstanceObject(out go, prefab, gameObject);
					if (go == null)
						break;
					_lstGroup.Add(fcUIUtil.CreateComponent<fcUI_CostumeShopGroupItem>(go));
				}

				fcUI_CostumeShopGroupItem group = _lstGroup[count++];
				fcUIUtil.SetActive(group, true);
				group.SetData(lstInfo[i], lstShop);

				RectTransform rt = group.rectTransform;
				if (rt != null)
				{
					fcUIUtil.SetAnchorPreset(ref rt, fcUIUtil.AnchorType.Top_Center);
					// Each center sits half a cell below the running top edge. With cellSize 200
					// and spacing 10, the first group centers at -100, posY becomes -210, and the
					// second group centers at -310.
					rt.anchoredPosition3D = new Vector3(0f, posY - group.cellSize * 0.5f, 0f);
				}
				posY -= group.cellSize + _spacing;
			}
		}
		for (int i = count; i < _lstGroup.Count; i++)
			fcUIUtil.SetActive(_lstGroup[i], false);

		if (scrollRect != null)
			scrollRect.UpdateContentObjectSize();
	}

	public void GroupUpdate()
	{
		for (int i = 0; i < _lstGroup.Count; i++)
		{
			if (_lstGroup[i].IsActiveSelf)
				_lstGroup[i].GroupUpdate();
		}
	}

	public void CheckComplete()
	{
		for (int i = 0; i < _lstGroup.Count; i++)
		{
			if (_lstGroup[i].IsActiveSelf)
				_lstGroup[i].CheckComplete();
		}
	}
}

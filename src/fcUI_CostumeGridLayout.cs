/*
 * Lists a hero's costumes as grid cells and filters them by costume part. RefreshCostumeList takes
 * the hero's costumes from data sorted by sort order, reuses cells by position, creates more from
 * a prefab when needed, hides extra cells, and reapplies the last part filter. Show_Parts changes
 * that filter and relays out the grid, and SelectOne and ReSetSelect set the selection mark across
 * all cells.
 */
using System.Collections.Generic;
using UnityEngine;

public class fcUI_CostumeGridLayout : fcUI_GridLayoutGroup
{
	[SerializeField] string _dragResourceName = "UX_CostumeItem";

	List<fcUI_CostumeDragInfo> _lstCostumeDragInfo = new List<fcUI_CostumeDragInfo>();
	/// <summary>
	/// Count means no filter: every cell with costume data shows.
	/// </summary>
	fcE_CostumeViewPart _showPart = fcE_CostumeViewPart.Count;

	public List<fcUI_CostumeDragInfo> p_LstCostumeDragInfo { get { return _lstCostumeDragInfo; } }

	public override void AddScrollItem(GameObject goChild)
	{
		base.AddScrollItem(goChild);
		// Every child added to the grid gets a costume cell component, so the cell list follows
		// the order in which children are added.
		fcUI_CostumeDragInfo info = fcUIUtil.CreateComponent<fcUI_CostumeDragInfo>(goChild);
		_lstCostumeDragInfo.Add(info);
	}

	public void RefreshCostumeList(HeroInfo heroInfo)
	{
		List<fcDataInfoCostume> lstCostume = null;
		if (heroInfo != null)
			fcSingleton<fcDataManager>.Instance.GetCostumeDataByHeroKey(heroInfo.hero_key, ref lstCostume);
		// A copy is sorted so the data manager's list keeps its order; no hero or no data gives an
		// empty list, and every cell is hidden.
		lstCostume = lstCostume != null ? new List<fcDataInfoCostume>(lstCostume) : new List<fcDataInfoCostume>();
		lstCostume.Sort((x, y) => x._sortOrder.CompareTo(y._sortOrder));

		GameObject prefab = null;
		for (int i = 0; i < lstCostume.Count; i++)
		{
			if (i >= _lstCostumeDragInfo.Count)
			{
				if (prefab == null)
					prefab = fcResourceManager.LoadPrefab(_dragResourceName);
				GameObject go = null;
				fcUIUtil.CreateUIInstanceObject(out go, prefab, null);
				// If creation fails the loop stops, and the remaining costumes get no cell.
				if (go == null)
					break;
				AddScrollItem(go);
			}
			_lstCostumeDragInfo[i].SetData(heroInfo, lstCostume[i]);
		}
		for (int i = lstCostume.Count; i < _lstCostumeDragInfo.Count; i++)
			fcUIUtil.SetActive(_lstCostumeDragInfo[i], false);

		Show_Parts(_showPart);
	}

	public void Show_Parts(fcE_CostumeViewPart part)
	{
		_showPart = part;
		for (int i = 0; i < _lstCostumeDragInfo.Count; i++)
		{
			fcUI_CostumeDragInfo info = _lstCostumeDragInfo[i];
			// A cell shows when it has costume data and either the filter is Count or its type
			// converts to the chosen part.
			bool show = info.p_Costume_data != null
				&& (part == fcE_CostumeViewPart.Count || fcUI_HeroInfo_Costume_Parts.fcCostumeItemView.ConvertViewType(info.p_Costume_data._costume_type) == part);
			fcUIUtil.SetActive(info, show);
		}

		// Stopping before starting keeps a single layout pass running when the filter changes
		// quickly.
		StopCoroutine("UpdateChildrenPosition");
		StartCoroutine("UpdateChildrenPosition");
	}

	public void SelectOne(int costumeKey)
	{
		for (int i = 0; i < _lstCostumeDragInfo.Count; i++)
			_lstCostumeDragInfo[i].SetSelect(_lstCostumeDragInfo[i].p_costume_key == costumeKey);
	}

	public void ReSetSelect()
	{
		for (int i = 0; i < _lstCostumeDragInfo.Count; i++)
			_lstCostumeDragInfo[i].SetSelect(false);
	}
}

/*
 * Rebuilds a scroll list of ranking rows for one region boss from the player's stored rank list. A
 * refresh requested while the object is inactive is stored and replayed in OnEnable. After the
 * rows are added, the grid's position coroutine runs and _UpdatePanelSize waits for it before
 * resizing the content.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class fcUI_StageBossStartScrollRect : fcUI_ScrollRect
{
	fcUI_GridLayoutGroup _grid_layout = null;
	/// <summary>
	/// Pending boss number for a deferred refresh; 0 means nothing is pending.
	/// </summary>
	long _region_boss_no = 0;

	protected override void Awake()
	{
		_grid_layout = base.gameObject.GetComponentInChildren<fcUI_GridLayoutGroup>();
	}

	protected override void OnEnable()
	{
		base.OnEnable();

		if(_region_boss_no > 0) Refresh(_region_boss_no);
	}

	public void Refresh(long region_boss_no)
	{
		// Cleared first, so a deferred refresh is replayed only once on enable.
		_region_boss_no = 0;

		if(!isActiveAndEnabled)
		{
			_region_boss_no = region_boss_no;
			return;
		}

		if(_grid_layout == null) _grid_layout = base.gameObject.GetComponentInChildren<fcUI_GridLayoutGroup>();
		_grid_layout.ReleaseScrollItem();

		GameObject prefab = fcResourceManager.LoadPrefab("UI_StageBossRankingItem");

		fcRegionBossData region_boss_data = fcSingleton<fcPlayerInfo>.Instance.FindRegionBossData(region_boss_no);
		if(region_boss_data != null)
		{
			for(int i=0; i<region_boss_data._region_boss_rank_info.Count; ++i)
			{
				GameObject go = null;
				fcUIUtil.CreateUIInstanceObject(out go, prefab, content.gameObject);
				fcUI_StageBossRankingItem item = go.GetComponent<fcUI_StageBossRankingItem>();
				// Rows are numbered from 1 in list order.
				item.SetData((i+1), region_boss_data._region_boss_rank_info[i]);
				_grid_layout.AddScrollItem(go);
			}
		}

		_grid_layout.StopCoroutine("UpdateChildrenPosition");
		_grid_layout.StartCoroutine("UpdateChildrenPosition");

		StopCoroutine("_UpdatePanelSize");
		StartCoroutine("_UpdatePanelSize");
	}

	IEnumerator _UpdatePanelSize()
	{
		if(_grid_layout == null) yield break;

		// Polls once per frame until the grid reports its positions are done, so the content size
		// uses the final layout.
		while(_grid_layout.isUpdateChildPositionDone == false)
		{
			yield return null;
		}

		UpdateContentObjectSize();
	}
}

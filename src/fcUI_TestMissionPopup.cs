/*
 * Popup that lists test stages. On the first open it collects every stage of type Test from the
 * stage data and caches them. Each open then rebuilds the grid items from that cache, restarts the
 * grid's child positioning coroutine, and waits for positioning to finish before resizing the
 * scroll content. Both close buttons close the window.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class fcUI_TestMissionPopup : fcUI_PopupBase
{
    [SerializeField]
	private fcUIButton _close = null;
	[SerializeField]
	private fcUIButton _close_bg = null;
	[SerializeField]
	private fcUI_ScrollRect _scroll_rect = null;
	[SerializeField]
	private fcUI_GridLayoutGroup _grid_layout = null;

	private List<fcDataInfoStage> _test_stage_list = new List<fcDataInfoStage>();

	public override fcE_UI_Type p_ui_type { get { return fcE_UI_Type.Popup_Mission_Test; } }

	protected override void OnAwake()
	{
		if (_close)
		{
			_close.onClick.AddListener(_CloseWindow);
		}

		if (_close_bg)
		{
			_close_bg.onClick.AddListener(_CloseWindow);
		}
	}
	
	protected override void _OpenUI(object param = null)
	{
		base._OpenUI(param);

		// The cache is filled once; if no test stages exist, the scan runs again on every open.
		if (_test_stage_list.Count == 0)
		{
			// Stage List 불러온다.
			Dictionary<int, fcDataInfoBase> dataList = fcDataManager.Instance.GetDataInfoList(fcE_DATAINFO_TYPE.Stage);
			foreach (fcDataInfoStage data in dataList.Values)
			{
				// Trial Stage 리스트 만든다.
				if (data._stageType == StageType.Test)
				{
					_test_stage_list.Add(data);
				}
			}
		}

		_Refresh();
	}

	private void _Refresh()
	{
		// Old items are released first so repeated opens do not stack duplicate rows.
		_grid_layout.ReleaseScrollItem();

		// 프리팹 만든다
		GameObject prefab_obj = fcResourceManager.LoadPrefab("UI_TestMissionItem");

		for (int i = 0; i < _test_stage_list.Count; ++i)
		{
			GameObject obj = null;
			fcUIUtil.CreateUIInstanceObject(out obj, prefab_obj, _scroll_rect.content.gameObject, string.Empty);
			fcUI_TestMissionItem script = obj.GetComponent<fcUI_TestMissionItem>();
			script.SetData(_test_stage_list[i]);
			_grid_layout.AddScrollItem(obj);
		}

		_grid_layout.StopCoroutine("UpdateChildrenPosition");
		_grid_layout.StartCoroutine("UpdateChildrenPosition");

		StopCoroutine("_UpdatePanelSize");
		StartCoroutine("_UpdatePanelSize");
	}

	private IEnumerator _UpdatePanelSize()
	{
		if (_grid_layout == null)
		{
			yield break;
		}
		
		// Waits one frame at a time until the grid reports its positions are done, because the
		// content size depends on them.
		while (_grid_layout.isUpdateChildPositionDone == false)
		{
			yield return null;
		}
		
		_scroll_rect.UpdateContentObjectSize();
	}
}

/*
 * Fills a scroll list with one row per world from the net manager's server list and puts all rows
 * in one toggle group. Refresh clears the old rows, then creates and adds new ones. It then
 * restarts the grid's positioning coroutine and a local coroutine that sizes the content after
 * positioning finishes. GetSelectServerInfo returns the world of the first active, checked row.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class fcUI_ServerScrollRect : fcUI_ScrollRect
{
    fcUI_GridLayoutGroup _grid_layout = null;
    ToggleGroup _toggle_group = null;

    #region << Override Methods >>

    protected override void Awake()
    {
        base.Awake();

        // Found once here; Refresh and GetSelectServerInfo then use _grid_layout without a check,
        // so a grid must exist among the children.
        _grid_layout = gameObject.GetComponentInChildren<fcUI_GridLayoutGroup>();
        _toggle_group = gameObject.GetComponentInChildren<ToggleGroup>();
    }

    #endregion


    #region << Public Methods >>

    public void Refresh()
    {
        _grid_layout.ReleaseScrollItem();

        GameObject prefab = fcResourceManager.LoadPrefab("UI_ServerItem");
        List<WebApiPacket_WorldList.WorldInfo> world_list = fcSingleton<fcNetManager>.Instance.GetServerList();
        // Every world in the list gets a row, Hidden ones included; each row's SetData decides
        // whether it stays active.
        for( int i = 0; i < world_list.Count; ++i)
        {
            GameObject instance_object = null;
            fcUIUtil.CreateUIInstanceObject(out instance_object, prefab, content.gameObject);

            fcUI_ServerDragItem drag_item = instance_object.GetComponent<fcUI_ServerDragItem>();
            drag_item.SetToggleGroup(_toggle_group);
            drag_item.SetData(world_list[i]);

            _grid_layout.AddScrollItem(instance_object);
        }

        _grid_layout.StopCoroutine("UpdateChildrenPosition");
        // Stop-then-start by name keeps one running copy of each coroutine when Refresh is
        // repeated quickly.
        _grid_layout.StartCoroutine("UpdateChildrenPosition");

        StopCoroutine("_UpdatePanelSize");
        StartCoroutine("_UpdatePanelSize");
    }

    public WebApiPacket_WorldList.WorldInfo GetSelectServerInfo()
    {
        for (int i = 0; i < _grid_layout.lstChildren.Count; i++)
        {
            fcUI_ServerDragItem item = _grid_layout.lstChildren[i].gameObject.GetComponent<fcUI_ServerDragItem>();
            // Returns null when the grid is empty or no active row is checked.
            if (item != null && item.gameObject.activeSelf && item.IsOn())
            {
                return item.p_server_info;
            }
        }

        return null;
    }

    #endregion


    #region << Private Methods >>

    IEnumerator _UpdatePanelSize()
    {
        if (_grid_layout == null)
            yield break;

        // The content is resized only after the grid reports that child positioning is done,
        // because its size depends on the final layout.
        while (!_grid_layout.isUpdateChildPositionDone)
            yield return null;

        UpdateContentObjectSize();
    }

    #endregion
}

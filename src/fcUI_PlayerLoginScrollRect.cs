/*
 * Fills a scroll list with one row per login player held in the player info singleton and puts
 * every row in one shared toggle group. Refresh clears the previous rows and builds new ones. It
 * then restarts the grid's positioning coroutine and a local coroutine that resizes the content
 * once positioning reports done. GetSelectLoginPlayerInfo reads back the checked row's player
 * record.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class fcUI_PlayerLoginScrollRect : fcUI_ScrollRect
{
    fcUI_GridLayoutGroup _grid_layout = null;
    ToggleGroup _toggle_group = null;


    #region << Override Methods >>

    protected override void Awake()
    {
        base.Awake();

        // Both lookups run once here, and Refresh and GetSelectLoginPlayerInfo use _grid_layout
        // directly, so they depend on Awake having found a grid among the children.
        _grid_layout = gameObject.GetComponentInChildren<fcUI_GridLayoutGroup>();
        _toggle_group = gameObject.GetComponentInChildren<ToggleGroup>();
    }

    #endregion


    #region << Public Methods >>

    public void Refresh()
    {
        _grid_layout.ReleaseScrollItem();

        GameObject prefab = fcResourceManager.LoadPrefab("UI_NicknameItem");
        for( int i = 0; i < fcSingleton<fcPlayerInfo>.Instance.p_game_server_info._lstLoginPlayerInfo.Count; ++i)
        {
            GameObject instance_object = null;
            fcUIUtil.CreateUIInstanceObject(out instance_object, prefab, content.gameObject);

            fcUI_PlayerLoginDragItem drag_item = instance_object.GetComponent<fcUI_PlayerLoginDragItem>();
            drag_item.SetToggleGroup(_toggle_group);
            drag_item.SetData(fcSingleton<fcPlayerInfo>.Instance.p_game_server_info._lstLoginPlayerInfo[i]);

            _grid_layout.AddScrollItem(instance_object);
        }

        // Stopping by name before starting leaves a single running copy of each coroutine when
        // Refresh is called again before the last layout pass finished.
        _grid_layout.StopCoroutine("UpdateChildrenPosition");
        _grid_layout.StartCoroutine("UpdateChildrenPosition");

        StopCoroutine("_UpdatePanelSize");
        StartCoroutine("_UpdatePanelSize");
    }

    public LoginPlayerInfo GetSelectLoginPlayerInfo()
    {
        // Rows are scanned in grid order, and the first checked one wins; an empty grid or no
        // checked row gives null.
        for( int i = 0; i < _grid_layout.lstChildren.Count; i++)
        {
            fcUI_PlayerLoginDragItem item = _grid_layout.lstChildren[i].gameObject.GetComponent<fcUI_PlayerLoginDragItem>();
            if( item != null && item.IsOn())
            {
                return item.p_login_player_info;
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

        // Polls once per frame because the content size depends on the final child positions
        // computed by the grid's coroutine.
        while (!_grid_layout.isUpdateChildPositionDone)
            yield return null;

        UpdateContentObjectSize();
    }

    #endregion
}

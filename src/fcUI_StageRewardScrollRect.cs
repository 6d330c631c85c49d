/*
 * Forwards group keys and the tooltip position to its grid layout. It then restarts a coroutine
 * that waits until the layout reports its children placed and resizes the content.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class fcUI_StageRewardScrollRect : fcUI_ScrollRect
{
    [SerializeField]
    protected fcUI_StageRewardDragGridLayout _stageRewardGroupItem = null;
    public fcUI_StageRewardDragGridLayout stageRewardGroupItem
    {
        get
        {
            return _stageRewardGroupItem;
        }

        set
        {
            _stageRewardGroupItem = value;
        }
    }

    public void SetRewardGroupKeyList(List<int> reward_group_list, bool showCount = false)
    {
        // Empty input changes nothing, neither content nor size.
        if ((reward_group_list == null) || (reward_group_list.Count == 0))
        {
            return;
        }

        _stageRewardGroupItem.SetRewardGroupKeyList(reward_group_list, showCount);
        // Stopping first keeps a single waiter running if keys are set twice in a row.
        StopCoroutine("_UpdateContentSize");
        StartCoroutine("_UpdateContentSize");
    }

    public void SetTooltipPos(Vector3 pos)
    {
        if (_stageRewardGroupItem != null)
        {
            _stageRewardGroupItem.SetTooltipPos(pos);
        }
    }

    protected IEnumerator _UpdateContentSize()
    {
        if (_stageRewardGroupItem == null)
        {
            yield break;
        }

        yield return null;

        // Resizes content only once the layout reports done.
        while (_stageRewardGroupItem.isUpdateChildPositionDone == false)
        {
            yield return null;
        }

        UpdateContentObjectSize();
    }
}

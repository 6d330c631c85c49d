/*
 * Builds the arena history rows from the player's stored history list. Rows that already exist are
 * reused by position, new ones are made from a prefab loaded by name when the list grows, and
 * extra rows are destroyed from the end when it shrinks. _lstArenaHistory keeps the rows in the
 * same order as the history entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUI_Battle_ArenaHistoryGroupItem : fcUI_GridLayoutGroup
{
    [SerializeField] string _dragResourceName = "UX_ArenaHistoryItem";

    List<fcUI_Battle_ArenaHistoryItem> _lstArenaHistory = new List<fcUI_Battle_ArenaHistoryItem>();

    public int itemCount { get { return _lstArenaHistory.Count; } }

    public void SetData()
    {
        GameObject arenaHistoryPrefab = fcResourceManager.LoadPrefab(_dragResourceName);
        if (arenaHistoryPrefab == null)
        {
            // If the prefab cannot be loaded, nothing changes, and the rows already there keep
            // their old data.
            return;
        }

        List<ArenaEnemyRankInfo> historyList = fcSingleton<fcPlayerInfo>.Instance.GetArenaHistoryList();

        for (var i = 0; i < historyList.Count; ++i)
        {
            ArenaEnemyRankInfo history = historyList[i];
            fcUI_Battle_ArenaHistoryItem groupItem = null;
            if (i < _lstArenaHistory.Count)
            {
                groupItem = _lstArenaHistory[i];
            }
            else
            {   //없으면 새로 만들어준다
                GameObject groupItemObject = null;
                fcUIUtil.CreateUIInstanceObject(out groupItemObject, arenaHistoryPrefab, _contentTransform.gameObject);
                groupItem = groupItemObject.GetComponent<fcUI_Battle_ArenaHistoryItem>();
                _lstArenaHistory.Add(groupItem);
                AddScrollItem(groupItem.gameObject);
            }

            groupItem.SetData(history);
            // The position is set only after the row has its data, one index at a time.
            UpdateThisItemPostion(i);
        }

        if (_lstArenaHistory.Count > historyList.Count)
        {
            int deleteCount = _lstArenaHistory.Count - historyList.Count;
            // With 7 rows and 4 entries, this loop removes the last three rows.
            for (var i = 0; i < deleteCount; ++i)
            {
                GameObject deleteTarget = _lstArenaHistory[_lstArenaHistory.Count - 1].gameObject;
                // The row is detached first so it stops counting as a child of the content right
                // away, because Destroy only takes effect at the end of the frame.
                deleteTarget.transform.SetParent(null);
                _lstArenaHistory.Remove(_lstArenaHistory[_lstArenaHistory.Count - 1]);
                Destroy(deleteTarget);
            }
        }
    }
}

/*
 * Scroll view for the arena history. Awake finds the "ArenaHistoryGroupItem" child under the
 * content, and RefreshItemList rebuilds its rows from the player's history, then resizes the
 * content to the new row count.
 */
using UnityEngine;

public class fcUI_Battle_ArenaHistoryScrollRect : fcUI_ScrollRect
{
    private fcUI_Battle_ArenaHistoryGroupItem _arenaHistoryGroupItem = null;

    protected override void Awake()
    {
        base.Awake();
        _arenaHistoryGroupItem = content.Find("ArenaHistoryGroupItem").GetComponent<fcUI_Battle_ArenaHistoryGroupItem>();
    }

    protected override void Start()
    {
        base.Start();
        _parentScrollRect = fcUI_MainSlidePanelView.instance;
    }

    #region 컨텐츠 설정
    public void RefreshItemList()
    {
        if (_arenaHistoryGroupItem)
        {
            // SetData runs before the count is read, so the resize uses the rebuilt row count.
            _arenaHistoryGroupItem.SetData();
        }
        UpdateContentObjectSize(_arenaHistoryGroupItem, _arenaHistoryGroupItem.itemCount, 0.5f, true);
    }
    #endregion
}

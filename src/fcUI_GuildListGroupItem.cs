/*
 * Builds and recycles guild list rows for a reusable grid. RefreshGuildList loads the row prefab
 * and records the guild number of every entry. It then reuses existing rows or creates new ones up
 * to the instantiate limit, fills the active ones in order and resizes the panel. OnUpdateItem
 * later uses the recorded numbers to refresh rows by index.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUI_GuildListGroupItem : fcUI_ReuseGridLayoutGroup
{
    [SerializeField]
    protected string _dragResourceName = "UI_GuildListItem";

    // 현재 그룹에 의해 생성된 모든 ui
    List<fcUI_GuildItem> _lstGuildItem = new List<fcUI_GuildItem>();
    /// <summary>
    /// OnUpdateItem reads these guild numbers by list index.
    /// </summary>
    List<long> _lstGuild_No = new List<long>();

    public List<fcUI_GuildItem> lstGuildItem { get{ return _lstGuildItem; } }

    /// <summary>
    /// Every row added here is also tracked, so later refreshes can find it by index.
    /// </summary>
    public override void AddScrollItem(GameObject goChild)
    {
        base.AddScrollItem(goChild);
        _lstGuildItem.Add( goChild.GetComponent<fcUI_GuildItem>() );
    }

    public void RefreshGuildList( List<fcRecommendGuildInfo> lstGuild , fcE_GuildList_Type activeType )
    {
        GameObject contentItemObject = fcResourceManager.LoadPrefab(_dragResourceName,fcE_Preload_Type.None);

        // Without the prefab, the list and its recorded numbers are left as they were.
        if (contentItemObject == null)
            return;

        _lstGuild_No.Clear();

        InitScrollItem(lstGuild.Count);

        //시작 위치는 보유한 마지막 아이템의 id값 기준
        int startItemNo = Mathf.Max(currentItemNo - lstChildren.Count, 0);
        // At most instantiateItemCount rows are built or reused, and fewer when there are fewer
        // entries.
        int endItemNo = maxCount > instantiateItemCount ? instantiateItemCount : maxCount;

        // The number of every entry up to maxCount is recorded, not only the entries that have
        // rows.
        for( int i = 0; i < maxCount; i++ )
        {
            _lstGuild_No.Add( lstGuild[i].p_GuildNo );
        }

        for (int iter = 0; iter < endItemNo; iter++)
        {
            fcUI_GuildItem curItem = null;

            // Rows that already exist are matched by the index equal to startItemNo; past the
            // existing count, new rows are created and registered.
            if (iter < _lstGuildItem.Count)
            {
                //파괴되어 있는 아이템은 상관없음
                curItem = _lstGuildItem.Find((item) => item.index == startItemNo);
            }
            else
            {
                GameObject childObject;
                fcUIUtil.CreateUIInstanceObject(out childObject, contentItemObject);

                curItem = childObject.GetComponent<fcUI_GuildItem>();

                AddScrollItem(childObject);
            }

            if (curItem != null)
            {
                // Rows past the last entry are hidden, and each active row is filled and moves
                // startItemNo to the next entry.
                curItem.gameObject.SetActive((startItemNo < maxCount));

                if (curItem.IsActiveSelf)
                {
                    curItem.SetData( lstGuild[startItemNo] , activeType );
                    startItemNo++;
                }
            }
        }

        _UpdatePanelSize(maxCount);
    }

    public override void OnUpdateItem( int index , ScrollItem obj )
    {
        base.OnUpdateItem( index , obj );

        // A recycled row is refreshed only if it is active and a guild number exists for its
        // index.
        if( obj.IsActiveSelf && _lstGuild_No.Count > index )
        {
            obj.UpdateItem( (ulong)_lstGuild_No[index] );
        }
    }
}

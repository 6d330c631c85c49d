/*
 * Fills the reusable grid of season result rows with guild rankings in ascending rank order,
 * sizing the grid for at most 100 entries. It keeps a private copy of the sorted list for
 * rebinding. In OnUpdateItem it hands rows their guild numbers as UInt64 keys, which the row
 * converts back to long for its own lookup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class fcUI_GuildBattle_ResultGuildGroupItem : fcUI_ReuseGridLayoutGroup
{
    [SerializeField]
    protected string drag_resource_name = "UI_SquadRankListItem";

    List<fcUI_GuildBattle_ResultGuildInfoItem>m_lstResultGuildItem = new List<fcUI_GuildBattle_ResultGuildInfoItem>();
    public List<fcUI_GuildBattle_ResultGuildInfoItem> lstGuildItem { get { return m_lstResultGuildItem; } }
    List<fcGuildBattle_ResultSeasonRankInfo> resultGuildInfo = new List<fcGuildBattle_ResultSeasonRankInfo>();
    public override void AddScrollItem(GameObject goChild)
    {
        base.AddScrollItem(goChild);
        m_lstResultGuildItem.Add(goChild.GetComponent<fcUI_GuildBattle_ResultGuildInfoItem>());
    }
    /// <summary>
    /// Returns without change if the row prefab cannot load. Sorts the passed list in place by
    /// ascending rank, so ranks 3, 1, 2 become 1, 2, 3. The grid size is capped at 100, so 150
    /// entries initialise 100 slots.
    /// </summary>
    public void RefreshGuildList(List<fcGuildBattle_ResultSeasonRankInfo> lstGuildInfo)
    {
        GameObject goDrag = fcResourceManager.LoadPrefab(drag_resource_name);
        if (goDrag == null)
            return;

        lstGuildInfo.Sort(delegate(fcGuildBattle_ResultSeasonRankInfo x, fcGuildBattle_ResultSeasonRankInfo y)
        {
            if (x.p_Rank > y.p_Rank)
                return 1;
            if (x.p_Rank < y.p_Rank)
                return -1;
            return 0;
        });
        InitScrollItem(lstGuildInfo.Count <100 ? lstGuildInfo.Count : 100);
        resultGuildInfo.Clear();
        resultGuildInfo.AddRange(lstGuildInfo);
        int item_no = Mathf.Max(currentItemNo - lstChildren.Count, 0);
        // The loop runs over the whole source list when maxCount exceeds instantiateItemCount, and
        // over maxCount otherwise. Pooled slots are reused by matching their index to item_no;
        // later slots create new rows.
        for (int count = maxCount > instantiateItemCount ? lstGuildInfo.Count : maxCount, i = 0; i < count; i++)
        {
            fcUI_GuildBattle_ResultGuildInfoItem resultGuildItem = null;

            if (i < m_lstResultGuildItem.Count)
            {
                resultGuildItem = m_lstResultGuildItem.Find(item => item.index == item_no);
            }
            else
            {
                GameObject item = null;
                fcUIUtil.CreateUIInstanceObject(out item, goDrag, null, "");
                resultGuildItem = item.GetComponent<fcUI_GuildBattle_ResultGuildInfoItem>();
                AddScrollItem(item);
            }

            if (resultGuildItem != null)
            {
                // A row stays active only while item_no is below maxCount, and each active row
                // takes the next stored entry.
                resultGuildItem.gameObject.SetActive(maxCount > item_no);
                if (resultGuildItem.IsActiveSelf)
                {
                    resultGuildItem.SetData(resultGuildInfo[item_no]);
                    item_no++;
                }
            }
        }      
        _UpdatePanelSize(maxCount);
    }

    public override void OnUpdateItem(int index, ScrollItem obj)
    {
        base.OnUpdateItem(index, obj);

        if (obj.IsActiveSelf)
        {
            if (resultGuildInfo.Count > index)
            {
                // p_Guild_no is cast to UInt64 to fit ScrollItem.UpdateItem; the result row casts
                // it back to long, which gives the same value.
                obj.UpdateItem((System.UInt64)resultGuildInfo[index].p_Guild_no);
            }
        }
    }
}

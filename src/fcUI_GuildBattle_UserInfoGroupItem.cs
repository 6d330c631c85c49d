/*
 * Fills the reusable grid of guild battle player rows in ascending current-rank order and lets
 * rows show a detail view. RefreshGuildList sorts the input, copies the rows it will show into
 * _userInfo, binds pooled or new rows with details closed, and sizes the panel. OnUpdateItem
 * rebinds recycled rows from _userInfo by index. RefreshItem toggles details across all pooled
 * rows and returns the row for a given player.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class fcUI_GuildBattle_UserInfoGroupItem : fcUI_ReuseGridLayoutGroup
{
    [SerializeField]
    protected string drag_resource_name = "UI_SquadWarPlayerItem";

    List<fcUI_GuildBattle_UserItem> m_lstGuildUserItem = new List<fcUI_GuildBattle_UserItem>();
    public List<fcUI_GuildBattle_UserItem> lstGuildItem { get { return m_lstGuildUserItem; } }
    /// <summary>
    /// Counts the entries copied by the last RefreshGuildList, not the pooled rows.
    /// </summary>
    public int itemCount { get { return _userInfo.Count; } }
    List<fcGuildBattle_BattleUserInfo> _userInfo = new List<fcGuildBattle_BattleUserInfo>();


    public override void AddScrollItem(GameObject goChild)
    {
        base.AddScrollItem(goChild);
        m_lstGuildUserItem.Add(goChild.GetComponent<fcUI_GuildBattle_UserItem>());
    }
    /// <summary>
    /// Returns without change if the prefab fails to load. Otherwise it sorts the passed list in
    /// place by ascending p_Current_rank, so ranks 4, 2, 9 become 2, 4, 9. It then copies the first
    /// maxCount entries, so maxCount must not exceed the list's count.
    /// </summary>
    public void RefreshGuildList(List<fcGuildBattle_BattleUserInfo> lstUserInfo)
    {

        GameObject goDrag = fcResourceManager.LoadPrefab(drag_resource_name);
        if (goDrag == null)
            return;

        lstUserInfo.Sort(delegate (fcGuildBattle_BattleUserInfo x, fcGuildBattle_BattleUserInfo y)
        {
            if (x.p_Current_rank > y.p_Current_rank)
                return 1;
            if (x.p_Current_rank < y.p_Current_rank)
                return -1;
            return 0;
        });

        _userInfo.Clear();
        InitScrollItem(lstUserInfo.Count);
        int item_no = Mathf.Max(currentItemNo - lstChildren.Count, 0);
        for (int i = 0; i < maxCount; i++)
        {
            _userInfo.Add(lstUserInfo[i]);
        }
        // Pooled slots are reused by matching their index to item_no. New rows call
        // FindCanvasRenderer before they are registered. Each active row is bound by player number
        // with its detail closed, and only active rows advance item_no.
        for (int i = 0; i < maxCount; i++)
        {
            fcUI_GuildBattle_UserItem GuildUserItem = null;
            if (i < m_lstGuildUserItem.Count)
            {
                GuildUserItem = m_lstGuildUserItem.Find(item => item.index == item_no);
            }
            else
            {
                GameObject item = null;
                fcUIUtil.CreateUIInstanceObject(out item, goDrag, null,"");
                GuildUserItem = item.GetComponent<fcUI_GuildBattle_UserItem>();
                GuildUserItem.FindCanvasRenderer();
                AddScrollItem(item);
            }

            if (GuildUserItem != null)
            {
                GuildUserItem.gameObject.SetActive(maxCount > item_no);
                if (GuildUserItem.IsActiveSelf)
                {
                    GuildUserItem.SetData(lstUserInfo[item_no].p_Player_no);
                    GuildUserItem.ShowDetail(false);
                    item_no++;
                }
            }
        }
        _UpdatePanelSize(maxCount);
    }

    /// <summary>
    /// With enable true, shows the detail only on rows whose player number equals PlayerNo and
    /// closes the rest. With enable false, closes every row and resets the manager's detail user
    /// info. Returns the last matching row, or null when none matches.
    /// </summary>
    public fcUI_GuildBattle_UserItem RefreshItem(System.UInt64 PlayerNo, bool enable)
    {
        fcUI_GuildBattle_UserItem userItem = null;

        for (int i = 0; i < m_lstGuildUserItem.Count; i++)
        {
            if (m_lstGuildUserItem[i].p_PlayerNo == PlayerNo)
            {
                userItem = m_lstGuildUserItem[i];
            }

            if (enable)
            {
                m_lstGuildUserItem[i].ShowDetail(m_lstGuildUserItem[i].p_PlayerNo == PlayerNo);
            }
            else
            {
                m_lstGuildUserItem[i].ShowDetail(false);
            }
        }
        if(!enable)
        {
            fcSingleton<fcGuildManager>.Instance.ReSetDetailUserInfo();
        }

        return userItem;
    }


    public override void OnUpdateItem(int index, ScrollItem obj)
    {
        base.OnUpdateItem(index, obj);

        if (obj.IsActiveSelf)
        {
            if (_userInfo.Count > index)
            {
                obj.UpdateItem(_userInfo[index].p_Player_no);
            }
        }
    }
}

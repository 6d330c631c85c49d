/*
 * Fills the reusable grid of guild battle member rows from a list of member infos, highest deck
 * score first. RefreshGuildList sorts the list and keeps a private copy. It reuses pooled rows or
 * creates new ones from the prefab named in drag_resource_name, and binds each visible row by
 * player number. When the base grid recycles a row, OnUpdateItem rebinds it from the private copy
 * by index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;



public class fcUI_GuildBattle_MemberGroupItem : fcUI_ReuseGridLayoutGroup
{

    [SerializeField]
    protected string drag_resource_name = "UI_GuildSquadWarApplyItem";


    /// <summary>
    /// Row components in creation order, added only through AddScrollItem.
    /// </summary>
    List<fcUI_GuildBattle_MemberItem> m_lstGuildmemberItem = new List<fcUI_GuildBattle_MemberItem>();
    public List<fcUI_GuildBattle_MemberItem> lstGuildmemberItem { get { return m_lstGuildmemberItem; } }


    List<fcGuildBattle_MemberInfo> guildMembers = new List<fcGuildBattle_MemberInfo>();








    public override void AddScrollItem(GameObject goChild)
    {
        base.AddScrollItem(goChild);
        m_lstGuildmemberItem.Add(goChild.GetComponent<fcUI_GuildBattle_MemberItem>());
    }




    /// <summary>
    /// Returns without change when the prefab fails to load. Otherwise it sorts the passed list in
    /// place by descending deck score; for example, 500, 900, 700 becomes 900, 700, 500. item_no
    /// starts at currentItemNo minus the pooled child count, floored at 0. With 12 and 5, the first
    /// bound row shows entry 7.
    /// </summary>
    public void RefreshGuildList(List<fcGuildBattle_MemberInfo> lstGuildInfo)
    {

        GameObject goDrag = fcResourceManager.LoadPrefab(drag_resource_name);
        if (goDrag == null)
            return;

        lstGuildInfo.Sort(delegate (fcGuildBattle_MemberInfo x, fcGuildBattle_MemberInfo y)
        {
            if (x.p_DeckScore < y.p_DeckScore)
                return 1;
            if (x.p_DeckScore > y.p_DeckScore)
                return -1;
            return 0;
        });

        InitScrollItem(lstGuildInfo.Count);
        guildMembers.Clear();
        guildMembers.AddRange(lstGuildInfo);
        int item_no = Mathf.Max(currentItemNo - lstChildren.Count, 0);
        for (int i = 0; i < maxCount; i++)
        {
            fcUI_GuildBattle_MemberItem memberItem = null;

            // Pooled slots are reused by finding the row whose index equals item_no, which can
            // yield null; later slots create a new row.
            if (i < m_lstGuildmemberItem.Count)
            {
                memberItem = m_lstGuildmemberItem.Find(item => item.index == item_no);
            }
            else
            {
                GameObject item = null;
                fcUIUtil.CreateUIInstanceObject(out item, goDrag, null, "");
                memberItem = item.GetComponent<fcUI_GuildBattle_MemberItem>();
                AddScrollItem(item);
            }

            // A row stays active only while item_no is below maxCount, and only active rows take a
            // data entry and advance item_no.
            if (memberItem != null)
            {
                memberItem.gameObject.SetActive(maxCount > item_no);
                if (memberItem.IsActiveSelf)
                {
                    memberItem.SetData(guildMembers[item_no].p_Player_no);
                    item_no++;
                }
            }
        }

        _UpdatePanelSize(maxCount);
    }




    /// <summary>
    /// Only active rows whose index falls inside the stored list are rebound.
    /// </summary>
    public override void OnUpdateItem(int index, ScrollItem obj)
    {
        base.OnUpdateItem(index, obj);

        if (obj.IsActiveSelf)
        {
            if (guildMembers.Count > index)
            {
                obj.UpdateItem(guildMembers[index].p_Player_no);
            }
        }
    }
}

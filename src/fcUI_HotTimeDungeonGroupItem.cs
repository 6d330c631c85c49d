/*
 * Fills a reusable scrolling grid with one hot-time dungeon entry per stage key. RefreshItemList
 * copies the keys and has the base size the grid. It then reuses registered items or instantiates
 * the prefab for the rest, and finally updates the panel and scroll content size. When the base
 * recycles items during scrolling, OnUpdateItem feeds each item the key at its new index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Linq;

public class fcUI_HotTimeDungeonGroupItem : fcUI_ReuseGridLayoutGroup
{
    [SerializeField]
    private fcUI_ScrollRect _scroll;

    /// <summary>
    /// Every item registered through AddScrollItem; this class only ever adds to it.
    /// </summary>
    private List<fcUI_HotTimeDungeonItem> _lstitem = new List<fcUI_HotTimeDungeonItem>();

    [SerializeField]
    private string _itemName = "UI_HotTimeDungeonItem";

    /// <summary>
    /// Copy of the latest keys, so OnUpdateItem can map an index back to a stage key.
    /// </summary>
    List<int> _lstStageKey = new List<int>();

    /// <summary>
    /// Objects without fcUI_HotTimeDungeonItem are still registered with the base but are not kept
    /// in the local list.
    /// </summary>
    public override void AddScrollItem(GameObject goChild)
    {
        base.AddScrollItem(goChild);

        fcUI_HotTimeDungeonItem item = goChild.GetComponent<fcUI_HotTimeDungeonItem>();

        if (item == null)
        {
            return;
        }

        _lstitem.Add(item);
    }

    public void RefreshItemList(List<int> lstStagekey)
    {
        if (_scroll == null)
        {
            // Falls back to the nearest parent scroll rect when none was assigned.
            _scroll = gameObject.GetComponentInParent<fcUI_ScrollRect>();
        }

        GameObject itemPrefab = fcResourceManager.LoadPrefab(_itemName);
        _lstStageKey.Clear();

        for (int i = 0; i < lstStagekey.Count; i++)
        {
            _lstStageKey.Add(lstStagekey[i]);
        }

        InitScrollItem(lstStagekey.Count);
        // Data index of the first item to fill: the base's currentItemNo minus lstChildren.Count,
        // never below 0.
        int iNum = Mathf.Max(currentItemNo - lstChildren.Count, 0);
        // At most instantiateItemCount items are handled, e.g. 20 keys with 6 instantiable items
        // fill 6.
        int instantiateCount = lstStagekey.Count > instantiateItemCount ? instantiateItemCount : lstStagekey.Count;

        for (int i = 0; i < instantiateCount; i++)
        {
            fcUI_HotTimeDungeonItem item = null;
            // Existing items are found by their assigned index rather than by list position; new
            // objects are created only once the local list runs out.
            if (i < _lstitem.Count)
            {
                item = _lstitem.Find(delegate (fcUI_HotTimeDungeonItem scrollItem)
                {
                    return scrollItem.index == iNum;
                });
            }
            else
            {
                GameObject txtGo = GameObject.Instantiate(itemPrefab);
                item = txtGo.GetComponent<fcUI_HotTimeDungeonItem>();
                item.FindCanvasRenderer();
                AddScrollItem(txtGo);
            }

            if (item != null)
            {
                // Items past the last key are hidden, and iNum advances only for items that stay
                // shown.
                item.gameObject.SetActive(lstStagekey.Count > iNum);

                if (item.IsActiveSelf)
                {
                    item.SetData(lstStagekey[iNum]);
                    iNum++;
                }
            }
        }

        _UpdatePanelSize(_lstStageKey.Count);
        _scroll.UpdateContentObjectSize();
    }


    /// <summary>
    /// The int key is widened to ulong for UpdateItem, which narrows it back to int.
    /// </summary>
    public override void OnUpdateItem(int index, ScrollItem obj)
    {
        base.OnUpdateItem(index, obj);

        if (obj.IsActiveSelf && _lstStageKey.Count > index)
        {
            obj.UpdateItem((ulong)_lstStageKey[index]);
        }
    }

}

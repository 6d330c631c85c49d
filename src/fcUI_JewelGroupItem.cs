/*
 * Fills a reusable scrolling grid with jewel cells built from a list of owned jewels. A refresh
 * sorts that list and rebuilds three parallel lists indexed by sorted position: serial numbers,
 * selection flags and group entries. It then binds the pooled cells, clones new ones from the drag
 * prefab only when the pool is too small, and finally sizes the panel. As the grid scrolls,
 * OnUpdateItem rebinds a recycled cell to the serial number and selection flag at its new index.
 * One overlay menu is created in Awake under the menu root; OpenMenu lays it over the content and
 * CloseMenu hides it.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class fcUI_JewelGroupItem : fcUI_ReuseGridLayoutGroup
{
    /// <summary>
    /// Prefab name that the refresh loads to clone new cells, so setting it before a refresh
    /// changes what gets instantiated.
    /// </summary>
    private string                          _dragResourceName   = AssetName.Prefab.JEWEL_ITEM;
    /// <summary>
    /// Pooled cells in the order they were added; the code finds cells by their index field rather
    /// than by position in this list.
    /// </summary>
    private List<fcUI_ItemBase>             _lstJewelDragInfo = new List<fcUI_ItemBase>();

    private List<fcJewelGroupItemInfo>      _lstJewelGroupItem = new List<fcJewelGroupItemInfo>();


    private fcUI_ScrollItemActiveControl    _item_active_control = new fcUI_ScrollItemActiveControl();

    [SerializeField]
    private RectTransform _rtJewelMenu;  //장신구 메뉴용 루트 GameObject
    private fcUI_JewelItemMenu _jewelMenu;

    public string dragResourceName { get{ return _dragResourceName ;} set{ _dragResourceName = value ;} }
    public List<fcUI_ItemBase> lstEquipmentDragInfo { get { return _lstJewelDragInfo; } }

    fcUI_ScrollRect _scroll_rect;

    Coroutine _refreshCoroutine;

    public int itemCount { get { return _lstJewelDragInfo.Count; } }

    /// <summary>
    /// Serial numbers in sorted order; OnUpdateItem hands the entry at a cell's index to that cell.
    /// After a refresh it has the same length as _lstSelectedItem and _lstJewelGroupItem.
    /// </summary>
    private List<ulong> _lstScrollJewel = new List<ulong>();
    
    public List<fcJewelGroupItemInfo> lstJewelGroupItem { get { return _lstJewelGroupItem;} }

    /// <summary>
    /// One flag per sorted jewel; a refresh sets only the first bound position true, and not even
    /// that one when the cell is a break-jewel cell.
    /// </summary>
    private List<bool> _lstSelectedItem = new List<bool>();

    public List<bool> lstSelectedItem { get { return _lstSelectedItem; } }

    //---------------------------------------------------------------------------------------------
    protected override void Awake()
    {
        base.Awake();

        if(_rtJewelMenu)
        {
            // The menu is anchored to the top-left corner of the root, so its position is measured
            // from the top edge.
            GameObject go   = fcResourceManager.LoadPrefabAndInstantiate("UI_JewelItemMenu");
            _jewelMenu      = go.GetComponent<fcUI_JewelItemMenu>();
            
            _jewelMenu.p_rtTransform.SetParent(_rtJewelMenu);
            
            _jewelMenu.p_rtTransform.anchorMin  = new Vector2(0.0f, 1.0f);
            _jewelMenu.p_rtTransform.anchorMax  = new Vector2(0.0f, 1.0f);
        }

        // The menu root starts hidden until OpenMenu shows it.
        fcUIUtil.SetActive(_rtJewelMenu.gameObject, false);
    }
    //---------------------------------------------------------------------------------------------
    public override void AddScrollItem(UnityEngine.GameObject goChild)
    {
        base.AddScrollItem(goChild);

        // Only children that carry an item component join the drag list; all others stay in the
        // base child list alone.
        fcUI_ItemBase item  = goChild.GetComponent<fcUI_ItemBase>();

        if(item == null)
            return;

        _lstJewelDragInfo.Add(item);
    }
    //---------------------------------------------------------------------------------------------
    public override void DetachScrollItem(UnityEngine.GameObject goChild)
    {
        // Both lookups match by instance ID to find this child's own entries. The object is then
        // unparented and deactivated rather than destroyed.
        RectTransform rect      = _lstChildren.Find( (child) => child.GetInstanceID() == goChild.GetComponent<RectTransform>().GetInstanceID() );
        fcUI_ItemBase baseInfo = _lstJewelDragInfo.Find( (child) => child.GetInstanceID() == goChild.GetComponent<fcUI_ItemBase>().GetInstanceID() );

        _lstJewelDragInfo.Remove(baseInfo);
        _lstChildren.Remove(rect);

        goChild.transform.SetParent(null);
        goChild.SetActive(false);
    }    
    //---------------------------------------------------------------------------------------------
    public void RefreshOwnedInventoryItem(List<fcJewelInfo> lstJewelInfo, fcUI_ScrollRect scroll_rect, bool reverse = false)
    {
        // The refresh yields between frames, so stopping a running one first keeps two coroutines
        // from binding the same cells.
        if (_refreshCoroutine != null) StopCoroutine(_refreshCoroutine);
        _refreshCoroutine = StartCoroutine(RefreshOwnedInventoryItem_Co(lstJewelInfo, scroll_rect, reverse));
    }
    //---------------------------------------------------------------------------------------------
    private IEnumerator RefreshOwnedInventoryItem_Co(List<fcJewelInfo> lstJewelInfo, fcUI_ScrollRect scroll_rect, bool reverse = false)
    {
        _scroll_rect = scroll_rect;

        GameObject goEquipmentDragInfoPrefab    = fcResourceManager.LoadPrefab(this.dragResourceName);

        // Sorts the caller's list in place: higher rarity first, then higher grade, then lower
        // key. Rarity 3 comes before rarity 2, and with equal rarity and grade, key 10 comes
        // before key 12. A pair where either side has no jewel data compares equal.
        lstJewelInfo.Sort((x, y) =>
        {
            fcDataInfoJewel item1 = x.JewelData;
            fcDataInfoJewel item2 = y.JewelData;

            if (item1 != null && item2 != null)
            {
                if (item1._rarity > item2._rarity)
                    return -1;
                else if (item1._rarity < item2._rarity)
                    return 1;

                if (x.p_Grade > y.p_Grade)
                    return -1;
                else if (x.p_Grade < y.p_Grade)
                    return 1;

                if (item1._key < item2._key)
                    return -1;
                if (item1._key > item2._key)
                    return 1;
            }

            return 0;
        } // end lambda
       );

        // Reverse flips the whole sorted order, so the lowest rarity comes first.
        if (reverse)
        {
            lstJewelInfo.Reverse();
        }

        // The three lists are rebuilt in step, so index i in each one refers to the same jewel.
        _lstScrollJewel.Clear();
        _lstSelectedItem.Clear();
        _lstJewelGroupItem.Clear();

        for(int i=0; i<lstJewelInfo.Count; i++)
        {
            _lstScrollJewel.Add( lstJewelInfo[i].p_Jewel_serial_no );
            _lstSelectedItem.Add(false);
            _lstJewelGroupItem.Add(new fcJewelGroupItemInfo(lstJewelInfo[i], i));
        }

        InitScrollItem(lstJewelInfo.Count);

        // First data index to bind: currentItemNo minus the pool size, clamped at 0. With
        // currentItemNo 30 and 20 cells in the pool it is 10.
        int startIndex  = Mathf.Max(currentItemNo - lstChildren.Count, 0);
        // Binds at most instantiateItemCount cells. With 5 jewels and an instantiateItemCount of
        // 20, only 5 are bound.
        int count       = (lstJewelInfo.Count > instantiateItemCount) ? instantiateItemCount : lstJewelInfo.Count;

        bool isNewItem = false;

        for (int i = 0; i < count; ++i)
        {
            fcUI_ItemBase JewelDragInfo = null;

            // While i is within the pool, an existing cell is reused by matching its index field
            // to the data index; past the pool size, a new cell is cloned and registered through
            // AddScrollItem.
            if (i < _lstJewelDragInfo.Count)
            {
                JewelDragInfo = _lstJewelDragInfo.Find((item) => item.index == startIndex);
            }
            else
            {
                GameObject clone        = GameObject.Instantiate(goEquipmentDragInfoPrefab);
                JewelDragInfo           = clone.GetComponent<fcUI_ItemBase>();

                JewelDragInfo.FindCanvasRenderer();
                AddScrollItem(clone);
                isNewItem               = true;
            }

            if (JewelDragInfo)
            {
                // A cell stays visible only while startIndex is still inside the data.
                JewelDragInfo.gameObject.SetActive(lstJewelInfo.Count > startIndex);

                if (JewelDragInfo.IsActiveSelf && lstJewelInfo.Count > startIndex)
                {
                    // Only the first bound cell is passed true, which makes it notify and show as
                    // the initially selected jewel.
                    bool isFirstSelect = (i == 0);  //살짝 꼼수
                    JewelDragInfo.p_InstantiateItemCountMax = count;
                    JewelDragInfo.SetData_Jewel(lstJewelInfo[startIndex], isFirstSelect);    //첫번째 아이템이면 트리거를 발동시킨다.

                    if (_lstSelectedItem.Count > i)
                    {
                        _lstSelectedItem[i] = isFirstSelect;
                    }

                    // Break-jewel cells get no tooltip and never start selected, which overrides
                    // the first-cell selection above.
                    fcUI_Company_BreakJewelItem BreakJewel = JewelDragInfo as fcUI_Company_BreakJewelItem;
                    if (BreakJewel != null)
                    {
                        BreakJewel.AttachToolTip(null);
                        if (_lstSelectedItem.Count > i)
                        {
                            _lstSelectedItem[i] = false;
                        }
                    }

                    //장비메뉴가 열려 있을 수 있으므로 닫아준다.
                    JewelDragInfo.Notify_Active(false);

                    // While new cells are being created, the coroutine waits one frame every
                    // _constrainCount cells, so instantiation is spread over several frames.
                    if (isNewItem && i % _constrainCount == 0)
                    {
                        yield return null;
                    }

                    // The position comes from the data index; startIndex then advances so the next
                    // cell takes the next jewel.
                    JewelDragInfo.rectTransform.anchoredPosition = CalcItemPosition(startIndex, true);
                    ++startIndex;
                }
            }
        }

        // The panel is sized for the full jewel count, not just the bound cells, so the scroll
        // range covers every jewel.
        _UpdatePanelSize( lstJewelInfo.Count );
    }
    //---------------------------------------------------------------------------------------------

    public void OpenMenu(fcUI_JewelItem jewelItem)
    {
        if(_rtJewelMenu)
        {
            // The menu root copies the content's size and position so the menu lies over the
            // scrolled content.
            _rtJewelMenu.sizeDelta          = contentTransform.sizeDelta;
            _rtJewelMenu.anchoredPosition3D = contentTransform.anchoredPosition3D;
        }

        fcUIUtil.SetActive(_rtJewelMenu.gameObject, true);

        if(_jewelMenu)
        {
            _jewelMenu.ShowMenu(jewelItem);
        }
    }

    public void CloseMenu(fcUI_JewelItem jewelItem)
    {
        fcUIUtil.SetActive(_rtJewelMenu.gameObject, false);
    }

    public override void OnUpdateItem(int index, ScrollItem obj)
    {
        base.OnUpdateItem(index, obj);

        // Indexes past the refreshed data are skipped; the selection flag is read at the same
        // index as the serial number.
        if (obj.IsActiveSelf && _lstScrollJewel.Count > index)
        {
            obj.UpdateItem(_lstScrollJewel[index]);

            fcUI_ItemBase JewelDragInfo = _lstJewelDragInfo.Find((item) => item.index == index);
            
            if (JewelDragInfo != null)
            {
                JewelDragInfo.UpdateSelectStatus(_lstSelectedItem[index]);
            }
        }
    }

}
//---------------------------------------------------------------------------------------------

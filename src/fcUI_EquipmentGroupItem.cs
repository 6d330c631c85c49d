/*
 * Fills a reusable grid of equipment item views from a list of equipment records and keeps a
 * selection flag for each display position. RefreshOwnedInventoryItem restarts a coroutine that
 * sorts the list and rebuilds three parallel lists: serial numbers, selection flags and group-item
 * records. The coroutine then reuses or instantiates item views and positions them, and
 * p_DragItemLoadComplete stays false until that pass ends. When the base grid recycles a view,
 * OnUpdateItem uses the view's index to find its serial number and restores its selection
 * highlight. Awake instantiates an equipment menu under _rtEquipMenu, and OpenEquipmentMenu and
 * CloseEquipmentMenu show it over the content area or hide it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;

public class fcUI_EquipmentGroupItem : fcUI_ReuseGridLayoutGroup
{
	/// <summary>
	/// Container for the popup equipment menu; when it is assigned, Awake instantiates the menu
	/// inside it and starts it hidden.
	/// </summary>
	[SerializeField]
	private RectTransform _rtEquipMenu = null;
    private fcUI_EquipmentMenu _equipMenu = null;

    private fcUI_ScrollRect _scroll_rect = null;
    /// <summary>
    /// The running refresh is kept so that a new refresh can stop it before starting another.
    /// </summary>
    private Coroutine _refreshCoroutine = null;
    /// <summary>
    /// False while a refresh coroutine is still placing items, which can span several frames
    /// because it yields between rows; set true once all visible items are placed and the panel is
    /// resized.
    /// </summary>
    private bool _dragItemLoadComplete = false;
    private string _dragResourceName = AssetName.Prefab.EQUIPMENT_ITEM;
	/// <summary>
	/// Item views the grid currently owns. AddScrollItem adds to it, DetachScrollItem removes from
	/// it, and it is searched by each view's index.
	/// </summary>
	private List<fcUI_ItemBase> _lstEquipmentDragInfo = new List<fcUI_ItemBase>();
	private List<fcEquipmentGroupItemInfo> _lstEquipmentGroupItem = new List<fcEquipmentGroupItemInfo>();
	private fcUI_ScrollItemActiveControl _item_active_control = new fcUI_ScrollItemActiveControl();

    /// <summary>
    /// Serial numbers in display order, indexed by grid position; OnUpdateItem reads from it when a
    /// view is recycled.
    /// </summary>
    private List<ulong> _lstScrollEquip = new List<ulong>();
    /// <summary>
    /// Kept the same length and order as _lstScrollEquip.
    /// </summary>
    private List<bool> _lstSelectedItem = new List<bool>();

	public string dragResourceName 
    {
        get { return _dragResourceName; }
        set { _dragResourceName = value; }
    }
	public List<fcUI_ItemBase> lstEquipmentDragInfo
    {
        get { return _lstEquipmentDragInfo; }
    }
	public int itemCount
    {
        get { return _lstEquipmentDragInfo.Count; }
    }
	public List<fcEquipmentGroupItemInfo> lstEquipmentGroupItem
    {
        get { return _lstEquipmentGroupItem; }
    }
	public List<bool> lstSelectedItem
    {
        get { return _lstSelectedItem; }
    }
	public bool p_DragItemLoadComplete
    {
        get { return _dragItemLoadComplete; }
    }

	protected override void Awake()
	{
		base.Awake();

		if (_rtEquipMenu != null)
		{
			GameObject go_equipMenu = fcResourceManager.LoadPrefabAndInstantiate("UI_EquipmentMenu");

            _equipMenu = go_equipMenu.GetComponent<fcUI_EquipmentMenu>();

			// Both anchors sit at the parent's top-left corner.
			_equipMenu.p_rtTransform.SetParent(_rtEquipMenu);
			_equipMenu.p_rtTransform.anchorMin = new Vector2(0.0f, 1.0f);
			_equipMenu.p_rtTransform.anchorMax = new Vector2(0.0f, 1.0f);
		}

		fcUIUtil.SetActive(_rtEquipMenu.gameObject, false);
	}

	public override void AddScrollItem(GameObject goChild)
	{
		base.AddScrollItem(goChild);

		// Only children that carry fcUI_ItemBase are tracked in the drag list, but every child is
		// still passed to the base class first.
		var itemBase = goChild.GetComponent<fcUI_ItemBase>();
		if (itemBase == null)
		{
			return;
		}

		_lstEquipmentDragInfo.Add(itemBase);
	}
	public override void DetachScrollItem(GameObject goChild)
	{
		// Both lists are matched by instance ID. The detached object is unparented and
		// deactivated, not destroyed.
		var rtOwn = this._lstChildren.Find(child => child.GetInstanceID() == goChild.GetComponent<RectTransform>().GetInstanceID());
        var itemData = this._lstEquipmentDragInfo.Find(child => child.GetInstanceID() == goChild.GetComponent<fcUI_ItemBase>().GetInstanceID());
		_lstEquipmentDragInfo.Remove(itemData);
		this._lstChildren.Remove(rtOwn);
		goChild.transform.SetParent(null);
		goChild.SetActive(false);
	}

    public void RefreshOwnedInventoryItem(List<EquipmentInfo> lstEquipmentInfo, fcUI_ScrollRect scroll_rect, bool reverse = false)
    {
        // Stopping the previous run keeps two coroutines from writing the same lists and views at
        // once.
        if (_refreshCoroutine != null) StopCoroutine(_refreshCoroutine);
        _refreshCoroutine = StartCoroutine(RefreshOwnedInventoryItem_Co(lstEquipmentInfo, scroll_rect, reverse));
    }

    private IEnumerator RefreshOwnedInventoryItem_Co(List<EquipmentInfo> lstEquipmentInfo, fcUI_ScrollRect scroll_rect, bool reverse = false)
    {
        _scroll_rect = scroll_rect;

        GameObject goEquipmentDragInfoPrefab = null;
        goEquipmentDragInfoPrefab = fcResourceManager.LoadPrefab(dragResourceName);

        // Sorts the caller's list in place: higher rarity first, then higher grade, then lower
        // key. For example, with equal rarity, grade 5 comes before grade 3. If either table entry
        // is missing the comparer returns 0.
        lstEquipmentInfo.Sort(delegate (EquipmentInfo x, EquipmentInfo y)
        {
            var xDataInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoEquipment>(x.key, fcE_DATAINFO_TYPE.Equipment);
            var yDataInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoEquipment>(y.key, fcE_DATAINFO_TYPE.Equipment);

            if (xDataInfo != null && yDataInfo != null)
            {
                if (xDataInfo._itemRarity > yDataInfo._itemRarity) return -1;
                else if (xDataInfo._itemRarity < yDataInfo._itemRarity) return 1;

                if (x.grade > y.grade) return -1;
                else if (x.grade < y.grade) return 1;

                if (x.key < y.key) return -1;
                else if (x.key > y.key) return 1;
            }

            return 0;
        }
        );

		// reverse flips the whole sorted order, so the lowest rarity comes first.
		if (reverse == true)
		{
			lstEquipmentInfo.Reverse();
		}

        // Rebuilding all three lists from the sorted list keeps index i in each one pointing to
        // the same equipment.
        _lstScrollEquip.Clear();
        _lstSelectedItem.Clear();
		_lstEquipmentGroupItem.Clear();
		for (int i = 0; i < lstEquipmentInfo.Count; ++i)
		{
            _lstScrollEquip.Add(lstEquipmentInfo[i].serial_no);
            _lstSelectedItem.Add(false);
			_lstEquipmentGroupItem.Add(new fcEquipmentGroupItemInfo(lstEquipmentInfo[i], i));
		}

		this.InitScrollItem(lstEquipmentInfo.Count);

		// Example: currentItemNo 20 with 12 children gives a start of 8, and negative results
		// clamp to 0. count is capped by instantiateItemCount, so 50 items with a cap of 12 gives
		// 12.
		int startIndex = Mathf.Max(currentItemNo - this.lstChildren.Count, 0);
		int count = lstEquipmentInfo.Count > instantiateItemCount ? instantiateItemCount : lstEquipmentInfo.Count;

        bool isNewItem = false;

		_dragItemLoadComplete = false;
		// Selection is reset before any item in this pass marks itself selected.
		fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.Equipment_SelectReset));

        for (int i = 0; i < count; ++i)
        {
            fcUI_ItemBase equipmentDragInfo = null;
            // Positions that already have a view reuse the view whose index equals startIndex.
            // Past the existing count, a new view is created from the prefab and registered
            // through AddScrollItem. A failed Find leaves null, and the step is skipped.
            if (i < _lstEquipmentDragInfo.Count)
            {
                equipmentDragInfo = _lstEquipmentDragInfo.Find(delegate (fcUI_ItemBase item){
                    return item.index == startIndex;
                }
                );
            }
            else
            {
                var prefab = UnityEngine.Object.Instantiate(goEquipmentDragInfoPrefab);
                equipmentDragInfo = prefab.GetComponent<fcUI_ItemBase>();
                equipmentDragInfo.FindCanvasRenderer();

                AddScrollItem(prefab);

                isNewItem = true;
            }

            if (equipmentDragInfo)
            {
                // The view stays active only while startIndex is still inside the list.
                equipmentDragInfo.gameObject.SetActive(lstEquipmentInfo.Count > startIndex);
                if (equipmentDragInfo.IsActiveSelf)
                {
                    // Only the first placed view gets true, which makes SetData_Equipment send the
                    // selected-item notification and show the highlight. The flag is stored at
                    // loop position i.
                    bool isFirstSelect = (i == 0);
                    equipmentDragInfo.p_InstantiateItemCountMax = count;
                    equipmentDragInfo.SetData_Equipment(lstEquipmentInfo[startIndex], isFirstSelect);
                    _lstSelectedItem[i] = isFirstSelect;

                    // Break-equipment views get no tooltip and are never marked selected.
                    fcUI_Company_BreakEquipmentItem BreakEqupment = equipmentDragInfo as fcUI_Company_BreakEquipmentItem;
                    if (BreakEqupment != null)
                    {
                        BreakEqupment.AttachToolTip(null);
                        _lstSelectedItem[i] = false;
                    }
                    equipmentDragInfo.Notify_Active(false);
         
                    // Once any view has been created in this pass, the coroutine waits one frame
                    // at the start of each row. With _constrainCount 4 it waits at i = 0, 4, 8,
                    // spreading instantiation over several frames.
                    if (isNewItem && i % _constrainCount == 0)
                    {
                        yield return null;
                    }

                    equipmentDragInfo.rectTransform.anchoredPosition = CalcItemPosition(startIndex);
                    startIndex += 1;
                }
            }
        }

        // The panel is sized for the full list, not just the placed views.
        _UpdatePanelSize(lstEquipmentInfo.Count);
		_dragItemLoadComplete = true;
    }

	public void OpenEquipmentMenu(fcUI_EquipmentItem equipItem)
	{
		if (_rtEquipMenu)
		{
			// Copies the content's size and position so the menu overlays the scrolled content.
			_rtEquipMenu.sizeDelta = this.contentTransform.sizeDelta;
			_rtEquipMenu.anchoredPosition3D = this.contentTransform.anchoredPosition3D;
		}

		fcUIUtil.SetActive(_rtEquipMenu.gameObject, true);

		if (_equipMenu)
		{
			_equipMenu.OpenMenu(equipItem);
		}
	}
	/// <summary>
	/// Hides the container and, if an item is given, clears that item's own menu state too.
	/// </summary>
	public void CloseEquipmentMenu(fcUI_EquipmentItem equipItem)
	{
		fcUIUtil.SetActive(_rtEquipMenu.gameObject, false);

		if (equipItem)
		{
			equipItem.CloseMenu();
		}
	}

    public override void OnUpdateItem(int index, ScrollItem obj)
    {
        base.OnUpdateItem(index, obj);
        // The index is checked against the serial list before it is read. The selection flag is
        // then restored on the view whose index matches.
        if (obj.IsActiveSelf && _lstScrollEquip.Count > index)
        {
            obj.UpdateItem(_lstScrollEquip[index]);

            var targetItem = _lstEquipmentDragInfo.Find(delegate (fcUI_ItemBase item)
            {
                return item.index == index;
            }
                );
            if (targetItem != null)
            {
                targetItem.UpdateSelectStatus(_lstSelectedItem[index]);
            }
        }
    }
}

/*
 * Hosts the break panel's jewel list in a scroll view: on Awake it creates one fcUI_JewelGroupItem
 * from a prefab under the content object and keeps it for the panel. The panel reaches that
 * group's item and selection lists through the getters here, which hand back the group's own
 * lists, so changes made by the caller land in the group. SetFocusChildObject scrolls just far
 * enough to bring a child item fully into view.
 */
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// 스크롤 가능 객체
/// </summary>
public class fcUI_Company_BreakJewelScrollRect : fcUI_ScrollRect
{
    private fcUI_JewelGroupItem _ownedJewelGroupItem;
    public fcUI_JewelGroupItem ownedJewelGroupItem
    {
        get { return _ownedJewelGroupItem; }
    }

    public int itemCount
    {
        // Zero until the group item exists.
        get { return _ownedJewelGroupItem != null ? _ownedJewelGroupItem.itemCount : 0; }
    }

    protected override void Awake()
    {
        base.Awake();
        // Sets the main slide panel as this scroll view's parent scroll rect before the list is
        // built.
        _parentScrollRect = fcUI_MainSlidePanelView.instance;

        CreateEquipmentList();
    }

    public void CreateEquipmentList()
    {
        // 출력 객체 중복 생성X
        if (_ownedJewelGroupItem == null)
        {
            var prefab = fcResourceManager.LoadPrefab("UX_JewelGroupItem_NoTitleBar");

            if (prefab)
            {
                GameObject instanceObject = Instantiate(prefab);
                instanceObject.transform.localPosition = Vector3.zero;
                instanceObject.transform.localScale = Vector3.one;

                _ownedJewelGroupItem = instanceObject.GetComponent<fcUI_JewelGroupItem>();
                // Dragged entries use the same prefab as the panel's break slots.
                _ownedJewelGroupItem.dragResourceName = AssetName.Prefab.BREAK_JEWEL_ITEM;

                fcUIUtil.ChangeParent(instanceObject, content.gameObject);

                // Minimum width is the default content width less 10 units.
                _ownedJewelGroupItem.minimumSize = new Vector2(defaultContentSize.x - 10f, 0f);
            }
        }
    }

    public override void SetFocusChildObject(GameObject childObject, bool isImmediately = false)
    {
        // Only children carrying fcUI_Company_BreakEquipmentItem are handled; others are ignored.
        var viewInfo = childObject.GetComponent<fcUI_Company_BreakEquipmentItem>();
        if (!viewInfo)
            return;

        // Top edge in scroll units: the negated content-relative y less half the item height and a
        // 5-unit margin; the bottom adds the preferred height plus 10.
        float parentYPos = fcUIUtil.ComputeRealLocalPositionRecursively(viewInfo.rectTransform, content).y * -1f - viewInfo.rectTransform.rect.height * 0.5f - 5f;
        float parentBottomYPos = parentYPos + viewInfo.preferredHeight + 10f;
        // Scrolls up when the item starts above the view, or down so its bottom meets the
        // viewport's bottom; rates divide by contentScrollSize, so a top of 300 in 1200 gives
        // 0.25.
        if (contentScroll > parentYPos)
            SetAutoScrollRate(parentYPos / contentScrollSize, isImmediately);
        else if (contentScroll + rectTransformBase.rect.height < parentBottomYPos)
            SetAutoScrollRate((parentBottomYPos - rectTransformBase.rect.height) / contentScrollSize, isImmediately);
    }

    /// <summary>
    /// 선택 상태 리스트
    /// </summary>
    public List<bool> GetGroupSelectedItemList() {
        // Returns the group's own list when it exists, so writes reach it; otherwise a new empty
        // list whose writes go nowhere.
        List<bool> lstTemp = new List<bool>();
        if (_ownedJewelGroupItem != null) {
            lstTemp = _ownedJewelGroupItem.lstSelectedItem;
        }

        return lstTemp;
    }

    public List<fcUI_ItemBase> GetGroupJewelItemList() {
        List<fcUI_ItemBase> lstTemp = new List<fcUI_ItemBase>();
        if (_ownedJewelGroupItem != null) {
            lstTemp = _ownedJewelGroupItem.lstEquipmentDragInfo;
        }

        return lstTemp;
    }

    public void SetUpdateSelectStatus(ulong equipment_no, bool isSelected)
    {
        fcUI_ItemBase dragInfo = FindJewelInfo(equipment_no);
        if (dragInfo != null)
        {
            dragInfo.UpdateSelectStatus(isSelected);
        }
    }

    public fcUI_ItemBase FindJewelInfo(ulong equipment_no) {
        // First entry whose serial matches, or null when none; it reads the group item directly,
        // so CreateEquipmentList must have created it.
        return _ownedJewelGroupItem.lstEquipmentDragInfo.Find(child => child.serial_no == equipment_no);
    }
}

/*
 * Hosts the inventory list for the break panel. On Awake it builds one equipment group item from a
 * prefab, parents it under the scroll content and tells it to spawn break-item prefabs. The panel
 * reads and updates selection through this class, using the selected-flag list, the drag item
 * list, highlighting by serial number and lookup. SetFocusChildObject scrolls so that a given
 * break item is fully visible.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUI_Company_BreakEquipmentScrollRect : fcUI_ScrollRect
{
    /// <summary>
    /// Created once by CreateEquipmentList. itemCount and the two Get methods return 0 or a new
    /// empty list while it is null.
    /// </summary>
    private fcUI_EquipmentGroupItem _ownedEquipmentGroupItem;
    public fcUI_EquipmentGroupItem ownedEquipmentGroupItem
    {
        get { return _ownedEquipmentGroupItem; }
    }

    public int itemCount
    {
        get
        {
            return _ownedEquipmentGroupItem != null ? _ownedEquipmentGroupItem.itemCount : 0;
        }
    }

    protected override void Awake()
    {
        base.Awake();

        _parentScrollRect = fcUI_MainSlidePanelView.instance;

        CreateEquipmentList();
    }

    /// <summary>
    /// Does nothing after the first successful call, so repeated calls never create a second group.
    /// </summary>
    public void CreateEquipmentList()
    {
        if (_ownedEquipmentGroupItem == null)
        {
            GameObject templatePrefab = fcResourceManager.LoadPrefab("UX_EquipmentGroupItem_NoTitleBar");
            if (templatePrefab)
            {
                GameObject obj = Instantiate(templatePrefab);
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;

                _ownedEquipmentGroupItem = obj.GetComponent<fcUI_EquipmentGroupItem>();
                _ownedEquipmentGroupItem.dragResourceName = AssetName.Prefab.BREAK_EQUIPMENT_ITEM;

                fcUIUtil.ChangeParent(obj, content.gameObject);
                // The group is made 10 units narrower than the default content width, with no
                // minimum height.
                _ownedEquipmentGroupItem.minimumSize = new Vector2(defaultContentSize.x - 10, 0);
            }
        }
    }

    /// <summary>
    /// Finds the item's top and bottom in content coordinates with a 5-unit margin and scrolls only
    /// when it sticks out. For example, with posItem.y of -300, a height of 100 and a
    /// preferredHeight of 100, targetTop is 300-50-5=245 and targetBottom is 245+100+10=355. With a
    /// 200-high view at scroll 0, the view's bottom at 200 is less than 355, so the depth is
    /// 355-200=155.
    /// </summary>
    public override void SetFocusChildObject(GameObject childObject, bool isImmediately = false)
    {
        fcUI_Company_BreakEquipmentItem item = childObject.GetComponent<fcUI_Company_BreakEquipmentItem>();
        if (item == null)
        {
            return;
        }

        float offset = 5.0f;
        float itemHeight = item.rectTransform.rect.height;

        // 자식객체의 현재 위치 (Content기준 위치)
        Vector3 posItem = fcUIUtil.ComputeRealLocalPositionRecursively(item.rectTransform, content);

        // 자식객체의 로컬좌표 자체의 값이 음수 이기때문에 -1을 곱해줌.
        // 자식객체의 가운데 위치를 기준으로 구하기 때문에 높이/2 를 한번 빼준다.
        // target Top위치 선정 offset값 음수는 위로.., 양수는 아래.. 식으로 거리계산
        float targetTop = (posItem.y * -1.0f) - (itemHeight / 2.0f) - offset;

        // target Bottom위치 선정 offset값 음수는 위로.., 양수는 아래.. 식으로 거리계산
        float targetBottom = targetTop + item.preferredHeight + (offset * 2.0f);

        // The item's top is above the view, so the scroll aligns the view top with targetTop. The
        // rate is the distance divided by contentScrollSize.
        if (contentScroll > targetTop)
        {
            SetAutoScrollRate(targetTop / contentScrollSize, isImmediately);
        }
        else if ((contentScroll + rectTransformBase.rect.height) < targetBottom)
        {
            float depth = targetBottom - rectTransformBase.rect.height;
            SetAutoScrollRate(depth / contentScrollSize, isImmediately);
        }
    }

    /// <summary>
    /// The panel writes flags into the returned list by index. A new empty list is returned when no
    /// group exists.
    /// </summary>
    public List<bool> GetGroupSelectedItemList()
    {
        List<bool> ret = new List<bool>();
        if(_ownedEquipmentGroupItem != null)
        {
            ret = _ownedEquipmentGroupItem.lstSelectedItem;
        }
        return ret;
    }

    public List<fcUI_ItemBase> GetGroupEquipmentDragItemList()
    {
        List<fcUI_ItemBase> ret = new List<fcUI_ItemBase>();
        if(_ownedEquipmentGroupItem != null)
        {
            ret = _ownedEquipmentGroupItem.lstEquipmentDragInfo;
        }
        return ret;
    }

    /// <summary>
    /// Matches a list entry by serial and does nothing if none is shown.
    /// </summary>
    public void SetUpdateSelectStatus(ulong equipment_no, bool isSelected)
    {
        fcUI_ItemBase selectInfo = _ownedEquipmentGroupItem.lstEquipmentDragInfo.Find(child => child.serial_no == equipment_no);
        if (selectInfo != null)
        {
            selectInfo.UpdateSelectStatus(isSelected);
        }
    }

    /// <summary>
    /// Returns null when no shown entry carries the serial, which the panel treats as the item
    /// being absent from the current list.
    /// </summary>
    public fcUI_ItemBase FindEquipmentDragInfo(ulong equipment_no)
    {
        return _ownedEquipmentGroupItem.lstEquipmentDragInfo.Find(child => child.serial_no == equipment_no);
    }
}

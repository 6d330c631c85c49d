/*
 * Scroll view that owns one equipment group item, built from a prefab on Awake and placed under
 * its content, and hands that group, its selection flags and its displayed items to the panel. It
 * sits inside the main slide panel view, set as its parent scroll rect. SetFocusChildObject
 * scrolls only as far as needed to bring one equipment item fully into view.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using DG.Tweening;

public class fcUI_EquipmentScrollRect : fcUI_ScrollRect
{
    fcUI_EquipmentGroupItem _ownedEquipmentGroupItem = null;

    public fcUI_EquipmentGroupItem ownedEquipmentGroupItem
    {
        get
        {
            return _ownedEquipmentGroupItem;
        }
    }

    public int itemCount
    {
        get
        {
            return (_ownedEquipmentGroupItem != null) ? _ownedEquipmentGroupItem.itemCount : 0;
        }
    }

    protected override void Awake()
    {
        // The main slide panel view is set as the parent scroll rect before the group is created.
        _parentScrollRect = fcUI_MainSlidePanelView.instance;

        CreateEquipmentList();
    }

    public void CreateEquipmentList()
    {
        // The group is created at most once; if the prefab does not load, the group stays null and
        // itemCount reads 0.
        if (_ownedEquipmentGroupItem == null)
        {
            var objEquipmentGroupItem = fcResourceManager.LoadPrefab("UX_EquipmentGroupItem_NoTitleBar", fcE_Preload_Type.None, true);
            if (objEquipmentGroupItem)
            {
                var obj = GameObject.Instantiate<GameObject>(objEquipmentGroupItem);
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;

                _ownedEquipmentGroupItem = obj.GetComponent<fcUI_EquipmentGroupItem>();

                fcUIUtil.ChangeParent(obj, content.gameObject);

                // Info : 리사이즈로 인해 항목이 오른쪽 모서리에 붙어서 .. 10 padding 줌.
                _ownedEquipmentGroupItem.minimumSize = new Vector2(defaultContentSize.x - 10f, 0);
            }
        }
    }

    public override void ResetMovePosition()
    {
        base.ResetMovePosition();

        if(_ownedEquipmentGroupItem)
            _ownedEquipmentGroupItem.ResetPosition();
    }

    /// <summary>
    /// Scrolls only when needed: an item above the visible area is brought to its top edge, and one
    /// below it is brought to its bottom edge.
    /// </summary>
    public override void SetFocusChildObject(GameObject childObject, bool isImmediately = false)
    {
        var equipmentItem = childObject.GetComponent<fcUI_EquipmentItem>();

        // 실제 컨텐츠 포인트와 계산된 포인트가 차이가 좀 있어서 (이미지 조각난게 있어서)

        if (equipmentItem == false)
            return;

        var pos = fcUIUtil.ComputeRealLocalPositionRecursively(equipmentItem.rectTransform, this.content);
        // from and to bound the item along the content, with 5 units of margin above and to adding
        // preferredHeight plus 10.
        float from = pos.y * -1f - equipmentItem.rectTransform.rect.height * 0.5f - 5f;
        float to = from + equipmentItem.preferredHeight + 10;

        if (this.contentScroll > from)
        {
            float scrollContentRate = from / this.contentScrollSize;
            SetAutoScrollRate(scrollContentRate, isImmediately);
        }
        else if (this.contentScroll + this.rectTransformBase.rect.height < to)
        {
            // E.g. to 700, view height 500 and contentScrollSize 1000 give rate 0.2, which puts
            // the item's bottom at the view's bottom.
            float scrollContentRate = (to - this.rectTransformBase.rect.height) / this.contentScrollSize;
            SetAutoScrollRate(scrollContentRate, isImmediately);
        }

    }

    /// <summary>
    /// Hands back the group's own list when the group exists, otherwise a new empty list;
    /// GetGroupEquipmentDragItemList works the same way.
    /// </summary>
    public List<bool> GetGroupSelectedItemList()
    {
        var lstSelectedIndex = new List<bool>();

        if (_ownedEquipmentGroupItem != null)
            lstSelectedIndex = _ownedEquipmentGroupItem.lstSelectedItem;

        return lstSelectedIndex;
    }

    public List<fcUI_ItemBase> GetGroupEquipmentDragItemList()
    {
        var lstEquipmentDragInfo = new List<fcUI_ItemBase>();

        if (_ownedEquipmentGroupItem != null)
            lstEquipmentDragInfo = _ownedEquipmentGroupItem.lstEquipmentDragInfo;

        return lstEquipmentDragInfo;
    }
}

/*
 * Provides the inventory panel's scroll area, which holds one inventory group instantiated from a
 * prefab on Awake and parented under the content. It hands out that group's selection flags and
 * item list, and returns new empty lists when the group is missing. It also scrolls so that a
 * chosen inventory item stays within the viewport.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class fcUI_InventoryScrollRect : fcUI_ScrollRect
{
	//-------------
	//private member
	//-------------
	private fcUI_InventoryGroupItem	_ownedInventoryGroupItem;	//현재 보유한 특정(Resolver)그룹아이템

	//-------------
	//public member
	//-------------
	public fcUI_InventoryGroupItem ownedInventoryGroupItem { get { return _ownedInventoryGroupItem; } }
	public int itemCount { get { return (_ownedInventoryGroupItem != null) ? 1 : 0; }}

	protected override void Awake()
	{
		_parentScrollRect = fcUI_MainSlidePanelView.instance;
		CreateEquipmentList();
	}
	
	public void CreateEquipmentList()
	{
		// The group is created only while the field is null. If the prefab fails to load, the
		// field stays null and the accessors return empty lists.
		if (_ownedInventoryGroupItem == null)
		{
			GameObject ownedInventoryGroupItemObject = fcResourceManager.LoadPrefab("UX_InventoryGroupItem_NoTitleBar");

			if (ownedInventoryGroupItemObject)
			{
				GameObject createObject = Instantiate(ownedInventoryGroupItemObject);
				createObject.transform.localPosition = Vector3.zero;
				createObject.transform.localScale = Vector3.one;

				_ownedInventoryGroupItem = createObject.GetComponent<fcUI_InventoryGroupItem>();

				fcUIUtil.ChangeParent(createObject, content.gameObject);
				
				// The group's minimum width is 10 less than the default content width.
				_ownedInventoryGroupItem.minimumSize = new Vector2(defaultContentSize.x - 10, 0);
			}
		}
	}

	public override void ResetMovePosition()
	{
		base.ResetMovePosition();
		if (_ownedInventoryGroupItem)
		{
			_ownedInventoryGroupItem.ResetPosition();
		}
	}
	
	public override void SetFocusChildObject(GameObject childObject, bool isImmediately = false)
	{
		fcUI_InventoryItem inventoryItem = childObject.GetComponent<fcUI_InventoryItem>();

		if (!inventoryItem) return;

		// positionY is the item's offset from the content top, less half its height and a 5 unit
		// margin. maxPosY adds the preferred height plus 10. Example: positionY 300, height 100
		// and viewport 400 give 410. At contentScroll 0, the rate becomes 10 / contentScrollSize.
		float positionY = fcUIUtil.ComputeRealLocalPositionRecursively(inventoryItem.rectTransform, content).y * -1
				- inventoryItem.rectTransform.rect.height*0.5f - 5.0f;
		
		float maxPosY = positionY + inventoryItem.preferredHeight + 10.0f;
		
		// Scrolls up when the item starts above the view and down when its end passes the bottom.
		// Otherwise nothing scrolls.
		if (contentScroll > positionY)
		{
			SetAutoScrollRate(positionY / contentScrollSize, isImmediately);
		}
		else if (contentScroll + rectTransformBase.rect.height < maxPosY)
		{
			SetAutoScrollRate((maxPosY - rectTransformBase.rect.height) / contentScrollSize, isImmediately);
		}
	}

	public List<bool> GetGroupSelectedItemList()
	{
		List<bool> inventoryDragItemList = new List<bool>();

		// With no group, a new empty list is returned so callers can loop without null checks.
		if (_ownedInventoryGroupItem != null)
		{
			inventoryDragItemList = _ownedInventoryGroupItem.lstSelectedItem;
		}
		
		return inventoryDragItemList;
	}

	public List<fcUI_InventoryItem> GetGroupInventoryDragItemList()
	{
		List<fcUI_InventoryItem> inventoryDragItemList = new List<fcUI_InventoryItem>();

		if (_ownedInventoryGroupItem != null)
		{
			inventoryDragItemList = _ownedInventoryGroupItem.lstItemDragInfo;
		}
		
		return inventoryDragItemList;
	}
}

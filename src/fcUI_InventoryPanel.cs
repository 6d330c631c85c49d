/*
 * Runs the material inventory slide panel. It fills the scroll rect's single group with every item
 * the player owns, keeps one item selected, and grows the scroll content while an item's popup
 * menu is open. The selection is stored in the group as a list of bool flags, indexed by each
 * item's index. SelectInventoryDragInfo rewrites those flags, marks the item, fills the info panel
 * and scrolls to it. Clicks arrive as sync events bound in Inner_Bind, and refresh and menu
 * requests arrive as UI messages through _BindFunction.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;
using UnityEngine.UI;
using System.Collections.Generic;

public class fcUI_InventoryPanel : fcUIBase, fcUI_ISubPanel
{
	//--------------------
	// Define / Enum type
	//--------------------
	public enum fcE_Sub_Type
	{
		Refresh,			//인벤리스트 전체 갱신
		OpenItemSelectMenu,		//인벤리스트 특정아이템 메뉴 열기
		CloseItemSelectMenu,		//인벤리스트 특정아이템 닫기 메뉴
	}

	//------------------
	// SerializeField
	//------------------
	[SerializeField] private fcUI_InventoryScrollRect 	_scrollRectInventory; //인벤리스트
	[SerializeField] private fcUI_InventoryItemInfoPanel 	_inventoryItemInfoPanel; //인벤리스트에 선택된 정보 팝업
	[SerializeField] private Text	 			_txtEmptyInventory;
	/// <summary>
	/// This is the gap kept below an open item menu. With no menu open, its negative becomes the
	/// content margin.
	/// </summary>
	private const float SIZEGAP_SCROLLY = 50;
	
	public override fcE_UI_Type p_ui_type
	{
		get { return fcE_UI_Type.Slide_Hero_InvenMaterial; }
	}

	protected override void _OnAwake()
	{
		if (_txtEmptyInventory)
		{
			_txtEmptyInventory.text = fcSingleton<fcGameText>.Instance.GetText("UI_Hero_EmptyMaterial");
		}
	}
	
	protected override void Inner_Bind()
	{
		base.Inner_Bind();
		
		// Both events carry the clicked item. The second one only refreshes the info panel and
		// leaves the selection unchanged.
		Bind<fcSyncSendInfo_Inventory_Click>(fcE_SyncSpecific.Inventory_SelectItem, OnHandle_DragInfo);
		Bind<fcSyncSendInfo_Inventory_Click>(fcE_SyncSpecific.Inventory_UpdateSelectedItemInfo, UpdateSelectedItemInfo);
	}

	protected override void Inner_UnBind()
	{
		base.Inner_UnBind();

		UnBind<fcSyncSendInfo_Inventory_Click>(fcE_SyncSpecific.Inventory_SelectItem, OnHandle_DragInfo);
		UnBind<fcSyncSendInfo_Inventory_Click>(fcE_SyncSpecific.Inventory_UpdateSelectedItemInfo, UpdateSelectedItemInfo);
	}
	
	protected override void _OpenUI(object param)
	{
		base._OpenUI(param);
	
		RefreshInventoryDragList();
	}
	
	//--------------------
	// Event Function
	//--------------------
	private void OnHandle_DragInfo(fcSyncSendInfo_Inventory_Click dragInfo)
	{
		OnHandle_DragInfo(dragInfo.dragItem);
	}

	private void OnHandle_DragInfo(fcUI_ItemBase dragInfo)
	{
		if (!CheckInventoryGroup()) return;
		
		// A null item falls back to index 0 for the active-state pass. SelectInventoryDragInfo
		// then only clears the old item's select status and leaves the flags as they were.
		int selectedIndex = (dragInfo == null) ? 0 : dragInfo.index;
		
		var selectedItemList = _scrollRectInventory.GetGroupSelectedItemList();
		var inventoryDragItemList = _scrollRectInventory.GetGroupInventoryDragItemList();

		// 그룹 단위 인벤토리 갱신
		if (selectedItemList.Count > selectedIndex)
		{
			var selectedDragItem = inventoryDragItemList.Find(item => item.index == selectedIndex);
			// validNo becomes -1 when no item carries the index. Every item whose index differs
			// from validNo is told to go inactive.
			int validNo = selectedDragItem == null ? -1 : selectedDragItem.index;
			
			for (int index = 0; index < inventoryDragItemList.Count; ++index)
			{
				if (validNo != inventoryDragItemList[index].index)
				{
					inventoryDragItemList[index].Notify_Active(false);
				}
			}
			
			if (selectedDragItem)
			{
				selectedDragItem.Notify_Active(true);
			}
		}
		
		// 인벤토리 하나의 전체 갱신
		SelectInventoryDragInfo(dragInfo);
	}

	/// <summary>
	/// Re-applies the stored selection. The item matching the first true flag is selected again and
	/// all others are deactivated. With reset, every item is deactivated; with no true flag,
	/// FindIndex gives -1.
	/// </summary>
	public void SetSelectInventoryInfo(bool reset = false)
	{
		if (!CheckInventoryGroup()) return;
		
		var selectedItemList = _scrollRectInventory.GetGroupSelectedItemList();
	    	var inventoryDragItemList = _scrollRectInventory.GetGroupInventoryDragItemList();
    
		int selectedIndex = selectedItemList.FindIndex(item => true == item);
		
		for (int i = 0; i < inventoryDragItemList.Count; ++i)
		{
			if (inventoryDragItemList[i].index == selectedIndex && !reset)
			{
				SelectInventoryDragInfo(inventoryDragItemList[i]);
			}
			else
			{
				inventoryDragItemList[i].Notify_Active(false);
			}
		}
	}
	
	private void SelectInventoryDragInfo(fcUI_ItemBase dragInfo)
	{
		// The previously selected item is found from the flags before they are rewritten. It loses
		// its select status only when it differs from dragInfo.
		var inventoryDragItem = GetSelectedInventoryDragInfo();
		
		if (inventoryDragItem != dragInfo)
		{
			if (inventoryDragItem)
			{
				inventoryDragItem.UpdateSelectStatus(false);
			}
			
			inventoryDragItem = dragInfo;
		}
		
		if (dragInfo != null)
		{
			// Rewrites the flags so that later lookups find this item.
			SetSelectItem(dragInfo.index);
			
			// Moving the item to the last sibling makes it render above its neighbours.
			inventoryDragItem.gameObject.transform.SetAsLastSibling();
			inventoryDragItem.UpdateSelectStatus(true);
			
			UpdateSelectedItemInfo(dragInfo.serial_no);
			
			_scrollRectInventory.SetFocusChildObject(dragInfo.gameObject);
		}
	}

	private void UpdateSelectedItemInfo(fcSyncSendInfo_Inventory_Click send_info)
	{
		UpdateSelectedItemInfo(send_info.dragItem.serial_no);
	}

	private void UpdateSelectedItemInfo(UInt64 serial_no)
	{
		if (_inventoryItemInfoPanel)
		{
			// Looks the item up in player data by serial number and passes the result to the info
			// panel.
			ItemInfo itemInfo = fcSingleton<fcPlayerInfo>.Instance.GetItemInfo(serial_no);
			_inventoryItemInfoPanel.SetData(itemInfo);
		}
	}
	
	public void RefreshInventoryDragList(bool resetPos = true)
	{
		// Any open item menu is closed before the active check, so menus close even while the
		// panel is hidden. The list itself is rebuilt only while the panel is active.
		_CloseMenuItem(null);

		if (!gameObject.activeInHierarchy) return;
		
		if (_scrollRectInventory)
		{
			// 아이템 전부 가져오기
			List<ItemInfo> lstData = new List<ItemInfo>();
			foreach (var itemInfo in fcSingleton<fcPlayerInfo>.Instance.dicItemList.Values)
			{
				lstData.Add(itemInfo);
			}

			if (resetPos)
			{
				_scrollRectInventory.ResetMovePosition();
			}

			_scrollRectInventory.ownedInventoryGroupItem.moveScroll = 0;
			_scrollRectInventory.ownedInventoryGroupItem.RefreshOwnedInventoryItem(lstData, _scrollRectInventory);
		}

		if (_txtEmptyInventory)
		{
			// The empty label depends only on the owned item count, not on whether the scroll rect
			// exists.
			_txtEmptyInventory.gameObject.SetActive(fcSingleton<fcPlayerInfo>.Instance.dicItemList.Count == 0);
		}

		_SetPanelSizeByOpenMenu(false, 0);
	}
	
	private void _SetPanelSizeByOpenMenu(bool isMenuOpen, float menuHeight, bool isUpdateGroupItem = true)
	{
		if (_scrollRectInventory)
		{
			// Sets the extra space below the group, then recomputes the content size.
			// isUpdateGroupItem lets the open-menu path resize without updating the group's items.
			_scrollRectInventory.contentMarginHeight = isMenuOpen ? menuHeight : -SIZEGAP_SCROLLY;
			_scrollRectInventory.UpdateContentObjectSize(_scrollRectInventory.ownedInventoryGroupItem, _scrollRectInventory.ownedInventoryGroupItem.maxCount, 1, isUpdateGroupItem);
		}
	}
	
	private fcUI_ItemBase GetSelectedInventoryDragInfo()
	{
		if (!CheckInventoryGroup()) return null;
		var selectedItemList = _scrollRectInventory.GetGroupSelectedItemList();
		var inventoryDragItemList = _scrollRectInventory.GetGroupInventoryDragItemList();
		
		// Returns the item at the first true flag. It returns null when the group is missing, no
		// flag is set, or no item has that index.
		int selectedIndex = selectedItemList.FindIndex(item => true == item);
			
		return inventoryDragItemList.Find(item => item.index == selectedIndex);
	}

	private void SetSelectItem(int selectedIndex)
	{
		if (!CheckInventoryGroup()) return;
		var selectedItemList = _scrollRectInventory.GetGroupSelectedItemList();

		for (int index = 0; index < selectedItemList.Count; ++index)
		{
			// Leaves a single true flag at selectedIndex. An index outside the list clears every
			// flag.
			selectedItemList[index] = (index == selectedIndex) ? true : false;
		}
	}

	private bool CheckInventoryGroup()
	{
		if (_scrollRectInventory == null) return false;
		if (_scrollRectInventory.ownedInventoryGroupItem == null) return false;
		
		return true;
	}

	private void _CloseMenuItem(fcUI_InventoryItem item)
	{
		if (_scrollRectInventory.ownedInventoryGroupItem)
		{
			_scrollRectInventory.ownedInventoryGroupItem.CloseItemMenu(item);
		}
	}
	
	//------------------
	//fcUI_ISubPanel implements
	//------------------
	public void Enter()
	{
	}

	public void Leave()
	{
		fcUI_MainSlidePanelView.instance.GoBackToTheFirstTab(p_ui_type);
	}

	public void SlideCompletion()
	{
	}

	//------------------
	// fcUIBase override
	//------------------
	protected override void _BindFunction(fcUIMessage_Basic ui_info)
	{
		fcE_Sub_Type eType = (fcE_Sub_Type)ui_info._sub_type;
		
		switch(eType)
		{
		//----------------
		case fcE_Sub_Type.Refresh:
			{
				this.RefreshInventoryDragList(ui_info._data_bool1);
			}
			break;
		//----------------
		case fcE_Sub_Type.OpenItemSelectMenu:
			{
				var item = ui_info._data_object as fcUI_InventoryItem;
				// When openMenuCount is 0, OpenItemMenu is still called, but no resize or auto
				// scroll happens.
				bool isMenuOpen = item.openMenuCount > 0;
				
				if (isMenuOpen)
				{
					// Measures how far the menu would reach past the content end. Example: item y
					// -400, menu 200, gap 50, content 500 gives 400 + 200 + 50 - 500 = 150 of
					// extra margin. A result of 0 or less means the menu already fits.
					float height = Mathf.Abs(item.rectTransform.anchoredPosition.y) + item.preferredOpenMenuHeight + SIZEGAP_SCROLLY - _scrollRectInventory.content.sizeDelta.y;
					isMenuOpen = height > 0;
					
					if (isMenuOpen)
					{
						_SetPanelSizeByOpenMenu(true, height, false);
					}
				}
				
				if (_scrollRectInventory.ownedInventoryGroupItem)
				{
					_scrollRectInventory.ownedInventoryGroupItem.OpenItemMenu(item);
				}

				if (isMenuOpen)
				{
					// Scrolls to the end, not immediately, so the added space comes into view.
					_scrollRectInventory.SetAutoScrollRate(1, false);
				}
			}
			break;
		//----------------
		case fcE_Sub_Type.CloseItemSelectMenu:
			{
				var item = ui_info._data_object as fcUI_InventoryItem;
				_CloseMenuItem(item);
				// The close request comes from the item menu after any button press. This call
				// restores the no-menu margin.
				_SetPanelSizeByOpenMenu(false, 0);
			}
			break;
		}
	}
}

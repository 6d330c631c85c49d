/*
 * Implements the popup menu of an inventory item. It is placed at the item's anchored position and
 * shows only the buttons that the item enables. Each button maps to a string command: showing
 * where the item drops, sending a single or group random box open request, or using a shop ticket.
 * After any command, it messages the inventory panel to close the menu and restore the content
 * size. OpenMenu must therefore have stored the item before any click.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

public class fcUI_ItemMenu : fcMono
{
	//----------------
	//SerializeFileld
	//----------------
	[SerializeField] private RectTransform	_rt;

	[SerializeField] private fcUIButton	_btnDropInfo;
	[SerializeField] private fcUIButton	_btn_open;
	[SerializeField] private fcUIButton	_btn_group_open;
	private Text						_txt_group_open;
	/// <summary>
	/// Caps the number shown on the group open label.
	/// </summary>
	private const int MAX_GROUP_OPEN_COUNT = 10;

	[SerializeField] private fcUIButton	_btn_shopTicket;

	//-----------------
	//Cached
	//-----------------
	private fcUI_InventoryItem			_item;
	
	//-----------------
	//Property
	//-----------------
	public RectTransform p_rtTransform { get { return _rt; } }

	//-----------------
	//MonoBehaviour
	//-----------------
	private void Awake()
	{
		if (_btn_open)
		{
			fcUIUtil.SetGameTextToChild(_btn_open, "Text", "UI_ItemDragInfoMenu_Open");
			// Each listener passes a fixed string that _OnHandleClickedMenu compares against. The
			// two must match exactly.
			_btn_open.onClick.AddListener(() => { _OnHandleClickedMenu("Open"); } );
		}
		
		if (_btn_group_open)
		{
			_txt_group_open = fcUIUtil.FindComponent<Text>(_btn_group_open.gameObject, "Text");

			fcUIUtil.SetGameTextToChild(_btn_group_open, "Text", "UI_ItemDragInfoMenu_GroupOpen");
			_btn_group_open.onClick.AddListener(() => { _OnHandleClickedMenu("GroupOpen"); } );
		}
		
		if (_btnDropInfo)
		{
			fcUIUtil.SetGameTextToChild(_btnDropInfo.gameObject, "Text", "UI_ItemDragInfoMenu_DropInfo");
			_btnDropInfo.onClick.AddListener(() => { _OnHandleClickedMenu("DropInfo"); } );
		}
		
		if (_btn_shopTicket)
		{
			fcUIUtil.SetGameTextToChild(_btn_shopTicket.gameObject, "Text", "UI_ItemDragInfoMenu_ShopTicket");
			_btn_shopTicket.onClick.AddListener(() => { _OnHandleClickedMenu("ShopTicket"); } );
		}
	}

	//-----------------
	//public Method
	//-----------------
	public void OpenMenu(fcUI_InventoryItem item)
	{
		_rt.anchoredPosition3D = item.rectTransform.anchoredPosition3D;
		
		_SetData(item);
	}
	
	//-----------------
	//private Method
	//-----------------
	private void _SetData(fcUI_InventoryItem item)
	{
		// Button visibility comes from item.lstIsOpenMenu, indexed by fcE_MenuType.
		fcUIUtil.SetActive(_btn_open, item.lstIsOpenMenu[(int)fcUI_InventoryItem.fcE_MenuType.Open]);
		fcUIUtil.SetActive(_btn_group_open, item.lstIsOpenMenu[(int)fcUI_InventoryItem.fcE_MenuType.GroupOpen]);
		
		if (_txt_group_open && item.lstIsOpenMenu[(int)fcUI_InventoryItem.fcE_MenuType.GroupOpen])
		{
			// The template is fetched again each time because the previous Replace overwrote the
			// label. {Value} becomes the smaller of 10 and the amount: amount 25 shows 10, amount
			// 3 shows 3.
			_txt_group_open.text = fcSingleton<fcGameText>.Instance.GetText("UI_ItemDragInfoMenu_GroupOpen");
			_txt_group_open.text = _txt_group_open.text.Replace("{Value}", Mathf.Min(MAX_GROUP_OPEN_COUNT, item.p_amount).ToString());
		}
		
		fcUIUtil.SetActive(_btnDropInfo, item.lstIsOpenMenu[(int)fcUI_InventoryItem.fcE_MenuType.DropInfo]);
		fcUIUtil.SetActive(_btn_shopTicket, item.lstIsOpenMenu[(int)fcUI_InventoryItem.fcE_MenuType.ShopTicket]);

		// The click handler reads the key and serial number from this cached item.
		_item = item;
	}
	
	private void _OnHandleClickedMenu(string strMenu)
	{
		if (strMenu == "DropInfo")
		{
			// 아이템 획득처 팝업을 보여준다
			var rewardPlaceInfo = new fcUI_RewardPlacePopup.RewardPlaceInfo();
			rewardPlaceInfo._target_type = fcUI_Define.UI_RewardPlace.RewardTargetType.Item;
			// The popup's target is the item data looked up by the item's key.
			rewardPlaceInfo._target_value = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(_item.key, fcE_DATAINFO_TYPE.Item);
			fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Common_RewardPlace, rewardPlaceInfo, fcE_Canvas_SortOrder.Popup);
		}
		else if (strMenu == "Open")
		{
			fcSingleton<fcNetManager>.Instance.m_packetHandler_Item.OpenRandomBoxItemReq(_item.serial_no, false);
		}
		else if (strMenu == "GroupOpen")
		{
			// Passing true requests a group open, while the single Open path passes false.
			fcSingleton<fcNetManager>.Instance.m_packetHandler_Item.OpenRandomBoxItemReq(_item.serial_no, true);
		}
		else if (strMenu == "ShopTicket")
		{
			List<fcDataInfoShopBase> shopData = fcSingleton<fcDataManager>.Instance.GetShopData(Shop_Category.Package);
			// Daily special packages are checked first. These are package shop entries of product
			// type Account_Pension whose ticket key equals this item's key.
			List<fcDataInfoShopBase> dailySpecialPackageData = shopData.FindAll(x => (x as fcDataInfoCashShop)._cashProductType == fcE_CashProductType.Account_Pension);
			fcDataInfoShopBase dailySpecialPackage = dailySpecialPackageData.Find(x => x._ticketItemKey == _item.key);
			
			// 상점 티켓으로 일일특판 구매
			if (dailySpecialPackage != null)
			{
				// A match only raises the special popup event, and the other shop lists are not
				// searched.
				fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.Shop_Product_ShowSpecialPopup));
			}
			else
			{
				// 새로운 shop에서 찾기
				var shopList = fcSingleton<fcDataManager>.Instance.GetDataInfoList(fcE_DATAINFO_TYPE.Shop);
				fcDataInfoShopBase dataInfo = null;
				foreach (fcDataInfoShopBase shop in shopList.Values)
				{
					if (shop._ticketItemKey == _item.key)
					{
						dataInfo = shop;
						break;
					}
				}

				if (dataInfo == null)
				{
					// 새로운 일반 구매에서 찾기
					var cashShopList = fcSingleton<fcDataManager>.Instance.GetDataInfoList(fcE_DATAINFO_TYPE.CashShop);
					foreach (fcDataInfoShopBase cashShop in cashShopList.Values)
					{
						if (cashShop._ticketItemKey == _item.key)
						{
							dataInfo = cashShop;
							break;
						}
					}
				}

				// 상점 티켓으로 아이템 구매 
				if (dataInfo != null)
				{
					fcUIUtil.GoToShopItem(dataInfo);
				}
			}
		}
		
		// This runs for every command, so the menu is always closed after a press.
		fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Hero_InvenMaterial, (int)fcUI_InventoryPanel.fcE_Sub_Type.CloseItemSelectMenu, (object)_item);
	}
} // class fcUI_ItemMenu : fcMono

/*
 * Picks the purchase popup for a tapped shop item and throttles event costume refreshes. The
 * instance is published in Awake, so the last one awakened is returned. ShowBuyPopup first
 * requires any reward group to exist. Carat items are then handled as cash products by their cash
 * product type. Other items are handled as shop products that must pass a price check before a
 * popup or offer wall opens. Single-purchase popups go through _OpenBuyOne, which opens the popup
 * and then sets its text and sold-out state.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUI_Shop : MonoBehaviour {
	
	void Awake(){
		_instance = this;
	}

	// sigleton
	static fcUI_Shop _instance = null;
	public static fcUI_Shop instance{ get { return(_instance); } }

	//이벤트의상 새로고침 리미트
	private fcSimpleTimer _eventCostumeRefreshReq = new fcSimpleTimer();

	public void SendEventCostumeRefresh(){
		// 갱신 조건을 채우는지 체크
		if(_eventCostumeRefreshReq.Get_Elapse() < 1.0f){
			return;
		}
		// 갱신요청
		_eventCostumeRefreshReq.Reset();
		fcSingleton<fcNetManager>.Instance.m_packetHandler_Event.Packet_EventContentsInfoListReq();
		fcSingleton<fcNetManager>.Instance.m_packetHandler_Event.Packet_EventDungeonInfoListReq();
	}

	public void ShowBuyPopup(fcDataInfoShopBase itemData, string text, bool isSoldOut){
		// A key of 0 means no reward group; a nonzero key with no data aborts with no popup.
		if(itemData._reward_group_key != 0){
			List<fcDataInfoReward> rewardData = fcSingleton<fcDataManager>.Instance.GetRewardGroupData(itemData._reward_group_key);
			if(rewardData == null)
				return;
		}

		if(itemData._product_type == ProductType.Carat){
			fcDataInfoCashShop Cashshop = itemData as fcDataInfoCashShop;
			switch(Cashshop._cashProductType){
			case fcE_CashProductType.Basic:
				fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Shop_List_BuyOne, itemData, fcE_Canvas_SortOrder.Popup);
				fcUI_Shop_BuyOne ui = fcSingleton<fcUIManager>.Instance.GetUI<fcUI_Shop_BuyOne>(fcE_UI_Type.Popup_Shop_List_BuyOne);
				if(ui != null){
					ui.SetText(text,  TextAnchor.MiddleCenter);
					ui.SetSoldOut(isSoldOut);
				}
				break;
			case fcE_CashProductType.Account_Growth:
				fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Shop_List_BuyGrowthPackage, itemData, fcE_Canvas_SortOrder.Popup);
				break;
			case fcE_CashProductType.Account_Pension:
			case fcE_CashProductType.Term_Pension:
			case fcE_CashProductType.Term:
				fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Shop_List_BuyPackage, itemData, fcE_Canvas_SortOrder.Popup);
				break;
			case fcE_CashProductType.Costume:
				// Sold-out costumes open nothing; otherwise the matching entry in the current
				// event dungeon costume list takes the purchase, and nothing happens if none has
				// this cash shop key.
				if(isSoldOut) return;
				fcCostumeShopInfo findInfo = fcSingleton<fcPlayerInfo>.Instance.p_LstCurrentEventDungeonCostume.Find(co => co._dataCostumeShop._cashShopKey == Cashshop._key);
				if(findInfo != null){
					findInfo.BuyReqPopup();
				}
				break;
			}
		}
		else{
			fcDataInfoShop Shop = itemData as fcDataInfoShop;
			
			//기본 가격
			int costValue = Shop.costValue;
			
			//쥬얼샵은 구매 가격이 다르다. 
			if(itemData._product_type == ProductType.Jewel){
				ShopJewelProductInfo jewelShopProduct = fcSingleton<fcPlayerInfo>.Instance.GetJewelShopProduct(itemData._key);
				// Without jewel product info the base cost stays; a rarity missing from the cost
				// table abandons the purchase.
				if(jewelShopProduct != null)
				{
					if(false == fcSingleton<fcDataManager>.Instance._other_data.p_JewelShopInfo._dicCost.TryGetValue((int)jewelShopProduct._rarity, out costValue)){
						return;
					};
				}
			}
			
			//무료 뽑기 가능 컨텐츠가 아니면 비용을 채우는지 체크한다
			if(fcUIUtil.CanBuyFreeByTicketItem(itemData) == null && !fcUIUtil.IsEnableShopFreeBuyProduct(Shop) && itemData._product_type != ProductType.FixedHero && itemData._product_type != ProductType.OfferWall){
				if(false == fcPaymentConfirm.CheckCost(Shop.costType, costValue, true)){
					return;
				}
			}
			
			//switch
			switch(itemData._product_type){
				case ProductType.PackageBox:
			case ProductType.RandomBox:
				fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Shop_List_BuyPackage, Shop, fcE_Canvas_SortOrder.Popup);
				break;
			case ProductType.FixedHero:
				fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Shop_List_BuyFixedHero, Shop, fcE_Canvas_SortOrder.Popup);
				break;
			case ProductType.Hero:
			case ProductType.Hero_List:
			case ProductType.Hero_List_10:
				_OpenBuyOne(Shop, text, isSoldOut);
				break;
			case ProductType.OfferWall:
				if(fcTapjoy.p_instance){
					// Offer walls open through a Tapjoy placement only when its instance exists,
					// with the waiting message shown if available.
					fcTapjoy.p_instance.CreatePlacement("EB_OfferWall");
					if(fcUI_WaitingMessageManager.instance){
						fcUI_WaitingMessageManager.instance.Show(10.0f);
					}
				}
				break;
			default:
				if(Shop.singleSell){
					_OpenBuyOne(Shop, text, isSoldOut);
				}
				else{
					// Free or ticket items get the single-purchase popup; paid multi-sell items
					// get the amount popup with their sold-out state.
					if(fcUIUtil.IsEnableShopFreeBuyProduct(Shop) || fcUIUtil.CanBuyFreeByTicketItem(Shop) != null){
						//무료 아이템. 다중 구매는 필요없다. 단일
						_OpenBuyOne(Shop, text, isSoldOut);
					}
					else{
						//유료 다중구매. 
						fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Shop_List_BuyAmount, Shop, fcE_Canvas_SortOrder.Popup);
						fcUI_Shop_BuyAmount ui2 = fcSingleton<fcUIManager>.Instance.GetUI<fcUI_Shop_BuyAmount>(fcE_UI_Type.Popup_Shop_List_BuyAmount);
						if(ui2 != null){
							ui2.SetSoldOut(isSoldOut);
						}
					}
				}
				break;
			}
		}
	}

	void _OpenBuyOne(fcDataInfoShop shop, string soldOutText, bool isSoldOut){
		// The popup is opened before GetUI fetches it, so the instance just opened receives the
		// text and sold-out state.
		fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Shop_List_BuyOne, shop, fcE_Canvas_SortOrder.Popup);
		fcUI_Shop_BuyOne ui = fcSingleton<fcUIManager>.Instance.GetUI<fcUI_Shop_BuyOne>(fcE_UI_Type.Popup_Shop_List_BuyOne);
		if(ui != null){
			ui.SetText(soldOutText,  TextAnchor.MiddleCenter);
			ui.SetSoldOut(isSoldOut);
		}
	}
}

/*
 * Shared base for shop purchase popups. It reads the product held in _itemDataBase to fill in
 * description, cost text and icon, and reward group keys, and it decides whether a package may
 * still be bought. _ItemBuy chooses between a ticket request, a cash-shop purchase, a free
 * purchase and a paid purchase, then closes the popup. The popup also closes on the success
 * notification, on a purchase-time-over notification for hero or jewel items, and on a click on
 * its cover. _itemData is only the shop-typed view of _itemDataBase, and both _ItemBuy and
 * SetBaseCost overwrite it.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Events;
/// <summary>
/// 상점 아이템
/// </summary>
public abstract class fcUI_Shop_BuyPopupBase : fcUI_PopupBase
{
    /// <summary>
    /// Can be a cash-shop or regular-shop product; every getter below tests both types and falls
    /// back to an empty or zero value.
    /// </summary>
    protected fcDataInfoShopBase _itemDataBase;    // 구매 아이템
    /// <summary>
    /// Set from _itemDataBase by a cast, so it is null when the product is a cash-shop item.
    /// </summary>
    protected fcDataInfoShop _itemData;           // 구매 아이템 shop
    protected int _costGold;                      // 비용 골드
    
    protected fcEffectObject _productEffect;
    /// <summary>
    /// Multiplies the unit cost only on the paid regular-shop path of _ItemBuy; the free and ticket
    /// paths always request a count of 1.
    /// </summary>
    protected int _purchase_Count = 1;

    //--------------------------------------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// 바인드
    /// </summary>
    protected override void _Inner_Bind()
    {
        // The handlers bound here must be removed with the same delegates in _Inner_UnBind, or
        // they stay registered after the popup is gone.
        Bind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Shop_Product_BuySuccess, _OnNotifyBuySuccess);
        Bind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Shop_Product_PurchaseTimeOver, _OnNotifyPurchaseTimeOver);
    }
    /// <summary>
    /// 언바인드
    /// </summary>
    protected override void _Inner_UnBind()
    {
        UnBind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Shop_Product_BuySuccess, _OnNotifyBuySuccess);
        UnBind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Shop_Product_PurchaseTimeOver, _OnNotifyPurchaseTimeOver);
    }

    //--------------------------------------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// 아이템 구매
    /// </summary>
    protected virtual void _ItemBuy()
    {
        // Carat products skip the regular-shop flow entirely: a matching ticket is used first,
        // otherwise the product goes to the cash-shop purchase.
        if (_itemDataBase._product_type == ProductType.Carat)
        {//캐럿 아이템은 캐쉬샵에서 바로 구매 요청
            ItemInfo get_item_info = fcUIUtil.CanBuyFreeByTicketItem(_itemDataBase);
            if(get_item_info != null)
            {
                fcSingleton<fcNetManager>.Instance.m_packetHandler_Purchase.UseTicketCashShopReq(_itemDataBase._key, get_item_info._serial_no);
            }
            else
            {
                // If the carat product is not a cash-shop item and no ticket matched, nothing is
                // sent, but the window still closes below.
                fcDataInfoCashShop get_cash_data = _itemDataBase as fcDataInfoCashShop;
                if (get_cash_data != null)
                {
                    fcSingleton<fcNetManager>.Instance.m_packetHandler_Purchase.PurchaseCashShopReq( get_cash_data );
                }
            }
        }
        else
        {
            _itemData = _itemDataBase as fcDataInfoShop;

            //무료 구매.
            ItemInfo get_item_info = fcUIUtil.CanBuyFreeByTicketItem(_itemDataBase);
            // The free-buy check comes before the ticket check, so a product that is both free and
            // ticket-eligible is bought free and keeps the ticket.
            if(fcUIUtil.IsEnableShopFreeBuyProduct(_itemData))
            {
                // Passes a total cost of 0, a count of 1 and 0 in the ticket-serial slot that the
                // ticket path fills at the next call.
                fcSingleton<fcNetManager>.Instance.m_packetHandler_Purchase.PurchaseShopReq(_itemData._key, 0, 1, 0);
            }
            //입장권 구매일때.
            else if (get_item_info != null)
            {
                fcSingleton<fcNetManager>.Instance.m_packetHandler_Purchase.PurchaseShopReq(_itemData._key, 0, 1, get_item_info._serial_no);
            }
            else
            {
                // Regular products use their table cost; a jewel product replaces it with a cost
                // looked up by the rarity of the player's jewel-shop entry.
                int need_cost = _itemData.costValue;
                
                if (_itemData._product_type == ProductType.Jewel)
                {
                    var buy_product = fcSingleton<fcPlayerInfo>.Instance.GetJewelShopProduct(_itemData._key);
                    if ( null != buy_product )
                    {
                        // When no cost exists for that rarity, the method returns before sending a
                        // request, and the popup stays open.
                        if (fcSingleton<fcDataManager>.Instance._other_data.p_JewelShopInfo._dicCost.TryGetValue((int)buy_product._rarity, out need_cost) == false)
                        {
                            return;
                        }

                        #region //구매가능여부 채크
                        //구매 할 수 있는지 확인합니다.
                        DateTime reset_dateTime = fcSingleton<fcPlayerInfo>.Instance.p_JewelShopMainInfo._reset_dateTime;
                        // Blocks the purchase when the jewel shop reset is one second away or
                        // already past, because the listed product may change at reset.
                        if ((reset_dateTime - DateTime.Now).TotalSeconds <= 1f)
                        {
                            //구매 할 수 없을 경우.
                            fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_Shop_PurchaseTimeOver"), fcE_MESSAGEBOX_TYPE.OK);
                            _CloseWindow();
                            return;
                        }
                        #endregion
                    }
                }
                
                
                // The total sent is the unit cost times the count, for example 300 × 3 = 900,
                // together with the count and no ticket serial.
                fcSingleton<fcNetManager>.Instance.m_packetHandler_Purchase.PurchaseShopReq(_itemData._key, need_cost * _purchase_Count, _purchase_Count, 0);
            }
        }
        
        // Closes right after the request is sent without waiting for the server reply;
        // _OnNotifyBuySuccess also closes on success.
        _CloseWindow();
    }
    //--------------------------------------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// 기본 설명
    /// </summary>
    /// <returns></returns>
    protected string GetbaseDescription()
    {
        // Cash-shop data is tested first, then regular-shop data; any other type gives an empty
        // description.
        fcDataInfoCashShop iteminfo = _itemDataBase as fcDataInfoCashShop;
        if (iteminfo != null) return iteminfo._cashshopDesc;

        fcDataInfoShop iteminfo2 = _itemDataBase as fcDataInfoShop;
        if (iteminfo2 != null) return iteminfo2._simple_desc;

        return string.Empty;
    }
    //--------------------------------------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// 기본 비용 셋팅
    /// </summary>
    /// <param name="costText"></param>
    /// <param name="costImage"></param>
    protected void SetBaseCost(ref Text costText, ref Image costImage)
    {
        // Shows one of three cost displays with the same priority as _ItemBuy: free-buy remaining
        // count, then ticket, then the normal price.
        var get_item_info = fcUIUtil.CanBuyFreeByTicketItem(_itemDataBase);

        fcDataInfoShop __itemData = _itemDataBase as fcDataInfoShop;
        if (__itemData != null && fcUIUtil.IsEnableShopFreeBuyProduct( __itemData ))
        {
            var remain_info = fcSingleton<fcPlayerInfo>.Instance.GetShopFreeProductInfo(__itemData._key);
            // With no stored free-buy record the player is shown as having all free buys left, for
            // example 3/3 when freeBuyCount is 3.
            int remain_count = __itemData.freeBuyCount;

            if(remain_info != null)
            {
                remain_count = remain_info._remain_cnt;
            }

            // The localized template is filled through the shared fcGameText temp buffer, so
            // SetText, Replace and reading p_temp_text must run in that order.
            fcGameText.SetText("UI_ShopItem_FreeBuy_RemainCount");
            fcGameText.Replace("{current}", remain_count.ToString());
            fcGameText.Replace("{max}", __itemData.freeBuyCount.ToString());

            costText.text = fcGameText.p_temp_text;
            // The cost icon is hidden for free and ticket displays and shown only with a price.
            fcUIUtil.SetActive(costImage, false);
        }
        else if(get_item_info != null)
        {
            fcGameText.SetText("UI_ShopItem_FreeBuy_Ticket");
            fcGameText.Replace("{count}", get_item_info._value.ToString());
            costText.text = fcGameText.p_temp_text;
            fcUIUtil.SetActive(costImage, false);
        }
        else
        {
            costText.text = GetbaseCost();
            fcUIUtil.SetActive(costImage, true);

           
        }

        // The icon sprite is loaded whatever branch ran, so a hidden icon still gets the right
        // cost-type sprite.
        fcUIUtil.UISpriteAsyncSet(GetbaseCostTypename(), costImage);

        // Overwrites _itemData with the shop cast, which is null for cash-shop products.
        _itemData = __itemData;
    }
    /// <summary>
    /// 기본 비용
    /// </summary>
    /// <returns></returns>
    protected string GetbaseCost()
    {
        var cashdata = _itemDataBase as fcDataInfoCashShop;
        // Cash-shop prices come from the purchase manager rather than the table cost.
        if (cashdata != null) return fcSingleton<fcPurchaseManager>.Instance.GetPrice(cashdata);
        
        var shopdata = _itemDataBase as fcDataInfoShop;
        if (shopdata != null)
        {
            // A jewel product without a player entry or a rarity cost gives an empty string rather
            // than a number.
            if (shopdata._product_type == ProductType.Jewel)
            {
                var buy_product = fcSingleton<fcPlayerInfo>.Instance.GetJewelShopProduct(shopdata._key);
                if (null != buy_product)
                {
                    int cost_type_val = 0;
                    if (fcSingleton<fcDataManager>.Instance._other_data.p_JewelShopInfo._dicCost.TryGetValue((int)buy_product._rarity, out cost_type_val))
                    {
                        return fcUIUtil.ConvertNumberAsciiType(NumberConvertType.Big, cost_type_val);
                    }
                }
            }
            else
            {
                return fcUIUtil.ConvertNumberAsciiType(NumberConvertType.Big, shopdata.costValue);
            }
        }
        
        return string.Empty;
    }
    /// <summary>
    /// 기본 비용타입
    /// </summary>
    /// <returns></returns>
    protected string GetbaseCostTypename()
    {
        var cashdata = _itemDataBase as fcDataInfoCashShop;
        // Cash-shop items always use the Cash cost-type sprite; shop items use their own cost
        // type.
        if (cashdata != null) return fcUIUtil.GetCostTypeSpriteName( CostType.Cash , 0);

        var shopdata = _itemDataBase as fcDataInfoShop;
        if (shopdata != null) return fcUIUtil.GetCostTypeSpriteName(shopdata.costType , 0);
        
        return string.Empty;
    }
    /// <summary>
    /// 패키지 리스트 그룹키
    /// </summary>
    /// <returns></returns>
    protected int GetPackageRewardGroupKey()
    {
        var cashdata = _itemDataBase as fcDataInfoCashShop;
        if (cashdata != null) return cashdata._reward_group_key;

        var shopdata = _itemDataBase as fcDataInfoShop;
        if (shopdata != null) return shopdata._reward_group_key;

        return 0;
    }
    /// <summary>
    /// 일일 보상
    /// </summary>
    /// <returns></returns>
    protected int GetPackageDailyRewardGroupKey()
    {
        var cashdata = _itemDataBase as fcDataInfoCashShop;
        // Only cash-shop products have a daily reward group; every other product returns 0.
        if (cashdata != null) return cashdata._dailyRewardGroupKey;

        return 0;
    }
    //--------------------------------------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// 초기 설정
    /// </summary>
    protected virtual void _DefaultSetting()
    {
        // Reparents the popup under the popup canvas and centers it there.
        gameObject.transform.SetParent(fcSingleton<fcUIManager>.Instance.GetCanvas(fcE_Canvas_SortOrder.Popup).transform);
        gameObject.transform.localPosition = Vector3.zero;

        // Needs a child named "CoverImage" with an fcUIButton, so that a tap outside the content
        // cancels the popup.
        GameObject cover = fcUIUtil.FindChild(gameObject, "CoverImage");
        fcUIButton coverBtn = cover.GetComponent<fcUIButton>();
        coverBtn.onClick.AddListener(OnClick_Button_Cancel);
    }

    //--------------------------------------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// 취소 버튼
    /// </summary>
    protected virtual void OnClick_Button_Cancel()
    {
        _CloseWindow();
    }
    //--------------------------------------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// 구매 성공.
    /// </summary>
    /// <param name="sendinfo"></param>
    protected virtual void _OnNotifyBuySuccess(fcSyncSendInfo_Basic sendinfo)
    {
        _CloseWindow();
    }
    /// <summary>
    /// 구매 실패
    /// </summary>
    /// <param name="sendinfo"></param>
    protected virtual void _OnNotifyPurchaseTimeOver(fcSyncSendInfo_Basic sendinfo)
    {
        // Ignored while the popup is inactive, so a hidden popup shows no message.
        if (this.gameObject.activeInHierarchy == false)
            return;

        //구매한 상품이 영웅이나 쥬얼일 때, 열려있는 창이 없는지 채크합니다.
        fcDataInfoShop get_item_shopdata = _itemDataBase as fcDataInfoShop;
        if ( null == get_item_shopdata )
            return;

        // Only fixed-hero and jewel products react to the time-over notification; others keep the
        // popup open.
        if( get_item_shopdata._product_type != ProductType.FixedHero
            && get_item_shopdata._product_type != ProductType.Jewel )
            return;

        fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_Shop_PurchaseTimeOver"), fcE_MESSAGEBOX_TYPE.OK);
        _CloseWindow();
    }
    //--------------------------------------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// 패키지 구입 확인
    /// </summary>
    /// <returns></returns>
    protected virtual bool _IsCanBuyPackage()
    {
        // Limits apply to cash-shop packages only; a shop package (PackageBox, RandomBox) has none.
        fcDataInfoCashShop __itemDataBase = _itemDataBase as fcDataInfoCashShop;
        if (__itemDataBase == null)
            return true;

        // Any cash product type not listed in the switch has no limit and returns true.
        switch (__itemDataBase._cashProductType)
        {
            case fcE_CashProductType.Account_Growth:
                CashShopAccountGrowthInfo __accountInfo = fcSingleton<fcPlayerInfo>.Instance.GetCashShopAccountGrowthInfo();

                // Any existing account-growth record blocks the purchase, whichever product
                // created it.
                if( __accountInfo != null )
                {
                    //계정성장상품은 무조건 한번만 구입 가능
                    return false;
                }
                break;
            case fcE_CashProductType.Term:
                var _cashBuyInfo = fcSingleton<fcPlayerInfo>.Instance.GetCashShopTermInfo(_itemDataBase._key);
                if( _cashBuyInfo != null)
                {
                    // For example, a limit of 2 with 2 already bought returns false; with no buy
                    // record the package is always allowed.
                    if (_cashBuyInfo._buy_cnt >= __itemDataBase._buycount)
                    {//패키지는 구입가능한 갯수가 나에게 정해져있고  그보다 많이 샀다면 패키지는 살 수 없다
                        return false;
                    }
                }
                break;
            case fcE_CashProductType.Term_Pension:
                var __termPension = fcSingleton<fcPlayerInfo>.Instance.GetCashShopTermPentionInfo(_itemDataBase._key);
                // Any existing pension record for this key blocks a second purchase.
                if (__termPension != null )
                {
                    //기간제연금은 무조건 한번만 구입 가능
                    return false;
                }
                break;
        }
        return true;
    }
}

/*
 * Applies shop replies from the server to fcPlayerInfo and tells shop screens to refresh through
 * fcSyncSendInfoExtend.Notify. Term lists arrive as five fixed slots plus a count, and only the
 * counted slots are applied. Purchase and ticket acknowledgements act only on result 0: they store
 * the updated term or product, notify shop items, and in two cases show a message or report an
 * analytics event. The jewel shop reply replaces the main info and every non-empty product. Other
 * messages set the first-purchase flag or compute the premium end time from a seconds offset.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class alnoDex_Packet_GetCashShopTermInfoListAck : fcGameMessage
{
    public byte                    _cash_shop_term_info_cnt;
    /// <summary>
    /// Five slots copied whole in SetData; Update applies only the first _cash_shop_term_info_cnt
    /// of them.
    /// </summary>
    public CashShopTermInfo[]      _cash_shop_term_info = new CashShopTermInfo[5];
    public bool                    _send_complete;

    public alnoDex_Packet_GetCashShopTermInfoListAck()
    {

    }

    public override void SetData(byte[] pData)
    {
        fcPacket_GetCashShopTermInfoListAck pPacket = new fcPacket_GetCashShopTermInfoListAck();
        pPacket.ByteToPacket(pData);

        for (int i = 0; i < 5; i++)
            _cash_shop_term_info[i] = pPacket.cash_shop_term_info[i];

        _cash_shop_term_info_cnt    = pPacket.cash_shop_term_info_cnt;
        _send_complete              = pPacket.send_complete;
    }

    public override bool Update()
    {
        // A count of 2 sends slots 0 and 1 to UpdateCashShopTermInfo and leaves slots 2 to 4
        // untouched.
        for (int i = 0; i < _cash_shop_term_info_cnt; i++)
            fcPlayerInfo.Instance.UpdateCashShopTermInfo(_cash_shop_term_info[i]);

        return false;
    }
}

public class alnoDex_Packet_PurchaseCashShopTermInfoAck : fcGameMessage
{
    public byte                _result;
    public CashShopTermInfo    _cash_shop_term_info = new CashShopTermInfo();

    public alnoDex_Packet_PurchaseCashShopTermInfoAck()
    {

    }

    public override void SetData(byte[] pData)
    {
        fcPacket_PurchaseCashShopTermInfoAck pPacket = new fcPacket_PurchaseCashShopTermInfoAck();
        pPacket.ByteToPacket(pData);

        _result                   = pPacket.result;
        _cash_shop_term_info.Copy(pPacket.cash_shop_term_info);
    }

    public override bool Update()
    {
        switch(_result)
        {
            case 0:
                fcPlayerInfo.Instance.UpdateCashShopTermInfo(_cash_shop_term_info);
                // The true argument marks a cash shop item; the regular shop and jewel shop pass
                // false.
                fcSyncSendInfoExtend.Notify(new fcSyncSendinfo_ShopItemUpdate(true, _cash_shop_term_info._product_key));
                break;

            default:
                break;
        }

        return false;
    }
}

public class alnoDex_Packet_GetIsFirstBuyAck : fcGameMessage
{
    public bool    _is_first_buy;

    public alnoDex_Packet_GetIsFirstBuyAck()
    {

    }

    public override void SetData(byte[] pData)
    {
        fcPacket_GetIsFirstBuyAck pPacket = new fcPacket_GetIsFirstBuyAck();
        pPacket.ByteToPacket(pData);

        _is_first_buy           = pPacket.is_first_buy;
    }

    public override bool Update()
    {
        // Sets first_cashproductBuy to true and then notifies the UI so it can react to the first
        // payment.
        fcPlayerInfo.Instance.playerBasicInfo.first_cashproductBuy = true;
        fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.Shop_Product_FirstPayment));

        return false;
    }
}

public class alnoDex_Packet_GetPremiumEndTimeAck : fcGameMessage
{
    /// <summary>
    /// Holds the construction time until SetData replaces it with the computed end time.
    /// </summary>
    public DateTime    _premium_end_time = DateTime.Now;

    public alnoDex_Packet_GetPremiumEndTimeAck()
    {

    }

    public override void SetData(byte[] pData)
    {
        fcPacket_GetPremiumEndTimeAck pPacket = new fcPacket_GetPremiumEndTimeAck();
        pPacket.ByteToPacket(pData);

        // The packet value is used as seconds from now, measured at parse time. For example, 3600
        // gives an end time one hour after SetData runs.
        _premium_end_time       = DateTime.Now.AddSeconds(pPacket.premium_end_time);
    }

    public override bool Update()
    {
        fcPlayerInfo.Instance.playerBasicInfo.preminum_endTime = _premium_end_time;
        return false;
    }
}

public class alnoDex_Packet_GetShopTermInfoListAck : fcGameMessage
{
    public byte                 _shop_term_info_cnt;
    public ShopTermInfo[]       _shop_term_info = new ShopTermInfo[5];
    public bool                 _send_complete;

    public alnoDex_Packet_GetShopTermInfoListAck()
    {

    }

    public override void SetData(byte[] pData)
    {
        fcPacket_GetShopTermInfoListAck pPacket = new fcPacket_GetShopTermInfoListAck();
        pPacket.ByteToPacket(pData);

        // Copies all five slots regardless of the count; the count then decides how many Update
        // applies.
        for (int i = 0; i < 5; i++)
            _shop_term_info[i] = pPacket.shop_term_info[i];
        _shop_term_info_cnt      = pPacket.shop_term_info_cnt;
        _send_complete           = pPacket.send_complete;
    }

    public override bool Update()
    {
        // Regular shop terms go through AddShopTermInfo, unlike the cash list, which uses
        // UpdateCashShopTermInfo.
        for (int i = 0; i < _shop_term_info_cnt; i++)
        {
            fcPlayerInfo.Instance.AddShopTermInfo(_shop_term_info[i]);
        }

        return false;
    }
}

public class alnoDex_Packet_PurchaseShopTermInfoAck : fcGameMessage
{
    public byte            _result;
    public ShopTermInfo    _shop_term_info    = new ShopTermInfo();

    public alnoDex_Packet_PurchaseShopTermInfoAck()
    {

    }

    public override void SetData(byte[] pData)
    {
        fcPacket_PurchaseShopTermInfoAck pPacket = new fcPacket_PurchaseShopTermInfoAck();
        pPacket.ByteToPacket(pData);

        _result = pPacket.result;
        _shop_term_info.Copy(pPacket.shop_term_info);
    }

    public override bool Update()
    {
        switch (_result)
        {
            case 0:
                fcPlayerInfo.Instance.AddShopTermInfo(_shop_term_info);
                fcSyncSendInfoExtend.Notify(new fcSyncSendinfo_ShopItemUpdate(false, _shop_term_info._product_key));

                // The shop data lookup only drives the analytics below; a missing entry skips them
                // without affecting the stored term.
                fcDataInfoShop pDataShop = fcDataManager.Instance.GetDataInfo<fcDataInfoShop>(_shop_term_info._product_key, fcE_DATAINFO_TYPE.Shop);
                if(pDataShop != null)
                {
                    // Reports one AppsFlyer event per successful normal stamina purchase, chosen
                    // by _buy_cnt. A count of 10 or more gives the _10 event, 5 to 9 the _5 event,
                    // and 1 to 4 the _1 event. For example, a count of 7 reports
                    // af_stamina_normal_5.
                    if(pDataShop._product_type == ProductType.Stamina_Normal &&
                       _shop_term_info._buy_cnt > 0)
                    {
                        if(_shop_term_info._buy_cnt >= 10)
                        {
                            Dictionary<string, string> pDicValues = new Dictionary<string, string> { { "af_success", "true" } };
                            AppsFlyer.trackRichEvent("af_stamina_normal_10", pDicValues);
                        }
                        else if(_shop_term_info._buy_cnt >= 5)
                        {
                            Dictionary<string, string> pDicValues = new Dictionary<string, string> { { "af_success", "true" } };
                            AppsFlyer.trackRichEvent("af_stamina_normal_5", pDicValues);
                        }
                        else if(_shop_term_info._buy_cnt >= 1)
                        {
                            Dictionary<string, string> pDicValues = new Dictionary<string, string> { { "af_success", "true" } };
                            AppsFlyer.trackRichEvent("af_stamina_normal_1", pDicValues);
                        }
                    }
                }

                break;

            default:
                break;
        }

        return false;
    }
}

public class alnoDex_Packet_UseTicketCashShopAck : fcGameMessage
{
    public byte     _result;
    public ushort   _product_key;

    public alnoDex_Packet_UseTicketCashShopAck()
    {

    }

    public override void SetData(byte[] pData)
    {
        fcPacket_UseTicketCashShopAck pPacket = new fcPacket_UseTicketCashShopAck();
        pPacket.ByteToPacket(pData);

        _result      = pPacket.result;
        _product_key = (ushort)pPacket.product_key;
    }

    public override bool Update()
    {
        switch (_result)
        {
            case 0:
                // The buy-success notification goes out before the message box and the item
                // refresh.
                fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.Shop_Product_BuySuccess));

                // Delivery Item Inofrmation( String )..
                fcDataInfoCashShop pDataCashShop = fcDataManager.Instance.GetDataInfo<fcDataInfoCashShop>(_product_key, fcE_DATAINFO_TYPE.CashShop);
                // Account growth products show a different game text; both branches play the same
                // delivery sound.
                if(pDataCashShop._cashProductType == fcE_CashProductType.Account_Growth)
                    fcUIManager.Instance.ShowMessageBoxFromGameText("UI_CashShop_Success_Growth", fcE_MESSAGEBOX_TYPE.OK, null, 0, fcSoundManager.Instance.GetFileName(fcE_SOUND_TYPE.COMPLETE_DELIVERTY_MAIL)); // 상점 탭에서 구매완료시에는 아이템이 보상우편으로 전달됨을 뜻하는 메세지 출력
                else
                    fcUIManager.Instance.ShowMessageBoxFromGameText("UI_CashShop_Success", fcE_MESSAGEBOX_TYPE.OK, null, 0, fcSoundManager.Instance.GetFileName(fcE_SOUND_TYPE.COMPLETE_DELIVERTY_MAIL)); // 상점 탭에서 구매완료시에는 아이템이 보상우편으로 전달됨을 뜻하는 메세지 출력

                // Refreshes the cash shop item for this product after the message is shown.
                fcSyncSendInfoExtend.Notify(new fcSyncSendinfo_ShopItemUpdate(true, _product_key));
                break;

            default:
                break;
        }

        return false;
    }
}

public class alnoDex_Packet_GetShopJewelTotalInfoAck : fcGameMessage
{
    private int                         _result;
    private ShopJewelMainInfo           _shop_jewel_main_info           = new ShopJewelMainInfo();
    public List<ShopJewelProductInfo>   shop_jewel_list                 = new List<ShopJewelProductInfo>();

    public alnoDex_Packet_GetShopJewelTotalInfoAck()
    {

    }

    public override void SetData(byte[] pData)
    {
        fcPacket_GetShopJewelTotalInfoAck pPacket = new fcPacket_GetShopJewelTotalInfoAck();
        pPacket.ByteToPacket(pData);

        _result = pPacket.reuslt;
        _shop_jewel_main_info.Copy(pPacket.shop_jewel_main_info);

        // Walks the full product array and keeps only entries with a positive product key, so
        // empty slots never reach the list.
        for (int i = 0; i < pPacket.shop_jewel_product_info.Length; i++)
        {
            if(pPacket.shop_jewel_product_info[i]._product_key > 0)
                shop_jewel_list.Add(pPacket.shop_jewel_product_info[i]);
        }
    }

    public override bool Update()
    {
        switch(_result)
        {
            case 0:
                // Updates the main jewel shop info first, then each kept product, and only then
                // sends the reset and purchase-time-over notifications, so listeners see the
                // finished state.
                fcPlayerInfo.Instance.UpdateJewelShopMainInfo(_shop_jewel_main_info);
                for(int i = 0; i < shop_jewel_list.Count; i++)
                {
                    fcPlayerInfo.Instance.UpdateJewelShopProduct(shop_jewel_list[i]);
                }
                fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.Shop_Product_ResetJewelShop));
                fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.Shop_Product_PurchaseTimeOver));
                break;

            default:
                // Any non-zero result leaves the jewel shop data unchanged.
                return false;
        }

        return false;
    }
}

public class alnoDex_Packet_GetShopJewelProductInfoAck : fcGameMessage
{
    private ShopJewelProductInfo _shop_jewel_product_info = new ShopJewelProductInfo();

    public alnoDex_Packet_GetShopJewelProductInfoAck()
    {

    }

    public override void SetData(byte[] pData)
    {
        fcPacket_GetShopJewelProductInfoAck pPacket = new fcPacket_GetShopJewelProductInfoAck();
        pPacket.ByteToPacket(pData);

        _shop_jewel_product_info.Copy(pPacket.shop_jewel_product_info);
    }

    public override bool Update()
    {
        fcPlayerInfo.Instance.UpdateJewelShopProduct(_shop_jewel_product_info);
        // Refreshes the one product with the JewelProduct subtype, so only the matching jewel shop
        // item is updated.
        fcSyncSendInfoExtend.Notify(new fcSyncSendinfo_ShopItemUpdate(false, _shop_jewel_product_info._product_key, fcUI_ShopItem.fcE_Sub_Type.JewelProduct));

        return false;
    }
}

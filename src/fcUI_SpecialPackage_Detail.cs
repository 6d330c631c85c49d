/*
 * Detail panel for one special package, with up to five reward slots, a daily reward summary, a
 * price and a buy button. SetData fills the panel from a cash-shop record and a sold-out flag.
 * _OnClickBuy sends either a ticket redemption or a paid purchase request for the same record.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class fcUI_SpecialPackage_Detail : fcMono
{
    /// <summary>
    /// Sizes both serialized arrays. The reward loop indexes both up to this count, so the assigned
    /// arrays must hold at least five entries.
    /// </summary>
    const int ITEM_COUNT = 5;

    

    [SerializeField]
    Image[] _arrItemIcon = new Image[ITEM_COUNT];
    [SerializeField]
    Text[] _arrItemText = new Text[ITEM_COUNT];

    [SerializeField]
    Text _package_title;
    [SerializeField]
    Text _buttom_InfoText;
    [SerializeField]
    Text _buttom_AddItem_amount;
    [SerializeField]
    Text _buttom_AddItem_amountTotal;
    [SerializeField]
    Text _button_specialPriceText;
    [SerializeField]
    Text _button_buyText;
    [SerializeField]
    Text _button_realPriceText;

    [SerializeField]
    fcUIButton _buyButton;

    fcDataInfoCashShop _data;

    private void Awake()
    {
        _buyButton.onClick.AddListener(_OnClickBuy);

        _button_specialPriceText.text = fcSingleton<fcGameText>.Instance.GetText("UI_Shop_Package_SpecialPriceText", true);

    }
   

    public void SetData(fcDataInfoCashShop data, bool soldOut)
    {
        _data = data;

        // Null data returns before anything is touched, so the previous texts remain.
        if (_data == null)
            return;

        _package_title.text = _data._simple_desc;
        _button_buyText.text = fcSingleton<fcGameText>.Instance.GetText("UI_Shop_Package_Buy", true);

        List<fcDataInfoReward> rewardList = fcSingleton<fcDataManager>.Instance.GetRewardGroupData(data._reward_group_key);

        for (int i = 0; i < ITEM_COUNT; ++i)
        {
            // Slots past the end of the reward list, or holding null, are hidden through their
            // text object, and icons are set only for shown slots. Example: with three rewards,
            // slots 3 and 4 are hidden.
            if (rewardList.Count <= i || rewardList[i] == null)
            {
                _arrItemText[i].gameObject.SetActive(false);
            }
            else
            {
                _arrItemText[i].gameObject.SetActive(true);
                _arrItemIcon[i].sprite = fcResourceManager.Load<Sprite>(fcUIUtil.GetRewardTypeSpriteName(rewardList[i]), fcE_Preload_Type.None, true);
                _arrItemText[i].text = fcUIUtil.GetRewardTypeName(rewardList[i]) + "x" + fcUIUtil.ConvertNumberToString<int>(rewardList[i]._rewardValue);
            }
        }
        
        List<fcDataInfoReward> dailyRewardList = fcSingleton<fcDataManager>.Instance.GetRewardGroupData(_data._dailyRewardGroupKey);
        // A missing or empty daily reward list returns here. The bottom info, price, ticket label
        // and sold-out state below are then left as they were.
        fcDataInfoReward dailyReward = dailyRewardList == null ? null : dailyRewardList.Count > 0 ? dailyRewardList[0] : null;

        if (dailyReward == null)
            return;

        string desc = fcSingleton<fcGameText>.Instance.GetText("UI_Shop_SpecialPackage_ProvideInfo", true);
        desc = desc.Replace("{DayCount}", _data._dailyRewardCount.ToString());

        _buttom_InfoText.text = desc;
        _buttom_AddItem_amount.text = "x" + fcUIUtil.ConvertNumberToString<int>(dailyReward._rewardValue);
        // The total is the per-day value times the day count: 100 per day over 30 days shows the
        // formatted 3000.
        _buttom_AddItem_amountTotal.text = "x" + fcUIUtil.ConvertNumberToString<int>(dailyReward._rewardValue * _data._dailyRewardCount);

        

        _button_realPriceText.text = fcSingleton<fcPurchaseManager>.Instance.GetPrice(_data);

        ItemInfo ticketitem = fcUIUtil.CanBuyFreeByTicketItem(_data);
        // With a usable ticket, the price is cleared and the buy label shows the ticket text with
        // the ticket's count. That text is built through fcGameText's static SetText and Replace
        // and then read from p_temp_text.
        if (ticketitem != null)
        {
            _button_realPriceText.text = string.Empty;
            fcGameText.SetText("UI_ShopItem_FreeBuy_Ticket");
            fcGameText.Replace("{count}", ticketitem._value.ToString());
            _button_buyText.text = fcGameText.p_temp_text;
        }

        // Sold out disables the button and sets the label last, so it overrides the ticket label.
        _buyButton.interactable = !soldOut;

        if (soldOut)
        {
            _button_buyText.text = fcSingleton<fcGameText>.Instance.GetText("UI_Shop_SpecialPackage_BuyComplete", true);
        }
    }

    void _OnClickBuy()
    {
        // Repeats the ticket check from SetData, so redeeming by the ticket's serial number takes
        // priority over a paid purchase.
        ItemInfo ticketitem = fcUIUtil.CanBuyFreeByTicketItem(_data);
        if (ticketitem != null)
        {
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Purchase.UseTicketCashShopReq(_data._key, ticketitem._serial_no);

        }else
        fcSingleton<fcNetManager>.Instance.m_packetHandler_Purchase.PurchaseCashShopReq(_data);
    }
}

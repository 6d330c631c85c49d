/*
 * Fills one package panel, normal or premium, and handles its buy button. SetData writes the title
 * and image, up to three daily reward rows, a summary built from the daily and immediate reward
 * groups, and the price. It then sets the button text and state from the sold-out flag, the
 * player's level and any free-purchase ticket. A click sends either a ticket-use request or a cash
 * purchase request, checking the same ticket lookup again at click time.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class fcUI_DailyPackage_Detail : fcMono
{
    /// <summary>
    /// Both inspector arrays are sized to this count, and the reward loop indexes them up to it.
    /// </summary>
    private const int ITEM_COUNT = 3;
    [SerializeField] private Text _package_title;
    [SerializeField] private Image _package_main_img;
    [SerializeField] private Text _packageInfo_text;

    [SerializeField] private Text _button_specialPriceText;
    [SerializeField] private Text _button_buyText;
    [SerializeField] private Text _button_realPriceText;

    [SerializeField] private Image[] _arrItemIcon = new Image[ITEM_COUNT];
    [SerializeField] private Text[] _arrItemText = new Text[ITEM_COUNT];

    [SerializeField] private fcUIButton _buyButton;

    /// <summary>
    /// Found by name in Awake. When no child named that way exists it stays null, and the premium
    /// label is skipped.
    /// </summary>
    private GameObject _preminum;

    /// <summary>
    /// Kept so the buy click knows which product to request.
    /// </summary>
    fcDataInfoCashShop _data;

    void Awake()
    {
        _preminum = fcUIUtil.FindChild(gameObject, "Preminum");
        _buyButton.onClick.AddListener(_OnClickBuy);
        _button_specialPriceText.text = fcSingleton<fcGameText>.Instance.GetText("UI_Shop_Package_SpecialPriceText");
        _button_buyText.text = fcSingleton<fcGameText>.Instance.GetText("UI_Shop_Package_Buy");
    }


    public void SetData(fcDataInfoCashShop data , bool soldOut)
    {
        _data = data;

        if (_data == null)
            return;

        _package_title.text = _data._product_name;
        _package_main_img.sprite = fcResourceManager.Load<Sprite>(_data._product_res_img);

        List<fcDataInfoReward> dailyRewardGroupdata = fcSingleton<fcDataManager>.Instance.GetRewardGroupData(data._dailyRewardGroupKey);
        // Each slot shows the reward at the same index in the group. With 2 rewards, slots 0 and 1
        // fill and slot 2 has its text hidden. Its icon object is left as it was.
        for (int count = 0; count < ITEM_COUNT; count++)
        {
            if (dailyRewardGroupdata.Count <= count || dailyRewardGroupdata[count] == null)
            {
                _arrItemText[count].gameObject.SetActive(false);
                continue;
            }

            _arrItemText[count].gameObject.SetActive(true);
            _arrItemIcon[count].sprite = fcResourceManager.Load<Sprite>(fcUIUtil.GetRewardTypeSpriteName(dailyRewardGroupdata[count]));
            string provideItemFormat = fcSingleton<fcGameText>.Instance.GetText("UI_Shop_DailyPackage_ProvideItem");
            provideItemFormat = provideItemFormat.Replace("{Value}", fcUIUtil.ConvertNumberToString(dailyRewardGroupdata[count]._rewardValue));
            _arrItemText[count].text = string.Format("{0} {1}", fcUIUtil.GetRewardTypeName(dailyRewardGroupdata[count]), provideItemFormat);
        }

        // Only the first entry of each group feeds the summary. If either group is missing or
        // empty the method returns here, so the summary, price and button keep whatever the
        // previous SetData set.
        List<fcDataInfoReward> todayRewardGroupdata = fcSingleton<fcDataManager>.Instance.GetRewardGroupData(_data._dailyRewardGroupKey);
        fcDataInfoReward todayInfoReward = todayRewardGroupdata == null ? null : todayRewardGroupdata.Count > 0 ? todayRewardGroupdata[0] : null;
        if (todayInfoReward == null)
            return;

        List<fcDataInfoReward> immediRewardGroupdata = fcSingleton<fcDataManager>.Instance.GetRewardGroupData(_data._reward_group_key);
        fcDataInfoReward immediInfoReward = immediRewardGroupdata == null ? null : immediRewardGroupdata.Count > 0 ? immediRewardGroupdata[0] : null;
        if (immediInfoReward == null)
            return;

        string provideInfoformat = fcSingleton<fcGameText>.Instance.GetText("UI_Shop_DailyPackage_ProvideInfo");
        string provideValueformat = string.Format("{0} {1}", fcUIUtil.GetRewardTypeName(immediInfoReward), immediInfoReward._rewardValue);
        provideInfoformat = provideInfoformat.Replace("{Value}", provideValueformat);
        // Example: an immediate reward named Gem with value 100 and a daily count of 30 fill
        // {Value} with "Gem 100" and {DayCount} with "30".
        provideInfoformat = provideInfoformat.Replace("{DayCount}", _data._dailyRewardCount.ToString());
        _packageInfo_text.text = provideInfoformat;


        _button_realPriceText.text = fcSingleton<fcPurchaseManager>.Instance.GetPrice(_data);

        //프리미움 표시
        if (_data._premium)
            SetPreminumText();
        // A sold-out panel keeps this disabled state, and the return below skips the level check
        // that would otherwise overwrite it.
        _buyButton.interactable = !soldOut;

        //구매완료
        if (soldOut == true)
        {
            _button_buyText.text = fcSingleton<fcGameText>.Instance.GetText("UI_Shop_SpecialPackage_BuyComplete");
            return;
        }

        // Example: unlock level 20 with the player at 19 disables the button and shows the
        // unlock-level text with {Level} set to 20.
        bool isPossibleOpen = (fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.level >= data._unlockLevel);

        _buyButton.interactable = isPossibleOpen;
        //레벨 충족 시 구입 가능
        if (isPossibleOpen)
        {
            _button_buyText.text = fcSingleton<fcGameText>.Instance.GetText("UI_Shop_Package_Buy");

            //----무료 뽑기 티켓으로 구입 가능한 경우
            ItemInfo ticketItem = fcUIUtil.CanBuyFreeByTicketItem(_data);
            // When a ticket qualifies, the price is blanked and the button text becomes the ticket
            // count through fcGameText's static temporary text.
            if (ticketItem != null)
            {
                _button_realPriceText.text = string.Empty;
                fcGameText.SetText("UI_ShopItem_FreeBuy_Ticket");
                fcGameText.Replace("{count}", ticketItem._value.ToString());
                _button_buyText.text = fcGameText.p_temp_text;
            }
            return;
        }

        //레벨 체크
        string LockString = fcSingleton<fcGameText>.Instance.GetText("UI_Shop_SPecailPackage_UnLockLevel");
        _button_buyText.text = LockString.Replace("{Level}", data._unlockLevel.ToString());
    }

    private void SetPreminumText()
    {
        if (_preminum == null)
            return;

        // Sets the child Text under the premium object to a fixed literal, not one from the game
        // text table.
        Text _preminumText = fcUIUtil.FindComponent<Text>(_preminum, "Text");
        if (_preminumText)
            _preminumText.text = "프리미엄 계정 전환 ";
    }

    void _OnClickBuy()
    {
        // The ticket is looked up again on click, so the choice of request matches the ticket
        // state at click time.
        ItemInfo ticketItem = fcUIUtil.CanBuyFreeByTicketItem(_data);
        if (ticketItem != null)
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Purchase.UseTicketCashShopReq(_data._key, ticketItem._serial_no);
        else
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Purchase.PurchaseCashShopReq(_data);
    }
}

/*
 * Builds a scrolling list of growth-support steps and keeps it in step with the player's
 * growth-package progress. Awake creates one row per growth package entry from game data, sizes
 * the scroll content to fit them and scrolls to the top. Each open, and each growth-info
 * notification, reapplies the player's claimed flags and product key to the rows. The popup closes
 * when the player has no growth info or every step is claimed.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class fcUI_GrowSupportPopup : fcUI_PopupBase
{
     [SerializeField]
    private ScrollRect _scrollrect;

    [SerializeField]
    private VerticalLayoutGroup _layoutGroup;

    [SerializeField]
    private GameObject _makeItem;

    [SerializeField]
    private fcUIButton _coverImage;

    [SerializeField]
    private fcUIButton _X_btn;

    [SerializeField]
    private Text _titleText;

    

    /// <summary>
    /// Row order matches the data list, so a row's position is also the step index passed to Init.
    /// </summary>
    private List<fcUI_GrowSupportItem> _lstSupportItem = new List<fcUI_GrowSupportItem>();

    public override fcE_UI_Type p_ui_type
    {
        get { return fcE_UI_Type.Popup_Shop_GrowthPackagePopup; }
    }

    protected override void _Inner_Bind()
    {
        Bind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Shop_Product_GrowthInfoUpdate, _OnNotifyGrowthInfoUpdate);
    }

    protected override void _Inner_UnBind()
    {
        UnBind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Shop_Product_GrowthInfoUpdate, _OnNotifyGrowthInfoUpdate);
    }

    protected override void OnAwake()
    {
        base.OnAwake();

        List<fcShopGrowthPackageInfo> infolist = fcSingleton<fcDataManager>.Instance._other_data.p_ShopGrowthPackageInfo;

        int count = 0;

        foreach (var info in infolist)
        {
            //instance create
            GameObject makeitem = null;

            // Each row is created under the scroll content from the _makeItem template. The
            // component is added when the template lacks it.
            fcUIUtil.CreateUIInstanceObject(out makeitem, _makeItem, _scrollrect.content.gameObject,string.Empty);

            fcUI_GrowSupportItem supportItem = makeitem.GetComponent<fcUI_GrowSupportItem>();
            if (supportItem == null)
                supportItem = makeitem.AddComponent<fcUI_GrowSupportItem>();

            supportItem.Init(count, info);
            _lstSupportItem.Add(supportItem);

            count++;
        }

        // Example: spacing 10, 10 rows and a template height of 100 give 10*10 - 1 + 10*100 = 1099
        // as the content height.
        float length = _layoutGroup.spacing * (_lstSupportItem.Count) - 1 + ((_lstSupportItem.Count) * (_makeItem.GetComponent<RectTransform>().sizeDelta.y));
        _scrollrect.content.sizeDelta = new Vector2(_scrollrect.content.sizeDelta.x, length);


        //event
        _coverImage.onClick.AddListener(_CloseWindow);
        _X_btn.onClick.AddListener(_CloseWindow);


        //text
        _titleText.text = fcSingleton<fcGameText>.Instance.GetText("UI_Shop_GrowSupportPopup_Title");
        // In a ScrollRect a normalized position of (1, 1) puts the view at the top of the content.
        _scrollrect.normalizedPosition = Vector2.one;
    }

    protected override void _OpenUI(object param = null)
    {
        base._OpenUI(param);
        SetData();
    }

    void SetData()
    {
        CashShopAccountGrowthInfo shopbuy = fcSingleton<fcPlayerInfo>.Instance.GetCashShopAccountGrowthInfo();
        // With no growth info for the player there is nothing to show, so the popup closes right
        // after opening.
        if(shopbuy == null)
        {
            _CloseWindow();
            return;
        }
        bool allRewarded = true;
        // Exactly ten steps are read, so both the row list and the claimed-flag array need at
        // least ten entries.
        for (int i = 0; i < 10; ++i)
        {
            _lstSupportItem[i].SetData(shopbuy._is_rewarded[i], shopbuy._product_key);
            if (shopbuy._is_rewarded[i] == false)
                allRewarded = false;
        }

        // Once every step is claimed the popup closes, both on open and after a growth update.
        if(allRewarded)
            _CloseWindow();
    }

    protected override void _CloseWindow()
    {
        base._CloseWindow();
    }

    //notify
    void _OnNotifyGrowthInfoUpdate(fcSyncSendInfo_Basic sendinfo)
    {
        // Growth updates rerun the full refresh, which may close the popup when the last step is
        // claimed.
        SetData();
    }
}

/*
 * Shows a shop popup offering a normal and a premium daily package side by side. Opening it passes
 * a package-info object whose two halves go to two detail panels. The popup closes itself when
 * that data is missing or both packages are sold out. It also closes when a purchase-success
 * notification arrives. A toggle records whether the popup should stay hidden for the rest of the
 * day.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcUI_DailyPackagePopup : fcUI_PopupBase
{
    //정적변환 변수
    [SerializeField] private fcUIButton _coverBtn;
    [SerializeField] private fcUIButton _X_btn;
    [SerializeField] private Text _text_special;
    [SerializeField] private Text _main_title;
    [SerializeField] private Text _timeText;
    [SerializeField] private Text _infoText1;
    [SerializeField] private Text _infoText2;
    [SerializeField] private fcUI_DailyPackage_Detail _normal;
    [SerializeField] private fcUI_DailyPackage_Detail _preminum;
    [SerializeField] private Toggle _check_toggle;
    [SerializeField] private Text _check_box_text;
    [SerializeField] private Text _preminum_change_Account;

    //프로퍼티
    public override fcE_UI_Type p_ui_type
    {
        get { return fcE_UI_Type.Popup_Shop_DailyPackagePopup; }
    }

    //private
    private fcShopDailyPackageInfo _info;
    
    protected override void _Inner_Bind()
    {
        // The binding pairs with the unbind below, so buy-success notifications only reach this
        // popup while it is bound.
        Bind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Shop_Product_BuySuccess, _OnNotifyBuySuccess);
    }

    protected override void _Inner_UnBind()
    {
        UnBind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Shop_Product_BuySuccess, _OnNotifyBuySuccess);
    }

    protected override void OnAwake()
    {
        base.OnAwake();

        _coverBtn.onClick.AddListener(_CloseWindow);
        _X_btn.onClick.AddListener(_CloseWindow);

        // The toggle's state is written straight into user config on every change, with no confirm
        // step.
        _check_toggle.onValueChanged.AddListener((isOn) => { _TodayShowToggle(isOn); });

        _infoText1.text = fcSingleton<fcGameText>.Instance.GetText("UI_Shop_DailyPackage_InfoText1");
        _infoText2.text = fcSingleton<fcGameText>.Instance.GetText("UI_Shop_DailyPackage_InfoText2");
        _text_special.text = fcSingleton<fcGameText>.Instance.GetText("UI_Shop_DailyPackage_SpecailTitle");
        _main_title.text = fcSingleton<fcGameText>.Instance.GetText("UI_Shop_DailyPackage_MainTitle");

        _check_box_text.text = fcSingleton<fcGameText>.Instance.GetText("UI_Shop_FirstPayment_TodayShowOff");
        _preminum_change_Account.text = fcSingleton<fcGameText>.Instance.GetText("UI_Shop_DailyPackage_Preminum");
    }

    protected override void _OpenUI(object param = null)
    {
        base._OpenUI(param);
        // A missing param or one of another type becomes null here, and _SetData then closes the
        // window.
        _SetData(param as fcShopDailyPackageInfo);
    }

    void _SetData(fcShopDailyPackageInfo info)
    {
        _info = info;

        //데이터 없음
        if (info == null)
        {
            _CloseWindow();
            return;
        }

        // One sold-out package still shows, with its panel disabled. Only when both are sold out
        // is there nothing to offer.
        if (_info.p_NormalSoldOut && _info.p_PremiumSoldOut)
        {
            _CloseWindow();
            return;
        }

        _normal.SetData(_info.p_NormalData, _info.p_NormalSoldOut);
        _preminum.SetData(_info.p_PremiumData, _info.p_PremiumSoldOut);

        string temp_text = fcSingleton<fcGameText>.Instance.GetText("UI_Shop_DailyPackage_TimeText");
        // The day count always comes from the normal package, even though the premium data has its
        // own count.
        temp_text = temp_text.Replace("{DayCount}", _info.p_NormalData._dailyRewardCount.ToString());
        _timeText.text = temp_text;
    }

    protected override void _CloseWindow()
    {
        base._CloseWindow();
    }

    void _OnNotifyBuySuccess(fcSyncSendInfo_Basic sendinfo)
    {
        // Any successful shop purchase closes the popup, whichever product was bought.
        _CloseWindow();
    }

    void _TodayShowToggle(bool check)
    {
        // Passing true marks the daily package as not to be shown today; false clears that mark.
        fcSingleton<fcUserConfig>.Instance.SetNotShowToday(fcE_NotShow_Today_Type.DailyPackage, check);
    }

}

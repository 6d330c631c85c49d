/*
 * Shows the first-payment offer popup with text built from first-payment data and its reward item.
 * Each open reads the current first-payment info, looks up the reward item and puts the item's
 * name into several localized templates along with the real price. The buy button does not buy
 * anything itself. It sends the player to the hero shop through a UI shortcut.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcUI_FirstPaymentPopup : fcUI_PopupBase 
{
    //정해진 텍스트 및 이미지
    [SerializeField] private fcUIButton _coverbtn;
    [SerializeField] private fcUIButton _X_btn;
    [SerializeField] private Text _main_title;
    [SerializeField] private Text _packageinfo1;
    [SerializeField] private Text _packageinfo2;

    [SerializeField] private Text _realprice_value;

    [SerializeField] private Text _slot_item_name;

    //buy  
    [SerializeField] private fcUIButton _buy_btn;
    [SerializeField] private Text _buy_btn_text;

    //bottom
    [SerializeField] private Text _bottom_info1;
    [SerializeField] private Text _bottom_info2;

    public override fcE_UI_Type p_ui_type
    {
        get { return fcE_UI_Type.Popup_Hero_Lobby_FirstPayment; }
    }

    protected override void OnAwake()
    {
        base.OnAwake();

        _coverbtn.onClick.AddListener(_CloseWindow);
        _X_btn.onClick.AddListener(_CloseWindow);

        _buy_btn.onClick.AddListener(_OnClickBuy);

        _main_title.text = fcSingleton<fcGameText>.Instance.GetText("UI_Shop_FirstPayment_MainTitle");
        _buy_btn_text.text = fcSingleton<fcGameText>.Instance.GetText("UI_Shop_FirstPayment_BuyButton_Text");
    }

    protected override void _OpenUI(object param = null)
    {
        base._OpenUI(param);
        // The data is rebuilt on every open, so changes to first-payment info show up the next
        // time the popup is opened.
        _SetData();
    }

    protected override void _CloseWindow()
    {
        base._CloseWindow();
    }

    void _SetData()
    {
        fcFirstPaymentInfo firstPayment = fcSingleton<fcDataManager>.Instance._other_data.p_FirstPaymentInfo;

        // The reward key from the first-payment info selects an Item-type data entry. Its name is
        // reused in the info line, the slot label and the bottom text.
        fcDataInfoItem rewardInfoItem = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(firstPayment._rewardItemKey, fcE_DATAINFO_TYPE.Item);

        _packageinfo1.text = fcSingleton<fcGameText>.Instance.GetText("UI_Shop_FirstPayment_PackageInfo1");
        string temp_text = fcSingleton<fcGameText>.Instance.GetText("UI_Shop_FirstPayment_PackageInfo2");
        string itemname = rewardInfoItem._name;

        temp_text = temp_text.Replace("{Text}", itemname);
        _packageinfo2.text = temp_text;

        temp_text = fcSingleton<fcGameText>.Instance.GetText("UI_Shop_Package_RealPrice_Desc");
        // The real price goes through ConvertNumberToString before replacing {Value}, so its
        // format follows that helper.
        temp_text = temp_text.Replace("{Value}", fcUIUtil.ConvertNumberToString(firstPayment._realprice));
        _realprice_value.text = temp_text;

        _slot_item_name.text = itemname;

        temp_text = fcSingleton<fcGameText>.Instance.GetText("UI_Shop_FirstPayment_BottomInfo1");
        temp_text = temp_text.Replace("{Text}", itemname);
        _bottom_info1.text = temp_text;
        _bottom_info2.text = fcSingleton<fcGameText>.Instance.GetText("UI_Shop_FirstPayment_BottomInfo2");
    }

    void _OnClickBuy()
    {
        // The purchase flow runs in the hero shop reached by this shortcut; no request is sent
        // from here.
        fcSingleton<fcUIManager>.Instance.SetShortcutContent(ShortcutContent.Shop_Hero, null);
    }
}

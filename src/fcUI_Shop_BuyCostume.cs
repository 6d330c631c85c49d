/*
 * Popup for buying one costume, paid either through the cash shop or with event dungeon points,
 * using request data passed in on open. _OpenUI fills in the name, icon, currency icon and price,
 * and stores tooltip text for the item button. Pressing the item shows a tooltip and releasing it
 * closes the tooltip. Ok sends a purchase request; the point path first checks the player's event
 * points locally. While bound, a buy-success notification closes the parent costume popup, tells
 * the event list to refresh and closes this popup.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class fcUI_Shop_BuyCostume : fcUI_PopupBase
{
    [SerializeField]
    Text _txtName;
    [SerializeField]
    Image _imgItem;
    [SerializeField]
    Image _imgGrade;
    [SerializeField]
    Text _txtAmount;
    [SerializeField]
    Image _imageCost;
    [SerializeField]
    Text _textCost;
    [SerializeField]
    fcUIButton _btnCover;
    [SerializeField]
    fcUIButton _btnOk;
    [SerializeField]
    fcUIButton _btnCancel;

    /// <summary>
    /// Request data for the costume being sold, replaced on every open.
    /// </summary>
    fcUI_EventCostumePurchasePopup.BuyCostumeShopReqData _buyCostumeShopData;

    fcUIButton _buttonItem;

    /// <summary>
    /// Tooltip texts, set only when the opened request has costume data.
    /// </summary>
    private string _tooltip_title = string.Empty;
    private string _tooltip_desc = string.Empty;

    #region Inher
    public override fcE_UI_Type p_ui_type
    {
        get { return fcE_UI_Type.Popup_Shop_List_Costume; }
    }

    protected override void _Inner_Bind()
    {
        // Only bound notifications reach _OnNotifyBuySuccess. _Inner_UnBind removes the same
        // handler.
        this.Bind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Shop_Product_BuySuccess, _OnNotifyBuySuccess);
    }

    protected override void _Inner_UnBind()
    {
        this.UnBind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Shop_Product_BuySuccess, _OnNotifyBuySuccess);
    }

    protected override void OnAwake()
    {
        base.OnAwake();

        if (_btnCover)
        {
            _btnCover.onClick.AddListener(_CloseWindow);
        }

        if (_btnCancel)
        {
            fcUIUtil.SetGameTextToChild(_btnCancel.gameObject, "Text", "UI_SYSTEM_Cancel");
            _btnCancel.onClick.AddListener(_CloseWindow);
        }

        if (_btnOk)
        {
            fcUIUtil.SetGameTextToChild(_btnOk.gameObject, "Text", "UI_SYSTEM_Buy");
            _btnOk.onClick.AddListener(_OnHandle_BuyCostume);
        }

        this._buttonItem = fcUIUtil.FindComponent<fcUIButton>(this.gameObject, "Item");
        // Press-down and press-up pair, so the tooltip is visible only while the item is held.
        this._buttonItem.onPressDown.AddListener(this._ShowToolTip);
        this._buttonItem.onPressUp.AddListener(this._CloseTooltip);
    }

    protected override void _OpenUI(object param = null)
    {
        base._OpenUI(param);

        _buyCostumeShopData = param as fcUI_EventCostumePurchasePopup.BuyCostumeShopReqData;

        // Amount and grade are not used by this popup and are always hidden.
        fcUIUtil.SetActive(_txtAmount, false);
        fcUIUtil.SetActive(_imgGrade, false);

        if (_txtName && _buyCostumeShopData._costumeData != null)
        {
            _txtName.text = _buyCostumeShopData._costumeData._costumeName;
        }

        if (_imgItem && _buyCostumeShopData._costumeData != null)
        {
            _imgItem.overrideSprite = fcResourceManager.Load<Sprite>(_buyCostumeShopData._costumeData._icon);
        }

        if (_imageCost)
        {
            // The currency icon follows _isCash: the cash icon for cash shop items, otherwise the
            // event point icon.
            _imageCost.overrideSprite = fcResourceManager.Load<Sprite>(_buyCostumeShopData._isCash ? "UIC_Cash" : "UIC_EventPointIcon");
        }

        if (_textCost)
        {
            if (_buyCostumeShopData._isCash)
            {
                // The cash price comes from the cash shop entry through the purchase manager. If
                // no entry is found, the cost text keeps whatever it showed before.
                fcDataInfoCashShop cashShop = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCashShop>(_buyCostumeShopData._dataCostumeShop._cashShopKey, fcE_DATAINFO_TYPE.CashShop);
                if (cashShop != null)
                {
                    _textCost.text = fcSingleton<fcPurchaseManager>.Instance.GetPrice(cashShop);
                }
            }
            else
            {
                _textCost.text = fcUIUtil.ConvertNumberAsciiType(NumberConvertType.Medium, _buyCostumeShopData._dataCostumeShop._eventCoinValue);
            }
        }

        if (this._buttonItem != null)
        {
            // Without costume data the button is disabled, and the tooltip fields keep the values
            // from an earlier open.
            this._buttonItem.interactable = (_buyCostumeShopData._costumeData == null) ? false : true;

            if (this._buttonItem.interactable)
            {
                this._tooltip_title = _buyCostumeShopData._costumeData._costumeName;
                this._tooltip_desc = _buyCostumeShopData._costumeData._description;
            }

        }
    }

    void _OnHandle_BuyCostume()
    {
        // The cash path sends the request without any local balance check. Only the event point
        // path checks points here.
        if (_buyCostumeShopData._isCash)
        {
            fcDataInfoCashShop cashShop = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCashShop>(_buyCostumeShopData._dataCostumeShop._cashShopKey, fcE_DATAINFO_TYPE.CashShop);
            if (cashShop != null)
            {
                fcSingleton<fcNetManager>.Instance.m_packetHandler_Purchase.PurchaseCashShopReq(cashShop);
            }
        }
        else
        {
            EventDungeonDetailInfo eventDungeonDetail = fcSingleton<fcPlayerInfo>.Instance.p_lstEventDungeonDetail.Find(item => item._event_no == _buyCostumeShopData._event_no);
            // The player needs an event record for this event with at least the coin cost in
            // points. Example: 80 points against a cost of 100 shows the error and sends nothing,
            // while 100 points passes.
            if (eventDungeonDetail == null || eventDungeonDetail._point < _buyCostumeShopData._dataCostumeShop._eventCoinValue)
            {
                fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("SYSTEM_EVENTDUNGEON_ERR7"),
                fcE_MESSAGEBOX_TYPE.OK);
                return;
            }

            fcSingleton<fcNetManager>.Instance.m_packetHandler_Event.Packet_PurchaseEventDungeonShopReq(
                _buyCostumeShopData._event_no,
                _buyCostumeShopData._dataCostumeShop._key,
                _buyCostumeShopData._dataCostumeShop._eventCoinValue
                );
        }
    }

    void _OnNotifyBuySuccess(fcSyncSendInfo_Basic sendinfo)
    {
        // On success the parent costume popup closes, the event list refreshes and then this popup
        // closes.
        fcSingleton<fcUIManager>.Instance.CloseWindow(fcE_UI_Type.Popup_EventCostumePurchasePopup);
        fcUIManager.SendUIMessage(fcE_UI_Type.Popup_ContentsEventList, (int)fcUI_ContentEventListPopup.fcE_Sub_Type.Refresh_BuyComplete_EventCostume);        // 이벤트 던전 리스트 다시 로드
        _CloseWindow();
    }

    private void _ShowToolTip()
    {
        // anchoredPosition is relative to the button's parent, and the tooltip is placed 150 units
        // above it.
        Vector3 pos = this._buttonItem.gameObject.GetComponent<RectTransform>().anchoredPosition;
        pos.y += 150.0f;
        fcUI_PlayerTooltip.p_instance.ShowTooltip(fcE_REWARD_TYPE.Item_Key, pos, this._tooltip_title, this._tooltip_desc);
    }

    private void _CloseTooltip()
    {
        fcUI_PlayerTooltip.p_instance.CloseTooltip(false);
    }
    #endregion
}

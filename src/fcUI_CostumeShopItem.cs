/*
 * One costume offer in an event shop. It shows the title and icon, price buttons for its buy type,
 * and a sold-out marker when the player already owns the costume. It also tracks whether the event
 * is before, during or after its run by server time. SetData has to run first, because
 * CheckComplete reads the shop record and GroupUpdate reads the event found there. The detail
 * button and every buy button open the same purchase popup with the same request data.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class fcUI_CostumeShopItem : fcMono
{
  [SerializeField]
  private RectTransform _rt = null;
  public RectTransform rectTransform { get { return _rt; } }

  [SerializeField]
  private Text _txtTitle = null;          // title
  [SerializeField]
  private Image _imgIcon = null;          // icon
  [SerializeField]
  private Text _txtAmount = null;         // 수량 제한 -> 제거
  [SerializeField]
  private fcUIButton _btnShopDetail = null;

  [SerializeField]
  private GameObject _goOneBtn = null;
  [SerializeField]
  private fcUIButton _btnBuyEventCoin1 = null;
  [SerializeField]
  private Image _imgBuyEventCoin1 = null;
  [SerializeField]
  private Text _txtBuyEventCoin1 = null;

  [SerializeField]
  private GameObject _goTwoBtn = null;
  [SerializeField]
  private fcUIButton _btnBuyEventCoin2 = null;
  [SerializeField]
  private Text _txtBuyEventCoin2 = null;
  [SerializeField]
  private Image _imgBuyEventCoin2 = null;

  [SerializeField]
  private fcUIButton _btnBuyCash = null;
  [SerializeField]
  private Text _txtBuyCash = null;
  [SerializeField]
  private Image _imgBuyCash = null;

  [SerializeField]
  private GameObject _goComplete = null;

  private fcDataInfoCostumeShop _costumeShopData = null;
  private fcDataInfoCostume _costumeData = null;

  /// <summary>
  /// Sold-out state is read back from the marker's active flag, so it is only current after
  /// CheckComplete has set that flag.
  /// </summary>
  private bool p_isComplete { get { return (null == _goComplete ? false : _goComplete.activeSelf); } }

  private EventDungeonInfo _eventContentsInfo = null;
  private ulong _event_no = 0;

  /// <summary>
  /// Starts as End; SetData reclassifies the state from the current server time.
  /// </summary>
  private fcUI_ContentEventListPopup.EventState _eventState = fcUI_ContentEventListPopup.EventState.End;

  #region Unity Cycle
  private void Awake()
  {
    if (_btnShopDetail)
    {
      _btnShopDetail.onClick.AddListener(_OnHandle_OpenPreviewPopup);
    }

    if (_btnBuyCash)
    {
      _btnBuyCash.onClick.AddListener(_OnHandle_BuyCash);
    }

    if (_btnBuyEventCoin1)
    {
      _btnBuyEventCoin1.onClick.AddListener(_OnHandle_BuyEventCoin);
    }

    if (_btnBuyEventCoin2)
    {
      _btnBuyEventCoin2.onClick.AddListener(_OnHandle_BuyEventCoin);
    }

    fcUIUtil.SetGameTextToChild(_goComplete, "Text", "UI_ShopItem_SoldOut");
  }

  public void SetData(ulong event_no, fcDataInfoCostumeShop data)
  {
    _event_no = event_no;
    _costumeShopData = data;
    _costumeData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCostume>(data._costumeKey, fcE_DATAINFO_TYPE.Costume);

    // init
    if (_imgIcon && null != _costumeData)
    {
      _imgIcon.overrideSprite = fcResourceManager.Load<Sprite>(_costumeData._icon);
    }

    if (_txtTitle && null != _costumeData)
    {
      _txtTitle.text = _costumeData._costumeName;
    }

    // EventCoin offers show the one-button group and Cash offers show the two-button group; any
    // other buy type shows neither.
    fcUIUtil.SetActive(_goOneBtn, (data._costumeShopBuyType == fcE_ComtumeShopBuyType.EventCoin));
    fcUIUtil.SetActive(_goTwoBtn, (data._costumeShopBuyType == fcE_ComtumeShopBuyType.Cash));

    if (data._costumeShopBuyType == fcE_ComtumeShopBuyType.EventCoin)
    {
      if (_txtBuyEventCoin1)
      {
        _txtBuyEventCoin1.text = data._eventCoinValue.ToString();
      }
    }
    else if (data._costumeShopBuyType == fcE_ComtumeShopBuyType.Cash)
    {
      // A Cash offer still shows its event coin value in the second group, alongside the cash
      // price.
      if (_txtBuyEventCoin2)
      {
        _txtBuyEventCoin2.text = data._eventCoinValue.ToString();

      }

      fcDataInfoCashShop _dataCash = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCashShop>(data._cashShopKey, fcE_DATAINFO_TYPE.CashShop);
      if (_txtBuyCash && null != _dataCash)
      {
        // The price text comes from the purchase manager for the linked cash shop record; it is
        // left unchanged when that record is missing.
        _txtBuyCash.text = fcSingleton<fcPurchaseManager>.Instance.GetPrice(_dataCash);
      }
    }

    // The amount text is always hidden.
    fcUIUtil.SetActive(_txtAmount, false);

    CheckComplete();

    _eventContentsInfo = fcSingleton<fcPlayerInfo>.Instance.p_lstEventDungeon.Find(item => { return item._event_no == _event_no; });
    _eventState = fcUI_ContentEventListPopup.EventState.End;

    // Past the end time gives End, before the start time gives Prev, and anything else gives Ing.
    // Example: a server time exactly equal to the end time is not greater, so it falls through to
    // Ing.
    if (DateTime.Compare(fcSingleton<fcPlayerInfo>.Instance.GetCurServerTime(), _eventContentsInfo._event_end_time) > 0)
    {
      _eventState = fcUI_ContentEventListPopup.EventState.End;
    }
    else if (DateTime.Compare(fcSingleton<fcPlayerInfo>.Instance.GetCurServerTime(), _eventContentsInfo._event_start_time) < 0)
    {
      _eventState = fcUI_ContentEventListPopup.EventState.Prev;
    }
    else
    {
      _eventState = fcUI_ContentEventListPopup.EventState.Ing;
    }
  }

  private void _OnHandle_OpenPreviewPopup()
  {
    // An owned costume opens nothing, even though CheckComplete has already disabled the button.
    if (p_isComplete)
    {
      return;
    }

    if (null != _costumeShopData)
    {
      fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_EventCostumePurchasePopup, new fcUI_EventCostumePurchasePopup.BuyCostumeShopReqData(_event_no, _costumeData, _costumeShopData, false));
    }
  }

  private void _OnHandle_BuyEventCoin()
  {
    if (p_isComplete)
    {
      return;
    }

    if (null != _costumeShopData)
    {
      // Opens the same popup with the same request as the detail button; the purchase flow inside
      // the popup handles the buy type.
      fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_EventCostumePurchasePopup, new fcUI_EventCostumePurchasePopup.BuyCostumeShopReqData(_event_no, _costumeData, _costumeShopData, false));
    }
  }

  private void _OnHandle_BuyCash()
  {
    if (p_isComplete)
    {
      return;
    }

    if (null != _costumeShopData)
    {
      // Also identical to the other two handlers, so the cash and coin buttons differ only in the
      // price they display.
      fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_EventCostumePurchasePopup, new fcUI_EventCostumePurchasePopup.BuyCostumeShopReqData(_event_no, _costumeData, _costumeShopData, false));
    }
  }

  public void CheckComplete()
  {
    // The marker turns on when the player owns this costume for the offer's character.
    fcUIUtil.SetActive(_goComplete, (null == fcSingleton<fcPlayerInfo>.Instance.GetHeroOwnCostumeInfo(_costumeShopData._characterkey, _costumeShopData._costumeKey) ? false : true));

    if (_btnShopDetail)
    {
      // Every present button is disabled while the costume is owned, and enabled again when it is
      // not.
      _btnShopDetail.interactable = !(p_isComplete);
    }
    if (_btnBuyEventCoin1)
    {
      _btnBuyEventCoin1.interactable = !(p_isComplete);
    }
    if (_btnBuyEventCoin2)
    {
      _btnBuyEventCoin2.interactable = !(p_isComplete);
    }
    if (_btnBuyCash)
    {
      _btnBuyCash.interactable = !(p_isComplete);
    }
  }

  public void GroupUpdate()
  {
    // Start is checked before end, so an item in Prev whose start and end have both passed becomes
    // Ing and then End in a single call.
    _CheckStartEvent();
    _CheckEndEvent();
  }


  private void _CheckStartEvent()
  {
    if (null == _eventContentsInfo)
    { 
      return;
    }

    if (fcUI_ContentEventListPopup.EventState.Prev == _eventState)
    {
      // Only the move from Prev to Ing is tracked here; no UI changes on start.
      if (DateTime.Compare(fcSingleton<fcPlayerInfo>.Instance.GetCurServerTime(), _eventContentsInfo._event_start_time) > 0)
      {
        _eventState = fcUI_ContentEventListPopup.EventState.Ing;
      }
    }
  }

  private void _CheckEndEvent()
  {
    if (null == _eventContentsInfo)
    {
      return;
    }

    if (fcUI_ContentEventListPopup.EventState.End != _eventState)
    {
      if (DateTime.Compare(fcSingleton<fcPlayerInfo>.Instance.GetCurServerTime(), _eventContentsInfo._event_end_time) > 0)
      {
        _eventState = fcUI_ContentEventListPopup.EventState.End;

        // The refresh message to the event list popup is sent once, because the End state blocks
        // this branch on later calls.
        fcUIManager.SendUIMessage(fcE_UI_Type.Popup_ContentsEventList, (int)fcUI_ContentEventListPopup.fcE_Sub_Type.RefreshByServerReq);
      }
    }
  }
  #endregion Unity Cycle
}

/*
 * Fills the event costume offer from the BuyCostumeShopReqData passed as the open parameter,
 * closing at once when it or its costume-shop entry is missing. Each buy button builds a fresh
 * request with its own isCash flag and opens the buy popup. A Shop_Product_BuySuccess
 * notification, received while this popup is bound, closes it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Event costume offer (Popup_EventCostumePurchasePopup): the costume of an event dungeon's costume shop with
/// its hero, and the ways to buy it. Opened from the shop's costume tile (_isCash: real money only) or from
/// the event list's costume shop (event coins, and real money too when the costume is also sold for cash);
/// each way opens the buy popup (Popup_Shop_List_Costume) with its own BuyCostumeShopReqData.
/// </summary>
public partial class fcUI_EventCostumePurchasePopup : fcUI_PopupBase
{
	[SerializeField] fcUIButton _btnCover;
	[SerializeField] fcUIButton _btnClose;
	[SerializeField] Text _txtTitle;
	[SerializeField] Image _imgCostume;
	[SerializeField] Text _txtCostumeName;
	[SerializeField] Text _txtHeroName;
	[SerializeField] Text _txtDescription;
	[SerializeField] fcUIButton _btnBuyCash;
	[SerializeField] Text _txtCashPrice;
	[SerializeField] fcUIButton _btnBuyEventCoin;
	[SerializeField] Text _txtEventCoinPrice;
	[SerializeField] GameObject _goComplete;

	/// <summary>
	/// Set only in _OpenUI and kept as the open parameter until the next open.
	/// </summary>
	BuyCostumeShopReqData _data;

	public override fcE_UI_Type p_ui_type
	{
		get { return fcE_UI_Type.Popup_EventCostumePurchasePopup; }
	}

	protected override void _Inner_Bind()
	{
		Bind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Shop_Product_BuySuccess, _OnNotifyBuySuccess);
	}

	protected override void _Inner_UnBind()
	{
		UnBind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Shop_Product_BuySuccess, _OnNotifyBuySuccess);
	}

	protected override void OnAwake()
	{
		base.OnAwake();

		if (_btnCover)
			_btnCover.onClick.AddListener(_CloseWindow);
		if (_btnClose)
			_btnClose.onClick.AddListener(_CloseWindow);
		if (_btnBuyCash)
			_btnBuyCash.onClick.AddListener(() => _OpenBuyPopup(true));
		if (_btnBuyEventCoin)
			_btnBuyEventCoin.onClick.AddListener(() => _OpenBuyPopup(false));

		if (_txtTitle)
			_txtTitle.text = fcSingleton<fcGameText>.Instance.GetText("UI_EventCostumePurchase_Title");
		fcUIUtil.SetGameTextToChild(_goComplete, "Text", "UI_ShopItem_SoldOut");
	}

	protected override void _OpenUI(object param = null)
	{
		base._OpenUI(param);

		// A parameter of any other type also gives null and closes the window.
		_data = param as BuyCostumeShopReqData;
		if (_data == null || _data._dataCostumeShop == null)
		{
			_CloseWindow();
			return;
		}

		// Costume data may be null; name and description then go blank and the image keeps what it
		// showed.
		fcDataInfoCostume costume = _data._costumeData;
		if (_txtCostumeName)
			_txtCostumeName.text = costume != null ? costume._costumeName : string.Empty;
		if (_txtDescription)
			_txtDescription.text = costume != null ? costume._description : string.Empty;
		if (_imgCostume && costume != null)
			_imgCostume.overrideSprite = fcResourceManager.Load<Sprite>(costume._icon);

		fcDataInfoHero hero = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>(_data._dataCostumeShop._characterkey, fcE_DATAINFO_TYPE.Hero);
		if (_txtHeroName)
		{
			// Shared template text: SetText, Replace and p_temp_text must run together and in this
			// order.
			fcGameText.SetText("UI_EventCostumePurchase_Hero");
			fcGameText.Replace("{Hero}", hero != null ? hero._name : string.Empty);
			_txtHeroName.text = fcGameText.p_temp_text;
		}

		// Owned already: shown as sold out, with nothing to buy.
		bool owned = fcSingleton<fcPlayerInfo>.Instance.GetHeroOwnCostumeInfo(_data._dataCostumeShop._characterkey, _data._dataCostumeShop._costumeKey) != null;
		fcUIUtil.SetActive(_goComplete, owned);

		fcDataInfoCashShop cashShop = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCashShop>(_data._dataCostumeShop._cashShopKey, fcE_DATAINFO_TYPE.CashShop);
		// Cash needs the costume unowned, a cash-shop entry and the Cash buy type; an unowned Cash
		// costume whose cash-shop key finds no entry shows no cash button.
		bool cash = !owned && cashShop != null && _data._dataCostumeShop._costumeShopBuyType == fcE_ComtumeShopBuyType.Cash;
		// Event coins are offered whenever the costume is unowned and the popup wasn't opened as
		// cash-only, so from the event list both buttons can show.
		bool coin = !owned && !_data._isCash;
		fcUIUtil.SetActive(_btnBuyCash, cash);
		fcUIUtil.SetActive(_btnBuyEventCoin, coin);
		if (_txtCashPrice && cashShop != null)
			_txtCashPrice.text = fcSingleton<fcPurchaseManager>.Instance.GetPrice(cashShop);
		if (_txtEventCoinPrice)
			_txtEventCoinPrice.text = fcUIUtil.ConvertNumberAsciiType(NumberConvertType.Medium, _data._dataCostumeShop._eventCoinValue);
	}

	void _OpenBuyPopup(bool isCash)
	{
		if (_data == null)
			return;

		// A new request carries the chosen payment mode to the buy popup, leaving _data with the
		// mode this popup was opened in.
		fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Shop_List_Costume, new BuyCostumeShopReqData(_data._event_no, _data._costumeData, _data._dataCostumeShop, isCash), fcE_Canvas_SortOrder.Popup);
	}

	void _OnNotifyBuySuccess(fcSyncSendInfo_Basic sendinfo)
	{
		// Any successful shop buy closes this popup while it is bound, since the notification
		// isn't checked for this costume.
		_CloseWindow();
	}

	/// <summary>
	/// _isCash means cash-only when this popup is opened, and the chosen payment when the object is
	/// passed on to the buy popup.
	/// </summary>
	public class BuyCostumeShopReqData
	{
		public ulong _event_no;
		public fcDataInfoCostume _costumeData;
		public fcDataInfoCostumeShop _dataCostumeShop;
		public bool _isCash;

		public BuyCostumeShopReqData(ulong event_no, fcDataInfoCostume costumeData, fcDataInfoCostumeShop dataCostumeShop, bool isCash)
		{
			_event_no = event_no;
			_costumeData = costumeData;
			_dataCostumeShop = dataCostumeShop;
			_isCash = isCash;
		}
	}
}

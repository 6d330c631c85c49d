/*
 * Draws one shop product tile and keeps it up to date. SetData takes a product record and chooses
 * a look by product type: a hero card for FixedHero, a rarity-named icon for Jewel, or the
 * record's own sprite. It then applies background, lock state, price, effect, purchase limits,
 * event tags and the help button, and finishes by graying a sold-out tile. Shop_Product_Update
 * sync messages reach every tile, and the handler re-runs only the parts that apply to this
 * product. Timed states run as coroutines, one per slot in _lstCoroutine, and _ShopStartCoroutine
 * always stops a slot's old coroutine before it starts a new one.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Most members read _itemData without checking it first, so SetData must run before a click or
/// sync message reaches the tile.
/// </summary>
public class fcUI_ShopItem : fcMonoSync, fcUI_IShopInfo
{
	[SerializeField] private Text _itemName = null;
	[SerializeField] private Text _simpleDescription = null;
	[SerializeField] private Image _imgEventTag = null;
	[SerializeField] private Text _txtEventTag = null;
	[SerializeField] private GameObject _goNormalBuy = null;
	[SerializeField] private Image _imgPaymentIcon = null;
	[SerializeField] private Text _txtAmount = null;
	[SerializeField] private GameObject _goFreeBuy = null;
	[SerializeField] private Text _txtFreeBuy = null;
	[SerializeField] private Image _itemIcon = null;
	[SerializeField] private Image _productBG = null;
	[SerializeField] private GameObject _goTime = null;
	[SerializeField] private Text _txtTime = null;
	[SerializeField] private GameObject _goLockStatus = null;
	[SerializeField] private Text _txtLockStatus = null;
	[SerializeField] private GameObject _goSoldOut = null;
	[SerializeField] private GameObject _goNotOwned = null;
	[SerializeField] private Text _freeLabel = null;
	[SerializeField] private fcUIButton _helpBtn = null;

	[SerializeField] private Text _txtEventTagSimpleDesc = null;
	[SerializeField] private Image _imgEventTagSimple_cancel = null;

	/// <summary>
	/// Hero card instance placed under the icon the first time a FixedHero product is shown; later
	/// SetData calls reuse it instead of creating another.
	/// </summary>
	private fcUI_HeroCommonInfo _scHeroDragInfo = null;
	private fcDataInfoShopBase _itemData = null;

	#region Coroutine Type
	/// <summary>
	/// Each value is an index into _lstCoroutine, and Count sets that array's length, so Count must
	/// stay last and new kinds go before it.
	/// </summary>
	private enum CoroutineType
	{
		CashTermPensionTime = 0,
		CashTermTime,
		TermTime,
		FreeBuyItemReset,
		FreeBuyItemStatus,
		FixedBuyItemStatus,
		CashCostume,

		Count
	}

	/// <summary>
	/// Position passed to ShowShopToolTip while the help button is held down.
	/// </summary>
	private Vector3 _tooltipPos = new Vector3(0, 300, 0);
	private string _strTooltip = string.Empty;
	private Coroutine _FreeBuyItemStatus_Co = null;
	private Coroutine _FreeBuyItemReset_Co = null;
	/// <summary>
	/// One slot per CoroutineType, so a tile runs at most one coroutine of each kind at a time.
	/// </summary>
	private Coroutine[] _lstCoroutine = new Coroutine[(int)CoroutineType.Count];

	/// <summary>
	/// Effects keyed by resource name, created once and then switched on or off rather than
	/// rebuilt.
	/// </summary>
	private Dictionary<string, fcEffectObject> _dicInfoEffect = new Dictionary<string, fcEffectObject>();
	/// <summary>
	/// Static, so every tile shares one grayscale material.
	/// </summary>
	private static Material s_grayscale_background_material;
	#endregion
	#region ObjEvents

	/// <summary>
	/// The binding has no key filter, so each tile gets updates for every product and sorts them
	/// out in _OnNotifyItemUpdate.
	/// </summary>
	protected override void Inner_Bind()
	{
		Bind<fcSyncSendinfo_ShopItemUpdate>( fcE_SyncSpecific.Shop_Product_Update , _OnNotifyItemUpdate );
	}

	protected override void Inner_UnBind()
	{
		UnBind<fcSyncSendinfo_ShopItemUpdate>( fcE_SyncSpecific.Shop_Product_Update , _OnNotifyItemUpdate );
	}
	#endregion

	/// <summary>
	/// With no data these return ProductType.Count and 0, so callers can tell an empty tile from a
	/// real product.
	/// </summary>
	public ProductType p_product_type { get { return _itemData != null ? _itemData._product_type : ProductType.Count; } }
	public int p_data_key { get { return _itemData != null ? _itemData._key : 0; } }
	#region AwakeInit

	/// <summary>
	/// Hides optional parts until SetData decides on them, loads fixed texts, and connects the
	/// tile's own button to _ItemBuy; the help tooltip opens on press-down and closes on press-up,
	/// so it shows only while held.
	/// </summary>
	protected override void _OnAwake()
	{
		base._OnAwake();

		fcUIUtil.SetActive(_imgEventTag, false);
		fcUIUtil.SetActive(_txtEventTag, false);
		fcUIUtil.SetActive(_goTime, false);
		fcUIUtil.SetActive(_goNotOwned, false);

		fcUIUtil.SetGameTextToChild(_goSoldOut, "Text", "UI_ShopItem_SoldOut");
		fcUIUtil.SetGameTextToChild(_goNotOwned, "Text", "UI_HeroDragInfo_NotOwned");
		_freeLabel.text = fcSingleton<fcGameText>.Instance.GetText("UI_ShopItem_CanFreeBuy");


		fcUIButton btn = gameObject.GetComponent<fcUIButton>();
		if (btn != null)
		{
			btn.onClick.AddListener(_ItemBuy);
			btn.soundNamePressRelease = fcSingleton<fcSoundManager>.Instance.GetFileName(fcE_SOUND_TYPE.COMMON_CONTENTS_SELECT);
		}

		// Timer strings vary in length (countdowns versus labels), so the text shrinks to fit
		// instead of overflowing.
		_txtTime.resizeTextForBestFit = true;

		if (_helpBtn)
		{
			_helpBtn.onPressDown.AddListener(_OnHandle_ShowTooltip);
			_helpBtn.onPressUp.AddListener(_OnHandle_CloseTooltip);
		}
	}
	#endregion

	/// <summary>
	/// Order matters. Sold-out is cleared first, then the type branch and the later item-update
	/// calls may set it again (jewel flag, daily limit, term, costume). _SoldOutObjectControl runs
	/// last, so the grayscale matches the final sold-out state.
	/// </summary>
	public void SetData(fcDataInfoShopBase itemData)
	{
		_itemData = itemData;

		_goTime.SetActive(false);


		// 상품 별 데이터이 따로 구분되어 있기때문에 따로 처리
		_goSoldOut.SetActive(false);
		if (itemData._product_type == ProductType.FixedHero)
		{
			// Any exception while building the hero card is caught and ignored, so SetData still
			// goes on to set background, price and status.
			try
			{
				ShopFixedHeroProductInfo productinfo = fcSingleton<fcPlayerInfo>.Instance.GetShopFixedHeroProductInfo(_itemData._key);
				if (productinfo != null)
				{
					fcDataInfoHero herodata = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>(productinfo._hero_key, fcE_DATAINFO_TYPE.Hero);
					HeroInfo herocount = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfoByKey(productinfo._hero_key);
					// Scale example: icon height 120 and card height 240 give a ratio of 0.5, so
					// the card is drawn at half size and fills the icon's height.
					if (_scHeroDragInfo == null)
					{
						GameObject gameobject = null;
						fcUIUtil.CreateUIInstanceObject(out gameobject, fcResourceManager.LoadPrefab(AssetName.Prefab.HERO_COMMON_INFO), _itemIcon.gameObject);
						_scHeroDragInfo = fcUIUtil.CreateComponent<fcUI_HeroCommonInfo>(gameobject);

						// Scales the hero card by the ratio of the icon height to its height.
						float _ratio = _itemIcon.GetComponent<RectTransform>().sizeDelta.y / _scHeroDragInfo.rectTransform.sizeDelta.y;

						_scHeroDragInfo.rectTransform.localScale = new Vector2(_ratio, _ratio);
					}

					// An owned hero is drawn from its HeroInfo; otherwise the card loads from the
					// hero data key alone, and the not-owned badge appears. The icon image is
					// turned off because the card takes its place.
					if (herocount != null)
					{
						_scHeroDragInfo.SetData(herocount, false, false, false, true);
					}
					else
					{
						_scHeroDragInfo.SetData_Async(herodata._key, false, 0);
					}

					fcUIUtil.SetActive(_goNotOwned, (herocount == null));
					_simpleDescription.text = herodata._name;
					_itemIcon.enabled = false;
					_itemName.text = _itemData._product_name;
				}
			}
			catch (System.Exception)
			{
			}
		}
		else if (itemData._product_type == ProductType.Jewel)
		{
			// The name is the rarity text followed by the localized text for key "UI_JewelType_"
			// plus the jewel type; the description stays empty.
			var jewel_shop_info = fcSingleton<fcPlayerInfo>.Instance.GetJewelShopProduct(_itemData._key);
			if (jewel_shop_info != null)
			{
				string rarityText = fcUIUtil.GetRarityString((ITEM_RARITY_TYPE)jewel_shop_info._rarity);
				_itemName.text = rarityText + fcSingleton<fcGameText>.Instance.GetText(string.Format("UI_JewelType_{0}", jewel_shop_info._jeweltype.ToString()));
				fcUIUtil.UISpriteAsyncSet(fcUIUtil.GetJewelTypeIcon(jewel_shop_info._jeweltype, (ITEM_RARITY_TYPE)jewel_shop_info._rarity), _itemIcon, fcE_Preload_Type.Main);
				_simpleDescription.text = string.Empty;

				_goSoldOut.SetActive(jewel_shop_info._is_sold_out);
			}
		}
		else
		{
			// The sprite is loaded only when a resource name is set, so an empty name leaves
			// whatever sprite the icon already had.
			if (_itemData._product_res_img != string.Empty && _itemIcon)
			{
				fcUIUtil.UISpriteAsyncSet(_itemData._product_res_img, _itemIcon, fcE_Preload_Type.Main);
			}

			_simpleDescription.text = _itemData._simple_desc;
			_itemName.text = _itemData._product_name;
		}

		// 상품 배경 처리.
		if (_productBG)
		{
			fcUIUtil.UISpriteAsyncSet(_itemData._product_back_res_img, _productBG);
		}
		// Hidden here so that _CheckUnlock below alone decides whether the lock is shown.
		fcUIUtil.SetActive(_goLockStatus, false);

		// 고정구입 상태 표시.
		if (_itemData._product_type == ProductType.FixedHero)
		{
			// Passes delay false, so the status pass draws once and does not wait for a card-count
			// change.
			_ShopStartCoroutine(CoroutineType.FixedBuyItemStatus, false);
		}

		// Cash 상점 별 정보
		if (_itemData._product_type == ProductType.Carat)
		{
			// Carat items are cash products; their price comes from the purchase manager as a
			// ready-made string, so the string overload of _UpdateCostValue is used.
			fcDataInfoCashShop cashitem = _itemData as fcDataInfoCashShop;
			_UpdateCostValue(CostType.Cash, fcSingleton<fcPurchaseManager>.Instance.GetPrice(_itemData as fcDataInfoCashShop));

			_CheckUnlock(cashitem._unlockLevel);
		}
		else
		{
			//  가격 표시
			fcDataInfoShop shopinfo = _itemData as fcDataInfoShop;
			// Every non-Carat product is treated as fcDataInfoShop for price and unlock level.
			_NormalUpdateCostValue();

			//  잠금 상태 표시.
			_CheckUnlock(shopinfo.unLockLevel);
			if (fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.level < shopinfo.unLockLevel)
				_UpdateUnlockLevel();

			// 무료상품이면
			if (shopinfo.isFreeProduct && shopinfo.freeBuyCount > 0)
			{
				_ShopStartCoroutine(CoroutineType.FreeBuyItemStatus);
			}
		}

		//이펙트
		SetEffect();

		// 구입 가능상태 표시.
		if (_itemData._product_type == ProductType.Carat)
		{
			// Passing None means a non-cash item takes the daily-limit path, not the jewel-only
			// path.
			_CashItemUpdate((fcE_Sub_Type.None));
		}
		else
		{
			_NormalItemUpdate((fcE_Sub_Type.None));
		}

		_CheckEventTag();
		_CheckEventDesc();
		_HelpButtonCheck();

		_SoldOutObjectControl();
	}

	/// <summary>
	/// The help button shows only for shop records with a non-empty tooltip, and the text is cached
	/// for the press handler, so non-shop data shows no button and an empty tooltip.
	/// </summary>
	private void _HelpButtonCheck()
	{
        fcDataInfoShop shopinfo = _itemData as fcDataInfoShop;
        fcUIUtil.SetActive(_helpBtn, shopinfo != null && shopinfo.helpTooltip != string.Empty);
        _strTooltip = (shopinfo == null) ? string.Empty : shopinfo.helpTooltip;
	}

    private void _OnHandle_ShowTooltip()
    {
        fcUI_PlayerTooltip.p_instance.ShowShopToolTip(null, _strTooltip, _tooltipPos);
    }

    private void _OnHandle_CloseTooltip()
    {
        fcUI_PlayerTooltip.p_instance.CloseTooltip();
    }

	#region UI Check Things

	/// <summary>
	/// The lock shows when the player's level is below unlockLevel; level 9 against 10 shows it,
	/// level 10 hides it. The text uses fcGameText's shared buffer, so SetText, Replace and the
	/// read of p_temp_text must run in that order with no other use of the buffer in between.
	/// </summary>
	private void _CheckUnlock(int unlockLevel)
	{
		fcUIUtil.SetActive(_goLockStatus, fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.level < unlockLevel);
		if (_txtLockStatus)
		{
			fcGameText.SetText("UI_ShopItem_UnlockLevel");
			fcGameText.Replace("{value}", unlockLevel.ToString());
			_txtLockStatus.text = fcGameText.p_temp_text;
		}
	}

	/// <summary>
	/// Sold out 상태라면 gray를 보여줌
	/// </summary>
	private void _SoldOutObjectControl()
	{
		// Uses activeSelf, so a tile marked sold out counts as sold out even if a parent object is
		// hidden.
		if (_goSoldOut.activeSelf)
		{
			_DisableEffect();
			var _grayscale_shader = fcShaderSerializable._valrelio_ui_grayscale_shader;
			// One grayscale material is shared by all items, made on the first sold-out refresh.
			// HideAndDontSave keeps it out of the hierarchy and out of scene saves.
			if (s_grayscale_background_material == null)
			{
				s_grayscale_background_material = new Material(_grayscale_shader);
				s_grayscale_background_material.hideFlags = HideFlags.HideAndDontSave;
			}
			_itemIcon.material = s_grayscale_background_material;

			if (_itemData._product_type == ProductType.FixedHero && _scHeroDragInfo != null) {
				_scHeroDragInfo.DestroyEffect();
			}
		}
		else
		{
			// A null material makes the icon use the default UI material again, which undoes the
			// grayscale when an item comes back in stock.
			_itemIcon.material = null;
		}
	}

	/// <summary>
	/// All cached effects are turned off first, so at most the current product's effect shows. An
	/// empty _res_eff leaves none shown. A failed creation is not cached, so it is tried again on
	/// the next call.
	/// </summary>
	private void SetEffect()
	{
		_DisableEffect();

		if (_itemData._res_eff.Equals(string.Empty))
			return;

		fcEffectObject eff = null;
		if (!_dicInfoEffect.TryGetValue(_itemData._res_eff, out eff))
		{
			eff = fcUIUtil.CreateScrollItemUIEffect(_itemData._res_eff, _itemIcon.gameObject);
			if (eff != null)
			{
				_dicInfoEffect.Add(_itemData._res_eff, eff);
			}
		}

		fcUIUtil.SetActive(eff, true);
	}

	private void _DisableEffect()
	{
		foreach (var eff in _dicInfoEffect.Values)
		{
			fcUIUtil.SetActive(eff, false);
		}
	}

	/// <summary>
	/// Shows the price panel by default. Offer-wall items get the free-buy panel with offer-wall
	/// text and no payment icon. Other items show the cost sprite and the amount formatted in the
	/// player's number style. The ticket check comes last so it can replace either look.
	/// </summary>
	private void _UpdateCostValue(CostType cost_type, int cost_value)
	{
		fcUIUtil.SetActive(_goNormalBuy, true);
		fcUIUtil.SetActive(_goFreeBuy, false);


		var is_offerwall = (_itemData != null && _itemData.GetShop_Category() == Shop_Category.OfferWall);

		// 강제로 설정, 
		if (is_offerwall)
		{
			fcUIUtil.SetActive(_goNormalBuy, false);
			fcUIUtil.SetActive(_goFreeBuy, true);
			_txtFreeBuy.text = fcSingleton<fcGameText>.Instance.GetText("UI_OfferWallText");
			_imgPaymentIcon.gameObject.SetActive(false);
		}else
		{
			_imgPaymentIcon.gameObject.SetActive(true);
			// sprite
			fcUIUtil.UISpriteAsyncSet(fcUIUtil.GetCostTypeSpriteName(cost_type,0), _imgPaymentIcon,fcE_Preload_Type.Main);
			// value
			_txtAmount.text = fcUIUtil.ConvertNumberAsciiType(fcSingleton<fcPlayerInfo>.Instance.CurrentGold_NumberConvertType, cost_value);
		}
		// 티켓 체크.
		_ExistCheckShopTicketItem();
	}

	/// <summary>
	/// Used for cash prices that arrive as formatted strings; unlike the int overload it has no
	/// offer-wall branch.
	/// </summary>
	private void _UpdateCostValue(CostType cost_type, string cost_value)
	{
		fcUIUtil.SetActive(_goNormalBuy, true);
		fcUIUtil.SetActive(_goFreeBuy, false);

		// sprite
		fcUIUtil.UISpriteAsyncSet(fcUIUtil.GetCostTypeSpriteName(cost_type,0), _imgPaymentIcon,fcE_Preload_Type.Main);
		// value
		_txtAmount.text = cost_value;
		// 티켓 체크.
		_ExistCheckShopTicketItem();
	}

	/// <summary>
	/// Shows the free-buy panel with a remaining/maximum counter, for example "{current}"=2 and
	/// "{max}"=3 when one of three free buys is used.
	/// </summary>
	private void _UpdateFreeBuyValue(int remain_count, int max_count)
	{
		fcUIUtil.SetActive(_goNormalBuy, false);
		fcUIUtil.SetActive(_goFreeBuy, true);
		fcGameText.SetText("UI_ShopItem_FreeBuy_RemainCount");
		fcGameText.Replace("{current}", remain_count.ToString());
		fcGameText.Replace("{max}", max_count.ToString());

		_txtFreeBuy.text = fcGameText.p_temp_text;
	}

	/// <summary>
	/// When a ticket can pay for the item, the price is replaced by a free-buy label showing how
	/// many of the ticket item the player holds.
	/// </summary>
	private void _ExistCheckShopTicketItem()
	{
		if (_CanBuyFreeByTicket() == false)
		{
			return;
		}

		ItemInfo itemInfo = fcSingleton<fcPlayerInfo>.Instance.GetItemInfoByItemKey(_itemData._ticketItemKey);

		fcUIUtil.SetActive(_goNormalBuy, false);
		fcUIUtil.SetActive(_goFreeBuy, true);

		fcGameText.SetText("UI_ShopItem_FreeBuy_Ticket");
		fcGameText.Replace("{count}", itemInfo._value.ToString());
		_txtFreeBuy.text = fcGameText.p_temp_text;
	}

	/// <summary>
	/// Checks every 0.1 s until the record's reset time has passed, then redraws a full free-buy
	/// counter and refills the shared player record in place: cooldown set to now, remaining count
	/// set to freeBuyCount. The byte cast keeps only the low 8 bits. Ends at once if the player has
	/// no record for this product.
	/// </summary>
	private IEnumerator _UpdateFreeBuyItemReset()
	{
		ShopFreeProductInfo shopFreeProductInfo = fcSingleton<fcPlayerInfo>.Instance.GetShopFreeProductInfo(_itemData._key);
		if (shopFreeProductInfo == null)
			yield break;

		while (true)
		{
			TimeSpan ts = shopFreeProductInfo._reset_dateTime - DateTime.Now;
			if (ts.TotalSeconds < 0.0f)
			{
				if (_FreeBuyItemStatus_Co != null)
				{
					StopCoroutine(_FreeBuyItemStatus_Co);
					_FreeBuyItemStatus_Co = null;
				}

				fcDataInfoShop shopinfo = _itemData as fcDataInfoShop;
				fcUIUtil.SetActive(_goTime, false);

				_UpdateFreeBuyValue(shopinfo.freeBuyCount, shopinfo.freeBuyCount);
				shopFreeProductInfo._cool_dateTime = DateTime.Now;
				shopFreeProductInfo._remain_cnt = (byte)shopinfo.freeBuyCount;
				break;
			}

			yield return new WaitForSeconds(0.1f);
		}
	}

	/// <summary>
	/// Waits one frame, starts the reset watcher in its own slot, then shows either the free
	/// counter or the normal price. With no record, all freeBuyCount uses count as left. When on
	/// cooldown with zero left it stops, because the reset watcher refills later. Otherwise it
	/// checks every 0.1 s until the cooldown passes, then waits 0.1 s more and redraws.
	/// </summary>
	private IEnumerator _UpdateFreeBuyItemStatus()
	{
		if(_itemData._product_type == ProductType.Carat)
			yield break;
		
		yield return null;

		_ShopStartCoroutine(CoroutineType.FreeBuyItemReset);
		fcDataInfoShop shop = _itemData as fcDataInfoShop;

		if (shop.isFreeProduct == false)
			yield break;

		ShopFreeProductInfo shopFreeProductInfo = fcSingleton<fcPlayerInfo>.Instance.GetShopFreeProductInfo(_itemData._key);

		bool isEnableFreeBuy = _CanBuyFree();
		int remainBuyCount = shop.freeBuyCount;
		if (shopFreeProductInfo != null) {
			remainBuyCount = shopFreeProductInfo._remain_cnt;
		}

		// The timer shows only while waiting on a cooldown with uses still left.
		fcUIUtil.SetActive(_goTime, !isEnableFreeBuy && remainBuyCount > 0);
		if (isEnableFreeBuy) {
			_UpdateFreeBuyValue(remainBuyCount, shop.freeBuyCount);
		}
		else {
			_UpdateCostValue(shop.costType, shop.costValue);
		}

		if (isEnableFreeBuy == false && remainBuyCount == 0) yield break;

		while (isEnableFreeBuy == false)
		{
			isEnableFreeBuy = _CanBuyFree();
			if (shopFreeProductInfo != null) {
				remainBuyCount = shopFreeProductInfo._remain_cnt;
				// A free buy that is available again with fewer than the maximum uses left ends
				// the wait early.
				if (isEnableFreeBuy && shopFreeProductInfo._remain_cnt < shop.freeBuyCount)
					break;

				if (isEnableFreeBuy == false) {
					TimeSpan freeBuyRemainTime = shopFreeProductInfo._cool_dateTime - DateTime.Now;
					_txtTime.text = fcSingleton<fcGameText>.Instance.GetTimeShortString(freeBuyRemainTime);

					if (freeBuyRemainTime.TotalSeconds <= 0.0f) break;
				}
			}

			yield return new WaitForSeconds(0.1f);
		}

		yield return new WaitForSeconds(0.1f);

		fcUIUtil.SetActive(_goTime, !isEnableFreeBuy && remainBuyCount > 0);
		if (isEnableFreeBuy) {
			_UpdateFreeBuyValue(remainBuyCount, shop.freeBuyCount);
		}
		else {
			_UpdateCostValue(shop.costType, shop.costValue);
		}
	}

	/// <summary>
	/// True when the free cooldown is over or a ticket can pay for the item.
	/// </summary>
	public bool CanFreeBuy() { return (_CanBuyFree() || _CanBuyFreeByTicket()); }

	/// <summary>
	/// Needs a shop record that is a free product with a positive count. With no player record the
	/// item counts as never bought and is free now. With a record it is free once _cool_dateTime is
	/// now or past; a cooldown 30 s ahead gives 30 s, so the result is false.
	/// </summary>
	private bool _CanBuyFree()
	{
		fcDataInfoShop shopinfo = _itemData as fcDataInfoShop;
		if (shopinfo == null)
			return false;

		bool isEnableFreeBuy = false;
		if (shopinfo.isFreeProduct && shopinfo.freeBuyCount > 0)
		{
			isEnableFreeBuy = true;
			ShopFreeProductInfo shopFreeProductInfo = fcSingleton<fcPlayerInfo>.Instance.GetShopFreeProductInfo(_itemData._key);
			if (shopFreeProductInfo != null) {
				TimeSpan freeBuyRemainTime = TimeSpan.MinValue;
				freeBuyRemainTime = shopFreeProductInfo._cool_dateTime - DateTime.Now;

				isEnableFreeBuy = freeBuyRemainTime.TotalSeconds <= 0.0f;
			}
		}
		return isEnableFreeBuy;
	}

	private bool _CanBuyFreeByTicket()
	{
		return fcUIUtil.CanBuyFreeByTicketItem(_itemData) != null;
	}

	/// <summary>
	/// Refills the record to buyCount with the cooldown set to now, right away if no uses are left,
	/// otherwise only once _reset_dateTime has passed. The record is changed in place, and the byte
	/// cast keeps the low 8 bits of buyCount.
	/// </summary>
	public void ResetFreeProductInfo(ShopFreeProductInfo shopFreeProductInfo, int buyCount)
	{
		if (shopFreeProductInfo._remain_cnt == 0) {
			shopFreeProductInfo._cool_dateTime = DateTime.Now;
			shopFreeProductInfo._remain_cnt = (byte)buyCount;
		}
		else {
			TimeSpan freeBuyRemainTime = TimeSpan.MinValue;
			freeBuyRemainTime = shopFreeProductInfo._reset_dateTime - DateTime.Now;
			if (freeBuyRemainTime.TotalSeconds <= 0.0f) {
				shopFreeProductInfo._cool_dateTime = DateTime.Now;
				shopFreeProductInfo._remain_cnt = (byte)buyCount;
			}
		}		
	}

	/// <summary>
	/// 고정상품 구입 가능상태 갱신
	/// </summary>
	private IEnumerator _UpdateFixedBuyItemStatus(bool delay = false)
	{
		if(_itemData._product_type == ProductType.Carat)
			yield break;
		
		yield return null;
		fcDataInfoShop shop = _itemData as fcDataInfoShop;

		if (fcUI_MainSlidePanelView.instance && fcUI_MainSlidePanelView.instance.focusPanelIndex == 3)
		{
			//  고정상품 체크.

			ShopFixedHeroProductInfo fixedHeroInfo = fcSingleton<fcPlayerInfo>.Instance.GetShopFixedHeroProductInfo(shop._key);
			if (fixedHeroInfo != null)
			{
				bool soldOut = fixedHeroInfo._remain_cnt == 0;
				fcDataInfoHero heroData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>(fixedHeroInfo._hero_key, fcE_DATAINFO_TYPE.Hero);
				HeroInfo hero_info = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfoByKey(fixedHeroInfo._hero_key);

				if (_scHeroDragInfo)
				{
					if (hero_info != null)
					{
						_scHeroDragInfo.SetData(hero_info, false, false, false, true);
					}
					else
					{
						_scHeroDragInfo.SetData_Async(heroData._key, false, 0);
					}

					if (soldOut) {
						_scHeroDragInfo.SetGrayScale(true);
						_scHeroDragInfo.DestroyEffect();
						_DisableEffect();
					}
					else
					{
						_scHeroDragInfo.SetGrayScale(false);
					}
				}

				if (_simpleDescription)
				{
					_simpleDescription.text = heroData._name;
				}

				// Owned heroes use getCostValue and others use costValue; the remaining-count
				// surcharge is added on top. For example, base 100 plus a surcharge of 20 shows
				// 120.
				int baseCost = hero_info == null ? shop.costValue : shop.getCostValue;
				int total_cost = baseCost + fcUIUtil.ComputeFixedHeroBuyCost(shop.fixedHeroRarity, fixedHeroInfo._remain_cnt);
				_UpdateCostValue(shop.costType, total_cost);

				fcUIUtil.SetActive(_goNotOwned, (hero_info == null));
				fcUIUtil.SetActive(_goSoldOut, soldOut);

				// With delay true, this checks the captured HeroInfo's card_cnt every 0.1 s and
				// reloads the card once, after the first change.
				if (delay == true)
				{
					int CurrentHeroCardCount = (hero_info == null) ? 0 : hero_info.card_cnt;
					while (true)
					{
						int count = (hero_info == null) ? 0 : hero_info.card_cnt;
						if (CurrentHeroCardCount != count)
						{
							if (hero_info != null)
							{
								_scHeroDragInfo.SetData(hero_info, false, false, false, true);
							}
							else
							{
								_scHeroDragInfo.SetData_Async(heroData._key, false, 0);
							}
							break;
						}

						yield return new WaitForSeconds(0.1f);
					}

				}
			}
		}
	}

	/// <summary>
	/// Unlocked items get their effect back, and locked items get the lock overlay with effects
	/// off.
	/// </summary>
	private void _UpdateUnlockLevel()
	{
		if(_itemData._product_type == ProductType.Carat)
			return;

		fcDataInfoShop shopinfo = _itemData as fcDataInfoShop;
		if (_itemData != null && fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.level >= shopinfo.unLockLevel)
		{
			fcUIUtil.SetActive(_goLockStatus, false);

			// unlock시 이펙트 출력
			SetEffect();
		}
		else
		{
			fcUIUtil.SetActive(_goLockStatus, true);

			// lock시 이펙트 off
			_DisableEffect();
		}
	}

	/// <summary>
	/// Clicks on locked items are ignored. The popup gets the current description text and the
	/// sold-out flag as shown in the hierarchy.
	/// </summary>
	private void _ItemBuy()
	{
		if (!_IsEnableBuyItem())
			return;

		fcUI_Shop.instance.ShowBuyPopup(_itemData, _simpleDescription.text, _goSoldOut.activeInHierarchy);
	}

	/// <summary>
	/// 사용자 레벨로 최소 레벨을 체크해서 return
	/// </summary>
	private bool _IsEnableBuyItem()
	{
		if (_itemData == null)
			return false;

		int minLevel = 0;
		fcDataInfoCashShop cashitem = _itemData as fcDataInfoCashShop;
		if (cashitem == null)
		{
			fcDataInfoShop shopinfo = _itemData as fcDataInfoShop;
			minLevel = shopinfo.unLockLevel;
		}
		else
		{
			minLevel = cashitem._unlockLevel;
		}

		return fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.level >= minLevel;
	}

	#endregion

	#region Events
	/// <summary>
	/// Updates for another product still make a FixedHero tile re-run its status with delay true,
	/// so the hero card picks up card-count changes; other tiles ignore them.
	/// </summary>
	private void _OnNotifyItemUpdate( fcSyncSendinfo_ShopItemUpdate sendinfo )
	{
		// item 갱신
		if (_itemData._key != sendinfo._protectKey)
		{
			if (_itemData._product_type == ProductType.FixedHero)
			{
				_ShopStartCoroutine(CoroutineType.FixedBuyItemStatus, true);
			}
			return;
		}

		fcDataInfoCashShop cashData = _itemData as fcDataInfoCashShop;
		// The cash path needs both the message flag and cash data; otherwise the normal refresh
		// runs, which does nothing for data that isn't fcDataInfoShop.
		if (sendinfo._iscashProduct && cashData != null)
		{
			_CashItemUpdate(sendinfo._subType);
			_UpdateCostValue(CostType.Cash, fcSingleton<fcPurchaseManager>.Instance.GetPrice(cashData));
		}
		else
		{
			if (_itemData._product_type == ProductType.FixedHero)
			{
				_ShopStartCoroutine(CoroutineType.FixedBuyItemStatus, true);
			}

			fcDataInfoShop shopinfo = _itemData as fcDataInfoShop;
			if( shopinfo != null && shopinfo.isFreeProduct && shopinfo.freeBuyCount > 0 )
			{
				_ShopStartCoroutine(CoroutineType.FreeBuyItemStatus);
			}
			_NormalItemUpdate(sendinfo._subType);
			_NormalUpdateCostValue();
		}
		// Runs after the sold-out state may have changed, so the grayscale matches.
		_SoldOutObjectControl();
	}

	/// <summary>
	/// 팔린 상품인지 체크
	/// </summary>
	/// <returns>팔리지 않은 상품이면 true , 팔린상품이면 false</returns>
	private bool _CheckBuyItem()
	{
		// Returns true while the product is not shown as sold out.
		return _goSoldOut.activeInHierarchy == false;
	}
	#endregion

	/// <summary>
	/// JewelProduct makes _NormalItemUpdate refresh only the jewel sold-out flag; None runs the
	/// daily-limit check.
	/// </summary>
	public enum fcE_Sub_Type
	{
		None = 0,
		JewelProduct,
		Count
	}

	/// <summary>
	/// Only ever turns sold-out on; clearing it is left to SetData. Basic and Account_Pension
	/// change nothing; the other types set sold-out, the timer or the description from the player's
	/// purchase records.
	/// </summary>
	private void _CashItemUpdate(fcE_Sub_Type subtype)
	{
		fcDataInfoCashShop cashitemData = _itemData as fcDataInfoCashShop;
		if (cashitemData == null)
		{
			return;
		}

		switch (cashitemData._cashProductType)
		{

			case fcE_CashProductType.Basic:
				break;

			// 성장추격 패키지
			case fcE_CashProductType.Account_Growth:
				{
					CashShopAccountGrowthInfo catchubInfo = fcSingleton<fcPlayerInfo>.Instance.GetCashShopAccountGrowthInfo();
					if (catchubInfo != null)
					{
						_goSoldOut.SetActive(true);
					}
				}
				break;

			case fcE_CashProductType.Account_Pension:
				break;

			//term (유료 구입제한 상품)
			case fcE_CashProductType.Term:
				_goTime.SetActive(true);
				_txtTime.text = fcSingleton<fcGameText>.Instance.GetText("UI_Shop_ItemExpression_2");
				{
					CashShopTermInfo info = fcSingleton<fcPlayerInfo>.Instance.GetCashShopTermInfo(_itemData._key);
					if (info != null)
					{
						if (info._buy_cnt >= cashitemData._buycount)
						{
							_goSoldOut.SetActive(true);
							_ShopStartCoroutine(CoroutineType.CashTermTime);
						}
						else
						{
							// 구매제한 갯수 텍스트
							_simpleDescription.text = string.Format("{0} / {1}", (cashitemData._buycount - info._buy_cnt), cashitemData._buycount);
						}
					}
					else
					{
						_simpleDescription.text = string.Format("{0} / {1}", cashitemData._buycount, cashitemData._buycount);
					}
				}
				break;

			// A pension record means it was bought, so the tile is sold out. With daily rewards
			// left it shows remaining/total, for example 7 of 30 received gives "23 / 30"; with
			// none left it counts down to expiry.
			case fcE_CashProductType.Term_Pension:
				{
					CashShopTermPensionInfo info = fcSingleton<fcPlayerInfo>.Instance.GetCashShopTermPentionInfo(_itemData._key);
					if (info != null)
					{
						_goSoldOut.SetActive(true);
						_goTime.SetActive(true);

						// 수령가능 횟수가 남아 있으면
						if ((cashitemData._dailyRewardCount - info._reward_cnt) > 0)
						{
							// 수령가능 횟수 남은 시간
							_txtTime.text = fcSingleton<fcGameText>.Instance.GetText("UI_Shop_ItemExpression_3");

							_simpleDescription.text = string.Format("{0} / {1}", (cashitemData._dailyRewardCount - info._reward_cnt), cashitemData._dailyRewardCount);
						}
						else
						{
							_ShopStartCoroutine(CoroutineType.CashTermPensionTime);
						}
					}
				}
				break;

			// Finds the event-dungeon costume by cash shop key. If the hero already owns that
			// costume, the countdown stops and the tile is sold out; otherwise it counts down to
			// the event's end.
			case fcE_CashProductType.Costume:
				{
					 _simpleDescription.text = string.Empty;

					// 이벤트 전용	코스튬 
					fcCostumeShopInfo eventDungeonCostume = fcSingleton<fcPlayerInfo>.Instance.p_LstCurrentEventDungeonCostume.Find(x => x._dataCostumeShop._cashShopKey == cashitemData._key);
					// 코스튬 구입이력 있으면 sold out 표시
					if (eventDungeonCostume != null && fcSingleton<fcPlayerInfo>.Instance.GetHeroOwnCostumeInfo(eventDungeonCostume._dataCostumeShop._characterkey, eventDungeonCostume._dataCostumeShop._costumeKey) != null)
					{
						if (_lstCoroutine[(int)CoroutineType.CashCostume] != null)
						{
							StopCoroutine(_lstCoroutine[(int)CoroutineType.CashCostume]);
							_lstCoroutine[(int)CoroutineType.CashCostume] = null;
						}

						_goTime.SetActive(false);
						_goSoldOut.SetActive(true);

						_simpleDescription.text = fcSingleton<fcGameText>.Instance.GetText("UI_RewardPopupReason_CashShop");
					}
					else
					{
						_ShopStartCoroutine(CoroutineType.CashCostume);
					}
				}
				break;
		}
	}

	/// <summary>
	/// Daily limits apply only when dailyCount_num &gt; 0. With a limit of 5 and 5 bought, 5 - 5 =
	/// 0 marks sold out and starts the reset countdown; with 2 bought it shows "3 / 5". The
	/// grayscale is applied right away, before the countdown starts.
	/// </summary>
	private void _NormalItemUpdate(fcE_Sub_Type subtype)
	{
		fcDataInfoShop shopData = _itemData as fcDataInfoShop;
		if (shopData == null)
		{
			return;
		}

		if (subtype == fcE_Sub_Type.JewelProduct)
		{
			var jewel_shop_info = fcSingleton<fcPlayerInfo>.Instance.GetJewelShopProduct(_itemData._key);
			if (jewel_shop_info != null)
			{
				_goSoldOut.SetActive(jewel_shop_info._is_sold_out);
			}

			return;
		}

		// 일일 구입 제한.
		ShopTermInfo shopTermInfo = fcSingleton<fcPlayerInfo>.Instance.GetShopTermInfo(_itemData._key);
		if (shopData.dailyCount_num > 0)
		{
			_goTime.SetActive(true);

			if (shopTermInfo != null)
			{
				_goSoldOut.SetActive((shopData.dailyCount_num - shopTermInfo._buy_cnt) <= 0);
			}
			else
			{
				_goSoldOut.SetActive(false);
			}

			_SoldOutObjectControl();
			if (_goSoldOut.activeSelf)
			{
				_ShopStartCoroutine(CoroutineType.TermTime);
			}
			else
			{
				_txtTime.text = fcSingleton<fcGameText>.Instance.GetText("UI_Shop_ItemExpression_1");
				string valueString = string.Empty;
				if (shopTermInfo == null)
				{
					valueString = string.Format("{0} / {1}", shopData.dailyCount_num, shopData.dailyCount_num);
				}
				else
				{
					valueString = string.Format("{0} / {1}", (shopData.dailyCount_num - shopTermInfo._buy_cnt), shopData.dailyCount_num);
				}

				_simpleDescription.text = valueString;
			}
		}
	}

	/// <summary>
	/// A fixed hero's price here has no remaining-count surcharge; _UpdateFixedBuyItemStatus adds
	/// that. Jewel prices come from the rarity cost table, and a rarity missing from the table
	/// leaves the old price on screen.
	/// </summary>
	private void _NormalUpdateCostValue()
	{
		fcDataInfoShop shopData = _itemData as fcDataInfoShop;
		if (shopData == null)
		{
			return;
		}

		// 영웅, 가격 표시.
		if (_itemData._product_type == ProductType.FixedHero)
		{
			ShopFixedHeroProductInfo productinfo = fcSingleton<fcPlayerInfo>.Instance.GetShopFixedHeroProductInfo(_itemData._key);
			if (productinfo != null)
			{
				HeroInfo herocount = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfoByKey(productinfo._hero_key);
				_UpdateCostValue(shopData.costType, herocount == null ? shopData.costValue : shopData.getCostValue);
			}
			else
			{
				_UpdateCostValue(shopData.costType, shopData.costValue);
			}
		}
		else if (_itemData._product_type == ProductType.Jewel)
		{
			var jewel_shop_info = fcSingleton<fcPlayerInfo>.Instance.GetJewelShopProduct(_itemData._key);
			if (jewel_shop_info != null)
			{
				int cost = 0;
				if (fcSingleton<fcDataManager>.Instance._other_data.p_JewelShopInfo._dicCost.TryGetValue((int)jewel_shop_info._rarity, out cost))
				{
					_UpdateCostValue(shopData.costType, cost);
				}
			}
		}
		else
		{
			_UpdateCostValue(shopData.costType, shopData.costValue);
		}
	}
	#region Coroutine

	/// <summary>
	/// Refreshes the remaining time each second. The expiry check uses the value read before the
	/// wait, so the zero or negative time stays visible for one more second before the record is
	/// removed and the cash state is redrawn.
	/// </summary>
	private IEnumerator _ShopCashTermPensionTimeUpdate()
	{
		CashShopTermPensionInfo cashshopTermInfo = fcSingleton<fcPlayerInfo>.Instance.GetCashShopTermPentionInfo(_itemData._key);
		DateTime expireTime = cashshopTermInfo._expireDateTime;

		// 상품 유지 시간을 출력.
		_txtTime.text = fcSingleton<fcGameText>.Instance.GetText("UI_Shop_ItemExpression_4");

		yield return null;

		while (true)
		{
			TimeSpan remain = expireTime - DateTime.Now;

			// 남은시간 텍스트
			_simpleDescription.text = fcSingleton<fcGameText>.Instance.GetTimeStringMulti(remain, true);

			//1초씩 체크
			yield return new WaitForSeconds(1.0f);

			//하루가 지나면
			if (remain.TotalSeconds <= 0.0f)
			{
				fcSingleton<fcPlayerInfo>.Instance.RemoveCashShopTermPentionInfo(_itemData._key);
				_CashItemUpdate(fcE_Sub_Type.None);
				yield break;
			}
		}
	}

	/// <summary>
	/// Same countdown as the pension one, for a limited cash purchase; when it ends, the term
	/// record is removed and the cash state is redrawn.
	/// </summary>
	private IEnumerator _ShopCashTermTimeUpdate()
	{
		CashShopTermInfo cashshopTermInfo = fcSingleton<fcPlayerInfo>.Instance.GetCashShopTermInfo(_itemData._key);
		DateTime expireTime = cashshopTermInfo._expireDateTime;

		// 상품 유지 시간을 출력.
		_txtTime.text = fcSingleton<fcGameText>.Instance.GetText("UI_Shop_ItemExpression_4");

		yield return null;
		while (true)
		{
			TimeSpan remain = expireTime - DateTime.Now;
			// 남은시간 텍스트
			_simpleDescription.text = fcSingleton<fcGameText>.Instance.GetTimeStringMulti(remain, true);

			//1초씩 체크
			yield return new WaitForSeconds(1.0f);
			//하루가 지나면
			if (remain.TotalSeconds <= 0.0f)
			{
				fcSingleton<fcPlayerInfo>.Instance.RemoveCashShopTermInfo(_itemData._key);
				_CashItemUpdate(fcE_Sub_Type.None);
				yield break;
			}
		}
	}

	/// <summary>
	/// Counts down to the daily-limit reset, then removes the term record so _NormalItemUpdate sees
	/// no purchases and shows the full limit again.
	/// </summary>
	private IEnumerator _ShopTermTimeUpdate()
	{
		ShopTermInfo shopTermInfo = fcSingleton<fcPlayerInfo>.Instance.GetShopTermInfo(_itemData._key);
		DateTime expireTime = shopTermInfo._expireDateTime;

		// 상품 유지 시간을 출력.
		_txtTime.text = fcSingleton<fcGameText>.Instance.GetText("UI_Shop_ItemExpression_4");
		yield return null;
		while (true)
		{
			TimeSpan remain = expireTime - DateTime.Now;

			// 남은시간 텍스트
			_simpleDescription.text = fcSingleton<fcGameText>.Instance.GetTimeStringMulti(remain, true);

			//1초씩 체크
			yield return new WaitForSeconds(1.0f);

			//초기화 시간 체크
			if (remain.TotalSeconds <= 0.0f)
			{
				fcSingleton<fcPlayerInfo>.Instance.RemoveShopTermInfo(_itemData._key);
				_NormalItemUpdate(fcE_Sub_Type.None);

				yield break;
			}
		}
	}

	/// <summary>
	/// Finds the costume, then its event by event number, and counts down to the event's end. The
	/// loop has no exit: after the end time it asks the shop for a costume refresh once every
	/// second until the slot is restarted or the coroutine stops.
	/// </summary>
	private IEnumerator _ShopCostumeUpdate()
	{
		fcCostumeShopInfo eventdungeonCostumeInfo = fcSingleton<fcPlayerInfo>.Instance.p_LstCurrentEventDungeonCostume.Find(co => co._dataCostumeShop._cashShopKey == _itemData._key);
		EventDungeonInfo eventdungeonInfo = fcSingleton<fcPlayerInfo>.Instance.p_lstEventDungeon.Find(x => x._event_no == eventdungeonCostumeInfo._event_no);

		DateTime expireTime = eventdungeonInfo._event_end_time;

		_goTime.SetActive(true);
		_txtTime.text = fcSingleton<fcGameText>.Instance.GetText("UI_RegionBoss_Remain_Time_Lable");

		yield return null;
		while (true)
		{
			TimeSpan remain = expireTime - DateTime.Now;

			// 남은시간 텍스트
			_simpleDescription.text = fcSingleton<fcGameText>.Instance.GetTimeStringMulti(remain, true);

			if (remain.TotalSeconds <= 0.0f)
			{
				fcUI_Shop.instance.SendEventCostumeRefresh();
			}

			//1초씩 체크
			yield return new WaitForSeconds(1.0f);
		}
	}

	///////////////////////////////////////////////////////////////
	// Coroutine 분리.

	private void _ShopStartCoroutine(CoroutineType type, object obj = default(object))
	{
		if (_lstCoroutine.Length > (int)type && _lstCoroutine[(int)type] != null)
		{
			StopCoroutine(_lstCoroutine[(int)type]);
			_lstCoroutine[(int)type] = null;
		}

		if (IsActive == false) return;

		IEnumerator newCo = null;
		switch (type)
		{
			case CoroutineType.CashTermPensionTime:
				newCo = _ShopCashTermPensionTimeUpdate();
				break;
			case CoroutineType.CashTermTime:
				newCo = _ShopCashTermTimeUpdate();
				break;
			case CoroutineType.TermTime:
				newCo = _ShopTermTimeUpdate();
				break;
			case CoroutineType.FreeBuyItemReset:
				newCo = _UpdateFreeBuyItemReset();
				break;
			case CoroutineType.FreeBuyItemStatus:
				newCo = _UpdateFreeBuyItemStatus();
				break;
			case CoroutineType.FixedBuyItemStatus:
				newCo = _UpdateFixedBuyItemStatus((bool)obj);
				break;
			case CoroutineType.CashCostume:
				newCo = _ShopCostumeUpdate();
				break;

			default:
				break;
		}
		
		if (newCo != null) 
		{
			_lstCoroutine[(int)type] = StartCoroutine(newCo);
		}
	}
	#endregion

	/// <summary>
	/// Needs both tag components to be assigned. Non-shop data hides the tag, and shop data shows
	/// it only when eventTagText is not empty.
	/// </summary>
	private void _CheckEventTag()
	{
		if (_imgEventTag == null || _txtEventTag == null)
		{
			return;
		}

		fcDataInfoShop fcShopData = _itemData as fcDataInfoShop;
		if (fcShopData == null)
		{
			_imgEventTag.gameObject.SetActive(false);
			_txtEventTag.gameObject.SetActive(false);
			return;
		}

		bool enable = fcShopData.eventTagText != string.Empty;

		_txtEventTag.text = fcShopData.eventTagText;
		_imgEventTag.gameObject.SetActive(enable);
		_txtEventTag.gameObject.SetActive(enable);
	}

	/// <summary>
	/// Same rule as the event tag, for the simple-description text and its cancel image.
	/// </summary>
	private void _CheckEventDesc()
	{
		if (_txtEventTagSimpleDesc == null || _imgEventTagSimple_cancel == null)
		{
			return;
		}

		fcDataInfoShop fcShopData = _itemData as fcDataInfoShop;
		if (fcShopData == null)
		{
			_txtEventTagSimpleDesc.gameObject.SetActive(false);
			_imgEventTagSimple_cancel.gameObject.SetActive(false);
			return;
		}

		bool enable = fcShopData.eventTagSimpleDesc != string.Empty;

		_txtEventTagSimpleDesc.text = fcShopData.eventTagSimpleDesc;
		_txtEventTagSimpleDesc.gameObject.SetActive(enable);
		_imgEventTagSimple_cancel.gameObject.SetActive(enable);
	}
}

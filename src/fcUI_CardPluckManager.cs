/*
 * Plays the card-draw reveal popup for heroes gained by purchase or reward. Callers queue
 * TransplantInfo entries with AddCardPluckInfo and then call ShowCardPluck. ShowCardPluck picks a
 * play state from the entry count, fills the views through SetData, opens the popup through Show
 * and clears the queue. Playback always starts with the solo view's ReadyAnimation. Later states
 * come from _BindFunction messages and from the views themselves, which use CheckNextStepPlay and
 * PlayNextAnimationStep to move the four royal views forward together. Closing sends any pending
 * content reward either to the reward list popup or to the story book.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using System.Linq;
using DG.Tweening;

public class fcUI_CardPluckManager : fcUI_PopupBase
{
	//==============================================================================
	//
	//							< 카드 뽑기 UI 관리자>
	//
	//==============================================================================    

	public enum fcE_Sub_Type // 서브 타입
	{
		ClearList = 0,
		ClickExit,
		ActiveSkipAnimation,
		ActiveEnableTouch,
		SetCurrentCardPluckState,
		SetCardPluckState,
		UpdateTenMultiScrollSize,
		PlayAnimationJackPotText,
	};

	public enum GachaType
	{
		Solo = 0,
		Four_Multi,
		Ten_Multi,
		Count,
	}

	/// <summary>
	/// The SetCardPluckState message casts an integer to this enum, and Count serves as "no state
	/// chosen yet" for _curCardPluckType.
	/// </summary>
	public enum CardPluckState
	{
		ReadyAnimation = 0,
		Solo_Play,
		FourMulti_Play,
		TenMulti_Play,
		CompleteAnimation,
		Count,
	}

	//--------------------------------------------------------------------------------------
	// 인스턴스
	public override fcE_UI_Type p_ui_type { get { return fcE_UI_Type.Popup_Shop_List_CardPluck; } }

	static fcUI_CardPluckManager _instance = null;
	/// <summary>
	/// Lazily asks the UI manager to build the popup. The getter returns whatever _instance holds
	/// after that call, and it is only non-null once the new popup's OnAwake has run.
	/// </summary>
	public static fcUI_CardPluckManager instance
	{
		get
		{
			if(_instance == null)
			{
				fcSingleton<fcUIManager>.Instance.CreateCardPluckPopup();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Size of the pending queue. It drops back to 0 once ShowCardPluck has consumed the entries.
	/// </summary>
	public int p_transplantCount
	{
		get { return _transplantInfo.Count; }
	}

	public GachaType gachaType
	{
		get
		{
			return _gachaType;
		}
	}

	public bool isRoyalCardPluck
	{
		get
		{
			return _isRoyalCardPluck;
		}
	}

	[SerializeField]
	private GameObject _goTouchText;

	[SerializeField]
	private fcUIButton _btnViewAll;

	[SerializeField]
	private fcUIButton _btnRepurchase;

	[SerializeField]
	private Image _imgRepurchase; //hero money

	[SerializeField]
	private Text _txtRepuerchase;

	[SerializeField]
	private Text _txtRepuerchase_Free;

	[SerializeField]
	private fcUIButton _btnConfirm;

	[SerializeField]
	private RectTransform _confirmPosition_Purchase;

	[SerializeField]
	private RectTransform _confirmPosition_NonPurchase;

	[SerializeField]
	private GameObject _goSoloPosition;

	[SerializeField]
	private GameObject _goRoyalPosition;

	[SerializeField]
	private fcUI_CardPluck_TenMulti _cardPluckTenMulti;
	
	[SerializeField]
	private fcUI_CardPluck_JackPotAnimation _jokerAnimation;

	[SerializeField]
	private fcUIButton _btnAnimationSkip;

	/// <summary>
	/// Always shows the highest-rarity card, and it is the card opened first in every mode.
	/// </summary>
	private fcUI_CardPluckView _cardPluckViewSolo;
	/// <summary>
	/// One view per child of _goRoyalPosition, filled in order by index during four-card play.
	/// </summary>
	private List<fcUI_CardPluckView> _lstcardPluckViewRoyal = new List<fcUI_CardPluckView>();
	/// <summary>
	/// Pending draw results, filled by AddCardPluckInfo and cleared by ShowCardPluck.
	/// GetCardPluckInfos hands out this same list, not a copy.
	/// </summary>
	private List<TransplantInfo> _transplantInfo = new List<TransplantInfo>();
	
	/// <summary>
	/// Max means no reward source. _CloseWindow resets it to Max so a later draw does not reuse an
	/// old reward.
	/// </summary>
	private ContentsRewardType _contentsRewardType = ContentsRewardType.Max;
	private GachaType _gachaType = GachaType.Count;
	private CardPluckState _curCardPluckType = CardPluckState.Count;

	/// <summary>
	/// Shop entry used for repurchase. It stays null for rewards and for non-hero products, which
	/// leaves the repurchase button non-interactive.
	/// </summary>
	private fcDataInfoShop _shopDataCardPluck = null;

	private bool _isRoyalCardPluck = false;
	private bool _isFirstStart = false;
	private bool _isPurchase = false;

	/// <summary>
	/// Once set, it is pushed to every view by SetSkipAnimation. SetData clears it for each new
	/// draw.
	/// </summary>
	bool _isAnimationSkip = false;
	/// <summary>
	/// True only for a reward of exactly one card; _CloseWindow then routes to the story book.
	/// </summary>
	private bool _isRewardShowHeroAnimation = false;

	// override 함수
	//
	protected override void OnAwake()
	{
		base.OnAwake ();
		_instance = this;

		//ouside popup click off
		fcUIButton ctrl = fcUIUtil.FindComponent<fcUIButton>(gameObject, "CoverImage");
		if((bool)ctrl)
		{
			ctrl.soundNamePressRelease = string.Empty;
		}

		if((bool)_goSoloPosition)
		{
			GameObject goCurObject = null;
			// Builds the solo view once, under its anchor object.
			fcUIUtil.CreateUIInstanceObject(out goCurObject, fcResourceManager.LoadPrefab(AssetName.Prefab.CARD_PLUCKVIEW, fcE_Preload_Type.None, true), _goSoloPosition);
			_cardPluckViewSolo = goCurObject.GetComponent<fcUI_CardPluckView>();
		}

		// The number of children under the royal anchor sets how many four-card views exist; each
		// one is instantiated at double size.
		Transform parentTF = _goRoyalPosition.transform;
		for(int i = 0; i < parentTF.childCount; ++i)
		{
			GameObject goParent = parentTF.GetChild(i).gameObject;
			
			GameObject goCurObject = null;
			fcUIUtil.CreateUIInstanceObject(out goCurObject, fcResourceManager.LoadPrefab(AssetName.Prefab.CARD_PLUCKVIEW, fcE_Preload_Type.None, true), goParent);

			fcUI_CardPluckView cardpluckView = goCurObject.GetComponent<fcUI_CardPluckView>();
			if((bool)cardpluckView)
			{
				_lstcardPluckViewRoyal.Add(cardpluckView);
				cardpluckView.InitCardSize(2.0f);
			}
		}

		// Buttons are wired once here and start hidden. ResetData hides them again before each
		// showing.
		if((bool)_btnViewAll)
		{
			_btnViewAll.onClick.AddListener(OnHandle_All_CardOpen);
			fcUIUtil.SetActive(_btnViewAll.gameObject, false);
			fcUIUtil.SetGameTextToChild(_btnViewAll.gameObject, "Text", "UI_CardPluck_AllShow");
		}

		if((bool)_goTouchText)
		{
			fcUIUtil.SetGameTextToChild(_goTouchText, "Text", "UI_CardPluck_TouchScreen");
		}

		if((bool)_btnRepurchase)
		{
			_btnRepurchase.onClick.AddListener(OnHandle_Repurchase);
			fcUIUtil.SetGameTextToChild(_btnRepurchase.gameObject, "Text", "UI_CardPluck_Repurchase");
			_btnRepurchase.SetActive(false);
		}

		if((bool)_btnConfirm)
		{
			_btnConfirm.onClick.AddListener(_CloseWindow);
			fcUIUtil.SetGameTextToChild(_btnConfirm.gameObject, "Text", "UI_CardPluck_Confirm");
			_btnConfirm.SetActive(false);
		}

		if((bool)_btnAnimationSkip)
		{
			_btnAnimationSkip.onClick.AddListener(OnHandle_PlaySkipAnimation);
			fcUIUtil.SetGameTextToChild(_btnAnimationSkip.gameObject, "Text", "UI_StarGate_Skip");
		}

		fcSingleton<fcEffectManager>.Instance.PreloadAsset_CardPluck();
	}

	protected override void OnStart()
	{
		_isFirstStart = true;
	}

	protected override void _OnDestroy()
	{
		_instance = null;
	}
	//

	//
	// interface

	public void SetData( 
		int item_key,
		List<TransplantInfo> lstTransplantInfo,
		bool isPurchase
	)
	{
		// An empty list changes nothing, including the shop data and the skip flag.
		if(lstTransplantInfo.Count == 0)
			return;

		// Royal mode needs a purchase with more than one card. A reward of four cards therefore
		// still uses the non-royal checks.
		_isRoyalCardPluck = (isPurchase && lstTransplantInfo.Count > 1) ? true : false ;
		
		_shopDataCardPluck = null;
		_isAnimationSkip = false;
		if((bool)_jokerAnimation)_jokerAnimation.Clear();

		// Reads _curCardPluckType, so ShowCardPluck must set it first. In solo play the solo card
		// runs to ShowResult; in the other modes its limit is ShowHero, because the group views
		// show the results.
		_cardPluckViewSolo.cardPluck.SetAnimationStepLimit(_curCardPluckType == CardPluckState.Solo_Play ? fcUI_CardPluck.CardPluckAnimationStep.ShowResult : fcUI_CardPluck.CardPluckAnimationStep.ShowHero);
		// 상점 아이템 정보
		if(isPurchase && isPurchase && item_key != 0)
		{
			//shop key
			_shopDataCardPluck = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoShop>(item_key, fcE_DATAINFO_TYPE.Shop);
			// Only hero product types keep the shop entry for repurchase.
			if(_shopDataCardPluck != null)
			{
				if(_shopDataCardPluck._product_type != ProductType.Hero
					&& _shopDataCardPluck._product_type != ProductType.Hero_List
					&& _shopDataCardPluck._product_type != ProductType.Hero_List_10
					&& _shopDataCardPluck._product_type != ProductType.FixedHero)
					_shopDataCardPluck = null;
			}
		}
	
		// Keeps the first index with the strictly highest rarity, going by enum order. For
		// example, rarities Common, Rare, Rare give index 1.
		int mostHeroRarity_Index = 0;
		HERO_RARITY_TYPE heroRarity_Type = HERO_RARITY_TYPE.Common;
		
		int first_jackpot = 0;
		int second_jackpot = 0;
		
		//wholePool 일 때 가장 높은 레어도를 뽑기
		for(int i = 0; i < lstTransplantInfo.Count; i++)
		{
			fcDataInfoHero dataInfoHero = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>(lstTransplantInfo[i]._heroInfo.hero_key, fcE_DATAINFO_TYPE.Hero);
			if(heroRarity_Type < dataInfoHero._heroRarity)
			{
				heroRarity_Type = dataInfoHero._heroRarity;
				mostHeroRarity_Index = i;
			}

			// For each jackpot count the last non-zero value wins. For example, first-jackpot
			// counts 0, 2, 3 give 3.
			if(lstTransplantInfo[i]._first_jackpot_card_ctn > 0)
			{
				first_jackpot = lstTransplantInfo[i]._first_jackpot_card_ctn;
			}

			if(lstTransplantInfo[i]._second_jackpot_card_ctn > 0)
			{
				second_jackpot = lstTransplantInfo[i]._second_jackpot_card_ctn;
			}
		}

		// Solo_Play needs no extra setup here; the solo view is filled after the switch for every
		// state.
		switch(_curCardPluckType)
		{
		case CardPluckState.FourMulti_Play:
		{
			for(int i = 0; i < _lstcardPluckViewRoyal.Count; ++i)
			{
				fcUI_CardPluckView cardpluckView = _lstcardPluckViewRoyal[i];
				if(lstTransplantInfo.Count > i)
				{			
					cardpluckView.SetData(lstTransplantInfo[i], i, _isRoyalCardPluck, isPurchase, _isAnimationSkip);
				}
			}

			if((bool)_jokerAnimation)
			{
				// Runs when any entry has a jackpot, but the count passed is the sum of the
				// top-rarity entry's own two counts.
				if(first_jackpot > 0 || second_jackpot > 0) _jokerAnimation.SetData(lstTransplantInfo[mostHeroRarity_Index], lstTransplantInfo[mostHeroRarity_Index]._first_jackpot_card_ctn + lstTransplantInfo[mostHeroRarity_Index]._second_jackpot_card_ctn);
			}
		}
		break;
		case CardPluckState.TenMulti_Play:
		{
			if((bool)_cardPluckTenMulti)
			{
				_cardPluckTenMulti.SetData(lstTransplantInfo);
			}
		}
		break;
		}

		// Combines the top-rarity entry with the jackpot counts gathered above, at index 0 and as
		// non-royal.
		_cardPluckViewSolo.SetData (new TransplantInfo(lstTransplantInfo[mostHeroRarity_Index], first_jackpot, second_jackpot), 0, false, isPurchase, _isAnimationSkip);
	}

	public void Show(bool isPurchase)
	{
		_isPurchase = isPurchase;

		fcUI_PlayerStatus.instance.CloseHeroAddCardStatus();

		// This must run before the queue is cleared, because it reads the entry count still held
		// in _transplantInfo.
		_isRewardShowHeroAnimation = !_isPurchase && _transplantInfo.Count == 1;

		// Rewards of several cards skip the animation and close at once, so _CloseWindow can open
		// the reward list popup.
		if(!_isPurchase && _transplantInfo.Count > 1)
		{
			_CloseWindow();
		}
		else
		{
			// Background music switches only when the popup is not already open, so a repurchase
			// from the open popup keeps the current track.
			if(!IsActiveSelf)
			{
				fcSingleton<fcSoundManager>.Instance.StopMainSound ();
				fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.SHOP_HERO_HEROPLUCK_BGM, false, 1f, false);
			}

			StartPlayAniation ();
		}
	}

	void ResetData()
	{
		fcUIUtil.SetActive(_goSoloPosition, false);
		fcUIUtil.SetActive(_goRoyalPosition, false);
		fcUIUtil.SetActive(_cardPluckTenMulti, false);

		fcUIUtil.SetActive(_btnRepurchase, false);
		fcUIUtil.SetActive(_btnConfirm, false);

		fcUIUtil.SetActive(_btnViewAll, false);
		fcUIUtil.SetActive(_goTouchText, false);

		if((bool)_btnConfirm)
		{
			// The confirm button moves to the purchase or non-purchase anchor, and only when that
			// anchor is assigned.
			if(_isPurchase && (bool)_confirmPosition_Purchase)
			{
				_btnConfirm.transform.localPosition = _confirmPosition_Purchase.localPosition;
			}
			else if(!_isPurchase && (bool)_confirmPosition_NonPurchase)
			{
				_btnConfirm.transform.localPosition = _confirmPosition_NonPurchase.localPosition;
			}
		}
		
		if(_shopDataCardPluck != null)
		{
			// A usable ticket turns the repurchase label into a free-buy count; otherwise the
			// label shows the cost icon and amount.
			ItemInfo itemInfo = fcUIUtil.CanBuyFreeByTicketItem(_shopDataCardPluck);
			if(itemInfo != null)
			{
				_imgRepurchase.gameObject.SetActive(false);
				_txtRepuerchase.gameObject.SetActive(false);
				_txtRepuerchase_Free.gameObject.SetActive(true);
				if((bool)_txtRepuerchase_Free)
				{
					fcGameText.SetText("UI_ShopItem_FreeBuy_Ticket");
					fcGameText.Replace("{count}", itemInfo._value.ToString());
					_txtRepuerchase_Free.text = fcGameText.p_temp_text;
				}
			}
			else
			{
				_imgRepurchase.gameObject.SetActive(true);
				_txtRepuerchase.gameObject.SetActive(true);
				_txtRepuerchase_Free.gameObject.SetActive(false);
				fcUIUtil.UISpriteAsyncSet(fcUIUtil.GetCostTypeSpriteName(_shopDataCardPluck.costType), _imgRepurchase);
				if((bool)_txtRepuerchase)
				{
					_txtRepuerchase.text = fcUIUtil.ConvertNumberAsciiType(NumberConvertType.Big, _shopDataCardPluck.costValue);
				}
			}
		}
	
		SetSkipAnimationBtn(false);
		SetEnableTouchButton(false);
	}

	void WaitForActiveButton(float DelayTime, Action<bool> call)
	{
		StartCoroutine( WaitForActiveButton_Co( DelayTime, call ) );
	}

	/// <summary>
	/// Invokes the callback with true after the delay, without checking whether the popup state
	/// changed in the meantime.
	/// </summary>
	IEnumerator WaitForActiveButton_Co(float DelayTime, Action<bool> call)
	{
		yield return new WaitForSeconds(DelayTime);

		if(call != null)
		{
			call(true);
		}
	}

	void PlayAnimationState(CardPluckState state)
	{
		switch(state)
		{
		case CardPluckState.ReadyAnimation:
			fcUIUtil.SetActive(_goSoloPosition, true);
			_cardPluckViewSolo.StartAnimation_Ready();
			// After 1.2 s a reward opens its card automatically and offers skip. A purchase shows
			// the touch prompt and waits for a tap instead.
			WaitForActiveButton(1.2f, call => {
				if(call)
				{
					if(!_isPurchase)
					{
						_cardPluckViewSolo.cardPluck.SetBlockRaycast(true);
						OnHandle_All_CardOpen();
						SetSkipAnimationBtn(true);
					}

					SetEnableTouchButton(_isPurchase ? true : false);
				}
			});
		break;
		// The solo view drives its own steps, so nothing starts here.
		case CardPluckState.Solo_Play:
			break;
		case CardPluckState.FourMulti_Play:
			fcUIUtil.SetActive(_goRoyalPosition, true);
			for(int i = 0; i < _lstcardPluckViewRoyal.Count; i++)
			{
				_lstcardPluckViewRoyal[i].StartAnimation_ShowCardFront();
			}
		
			// When skipping, the solo card is hidden at once; otherwise it stays visible for 1 s
			// while the four cards turn face up.
			if(_isAnimationSkip)
			{
				fcUIUtil.SetActive(_goSoloPosition, false);
			}
			else
			{
				WaitForActiveButton(1.0f, call => {
					if(call)
					{
						fcUIUtil.SetActive(_goSoloPosition, false);
					}
				});
			}
			break;
		case CardPluckState.TenMulti_Play:
			fcUIUtil.SetActive(_cardPluckTenMulti, true);
			// The ten-card view is activated first and only starts playing after 0.5 s, with the
			// current skip flag.
			WaitForActiveButton(0.5f, call => {
				if(call)
				{
					if(_cardPluckTenMulti != null)
					{
						fcUIUtil.SetActive(_goSoloPosition, false);
						_cardPluckTenMulti.Show(_isAnimationSkip);
					}
				}
			});
			break;
		case CardPluckState.CompleteAnimation:
			CheckAnimationDone_WithActiveBtn();
			break;
		}
	}

	void StartPlayAniation()
	{
		// The UI opens first, then every element is hidden and reset, then the ready step plays on
		// the solo view.
		base._OpenUI();
			
		ResetData();
		PlayAnimationState(CardPluckState.ReadyAnimation);
	}

	public void SetSkipAnimationBtn(bool active)
	{
		// Once skip has been chosen, the button stays hidden whatever value is passed.
		if(_isAnimationSkip)
		{
			fcUIUtil.SetActive(_btnAnimationSkip, false);
			return;
		}

		fcUIUtil.SetActive(_btnAnimationSkip, active);
	}

	protected override void _CloseWindow()
	{
		fcUI_PlayerStatus.instance.CloseHeroAddCardStatus();

		// Sound is swapped back only if the popup was actually open.
		if(IsActiveSelf)
		{
			fcSingleton<fcSoundManager>.Instance.PlayMainSound ();
			fcSingleton<fcSoundManager>.Instance.RemoveSound(fcE_SOUND_TYPE.SHOP_HERO_HEROPLUCK_BGM, 0.5f);
		}

		fcContentRewardInfo contentsRewardInfo = null;
		if(fcSingleton<fcUIManager>.Instance.GetContentsRewardInfoList(_contentsRewardType, out contentsRewardInfo))
		{
			// A single-card reward goes to the story book. A multi-entry non-purchase reward with
			// a real source keeps its list for the reward popup. Every other case drops the list
			// and opens the story book.
			if(_isRewardShowHeroAnimation && contentsRewardInfo._reward_info_list.Count == 1)
			{
				fcSingleton<fcUIManager>.Instance.RemoveContentsRewardInfoList(_contentsRewardType);
				fcSingleton<fcUIManager>.Instance.OpenCollectNewStoryBook();
			}
			else if(!_isPurchase && _contentsRewardType != ContentsRewardType.Max && contentsRewardInfo._reward_info_list.Count > 1)
			{
				fcSingleton<fcUIManager>.Instance.ShowRewardListPopup(_contentsRewardType);
			}
			else
			{
				fcSingleton<fcUIManager>.Instance.RemoveContentsRewardInfoList(_contentsRewardType);
				fcSingleton<fcUIManager>.Instance.OpenCollectNewStoryBook();
			}
		}
		else
		{
			fcSingleton<fcUIManager>.Instance.OpenCollectNewStoryBook();
		}
		_contentsRewardType = ContentsRewardType.Max;
		
		fcUI_PlayerStatus.instance.SetActiveTopButton(true);
		fcUI_PlayerTooltip.p_instance.CloseTooltip(true);

		base._CloseWindow ();
	}

	void _OnHandle_ClickExit()
	{
		if(!_IsCardPluckAnimationDone())
			return;

		_CloseWindow ();
	}

	bool _IsCardPluckAnimationDone()
	{
		// Without a solo view the check counts as done.
		if(!_isRoyalCardPluck)
		{
			if(_cardPluckViewSolo == null)
				return true;

			return _cardPluckViewSolo.isAnimationDone;
		}
		else
		{
			for(int i = 0; i < _lstcardPluckViewRoyal.Count; ++i)
			{
				fcUI_CardPluckView cardPluck = _lstcardPluckViewRoyal[i];
				// Views that are not enabled for this draw are ignored, so only the cards in use
				// can block closing.
				if(cardPluck.isEnableCardPlcuk && !cardPluck.isAnimationDone)
				{
					return false;
				}
			}
		}
		return true;
	}

	void CheckAnimationDone_WithActiveBtn()
	{
		// In four-card play the buttons wait until every enabled view has reached ShowResult; an
		// earlier call returns without showing anything.
		if(_isRoyalCardPluck && _curCardPluckType != CardPluckState.TenMulti_Play)
		{
			for(int i = 0; i < _lstcardPluckViewRoyal.Count; ++i)
			{
				if(_lstcardPluckViewRoyal[i].isEnableCardPlcuk &&
					_lstcardPluckViewRoyal[i].animationStep != fcUI_CardPluck.CardPluckAnimationStep.ShowResult)
				{
					return;
				}
			}
		}

			if((bool)_btnRepurchase)
			{
				// Repurchase is shown only for purchases and is interactive only when
				// CheckPurchaseBtnInteractive allows it.
				_btnRepurchase.SetActive(_isPurchase);
				if(_isPurchase)
				{
					_btnRepurchase.interactable = CheckPurchaseBtnInteractive(_shopDataCardPluck);
				}
			}

			if((bool)_btnConfirm)
			{
				_btnConfirm.SetActive(true);
			}
	}

	bool CheckPurchaseBtnInteractive(fcDataInfoShop shopData)
	{
		if(shopData == null)
			return false;
	
		ItemInfo itemInfo = fcUIUtil.CanBuyFreeByTicketItem(shopData);
		// A ticket with a positive count makes the button usable whatever the currency balance.
		if(itemInfo != null && itemInfo._value > 0)
		{
			return true;
		}

		switch(shopData.costType)
		{
		case CostType.Gold:
			// The balance is converted to long before it is compared with costValue. Cost types
			// other than gold and carat return false.
			return (long)(ulong)fcSingleton<fcPlayerInfo>.Instance.CurrentGold >= shopData.costValue;
		case CostType.Carat:
			return (long)(ulong)fcSingleton<fcPlayerInfo>.Instance.CurrentCarat >= shopData.costValue;
		}

		return false;
	}

	void OnHandle_All_CardOpen()
	{
		// When skipping, the flow jumps straight to the current state's group display; otherwise
		// the solo card is opened.
		if(_isAnimationSkip)
		{
			PlayAnimationState(_curCardPluckType);
		}
		else
		{
			_cardPluckViewSolo.cardPluck.OnHandle_ClickCardOpen();
		}
	}

	void OnHandle_Repurchase()
	{
		// Ignores clicks while the button is hidden in the hierarchy.
		if((bool)_btnRepurchase && !_btnRepurchase.gameObject.activeInHierarchy)
		{
			return;
		}

		fcUI_PlayerTooltip.p_instance.CloseTooltip(true);

		if(_shopDataCardPluck != null)
		{						
			int cost_value = _shopDataCardPluck.costValue;
			ItemInfo itemInfo = fcUIUtil.CanBuyFreeByTicketItem(_shopDataCardPluck);
			// A free-buy product or a ticket makes the request cost zero. The ticket path also
			// sends the ticket's serial number with the request.
			if(fcUIUtil.IsEnableShopFreeBuyProduct(_shopDataCardPluck) || itemInfo != null)
				cost_value = 0;

			// When the message box from a failed check closes, OnHandle_CostCheckMessageBoxClose
			// shuts the popup for gold or carat costs.
			if(fcPaymentConfirm.CheckCost(_shopDataCardPluck.costType, cost_value, true, OnHandle_CostCheckMessageBoxClose))
			{
				if(itemInfo != null)
				{
					fcSingleton<fcNetManager>.Instance.m_packetHandler_Purchase.PurchaseShopReq(_shopDataCardPluck._key, cost_value, 1, itemInfo._serial_no);
				}
				else
				{
					fcSingleton<fcNetManager>.Instance.m_packetHandler_Purchase.PurchaseShopReq(_shopDataCardPluck._key, cost_value, 1);
				}
			}
		}
	}

	void OnHandle_CostCheckMessageBoxClose()
	{
		if(_shopDataCardPluck != null)
		{			
			if(_shopDataCardPluck.costType == CostType.Carat || _shopDataCardPluck.costType == CostType.Gold)
			{
				_CloseWindow();
			}
		}
	}
	
	public void OnHandle_PlaySkipAnimation()
	{
		SetSkipAnimation(true);
		SetEnableTouchButton(false);

		if(_isRoyalCardPluck)
		{
		}
		else
		{
			// In non-royal play, skipping moves the solo card straight to its card-up animation.
			_cardPluckViewSolo.StartAnimation_CardUp();
		}
	}

	public void SetEnableTouchButton(bool isEnable)
	{
		if(_goTouchText != null)
		{
			// Toggles only on a real change of state.
			if(_goTouchText.activeSelf != isEnable)
			{
				fcUIUtil.SetActive(_goTouchText, isEnable);
			}
		}
	}

	private void SetSkipAnimation(bool isskip)
	{
		_isAnimationSkip = isskip;

		for(int i = 0; i < _lstcardPluckViewRoyal.Count; ++i)
		{
			_lstcardPluckViewRoyal[i].isAnimationSkip = _isAnimationSkip;
		}
		_cardPluckViewSolo.isAnimationSkip = _isAnimationSkip;

		// After the flag reaches every view, the solo view's input is readied. Passing !skip then
		// hides the skip button.
		_cardPluckViewSolo.SetInputReady ();

		SetSkipAnimationBtn (!_isAnimationSkip);
	}
	
	//
	//----------------------------------------------------------------------------------
	// card pluck data

	public void AddCardPluckInfo(TransplantInfo info)
	{
		_transplantInfo.Add(info);
	}

	public void AddCardPluckInfo(HeroInfo heroinfo, int oldCardCount, uint herald_message_no, bool isNewCard)
	{
		TransplantInfo info = new TransplantInfo(heroinfo, oldCardCount,  herald_message_no, isNewCard);
		_transplantInfo.Add(info);
	}

	public List<TransplantInfo> GetCardPluckInfos()
	{
		return _transplantInfo;
	}

	void _ResetCardPluckInfo()
	{
		_transplantInfo.Clear();
	}
	//
	//=============================================================================
	// 
	// 인터페이스

	public void ShowCardPluck(int item_key, bool isPurchase, ContentsRewardType contentsRewardType = ContentsRewardType.Max)
	{
		_contentsRewardType = contentsRewardType;
		// The state is worked out before the empty check, so even an empty call leaves
		// _curCardPluckType updated.
		_curCardPluckType = GetCardPluckType(_transplantInfo);

		// count가 0이면 기본 보상...
		if(_transplantInfo.Count == 0)
		{
			// 기본 보상
			if(!isPurchase && _contentsRewardType != ContentsRewardType.Max)
			{
				fcSingleton<fcUIManager>.Instance.ShowRewardListPopup(_contentsRewardType);
				_contentsRewardType = ContentsRewardType.Max;
			}
			_ResetCardPluckInfo();
			return;
		}
	
		fcUI_WaitingMessageManager.instance.Close();
		fcUI_PlayerStatus.instance.SetActiveTopButton(false);

		// SetData must come before Show, and the queue must be cleared only afterwards, because
		// Show still reads the entry count.
		SetData(item_key, _transplantInfo, isPurchase);
		Show(isPurchase);
		
		_ResetCardPluckInfo();
	}

	private CardPluckState GetCardPluckType(List<TransplantInfo> transplantInfo)
	{
		// Examples: 1, 2 or 3 entries give Solo_Play, 4 gives FourMulti_Play, and 10 gives
		// TenMulti_Play.
		if(transplantInfo.Count == 4)
		{
			return CardPluckState.FourMulti_Play;
		}
		else if(transplantInfo.Count > 4)
		{
			return CardPluckState.TenMulti_Play;
		}
		else
		{
			return CardPluckState.Solo_Play;
		}
	}

	public bool CheckNextStepPlay(fcUI_CardPluck.CardPluckAnimationStep curStep) {
		// In royal mode the next step is allowed only when every enabled view has reached curStep,
		// which keeps the four cards in lockstep. Non-royal play always proceeds.
		if(_isRoyalCardPluck)
		{
			for(int i = 0; i < _lstcardPluckViewRoyal.Count; ++i)
			{
				fcUI_CardPluckView cardPluck = _lstcardPluckViewRoyal[i];
				if(cardPluck.isEnableCardPlcuk && cardPluck.animationStep != curStep)
				{
					return false;
				}
			}
		}

		return true;
	}

	public void PlayNextAnimationStep(fcUI_CardPluck.CardPluckAnimationStep nextStep, int index, float delaytime)
	{
		StartCoroutine( PlayNextAnimationStep_Co( nextStep, index, delaytime ) );
	}

	public IEnumerator PlayNextAnimationStep_Co(fcUI_CardPluck.CardPluckAnimationStep nextStep, int index, float delaytime)
	{
		yield return new WaitForSeconds(delaytime);

		// After the delay the step starts on the view at index, and an out-of-range index is
		// ignored. Non-royal play ignores the index and uses the solo view.
		if(_isRoyalCardPluck)
		{
			if(index < _lstcardPluckViewRoyal.Count)
			{
				_lstcardPluckViewRoyal[index].StartAnimationbyStepType(nextStep);
			}
		}
		else
		{
			_cardPluckViewSolo.StartAnimationbyStepType(nextStep);
		}
	}

	public void PlayJokerAnimation(Vector3 targetPos)
	{
		if((bool)_jokerAnimation)
		{
			_jokerAnimation.PlayJokerAnimation(targetPos);
		}
	}
	
	public void PlayScaleAnimation()
	{
		for(int i = 0; i < _lstcardPluckViewRoyal.Count; i++) if((bool)_lstcardPluckViewRoyal[i]) _lstcardPluckViewRoyal[i].PlayScaleAnimation();
	}


	// BindFunction
	protected override void _BindFunction (fcUIMessage_Basic ui_info)
	{
		switch((fcE_Sub_Type)ui_info._sub_type)
		{
		case fcE_Sub_Type.ClearList: 
			_ResetCardPluckInfo();
			break;
		case fcE_Sub_Type.ClickExit:
			_OnHandle_ClickExit();
			break;
		case fcE_Sub_Type.ActiveSkipAnimation:
			SetSkipAnimationBtn(ui_info._data_bool1);
			break;
		case fcE_Sub_Type.ActiveEnableTouch:
			SetEnableTouchButton(ui_info._data_bool1);
			break;
		case fcE_Sub_Type.SetCurrentCardPluckState:
			// Hides the skip button and touch prompt before moving on to the state chosen by the
			// entry count.
			SetSkipAnimationBtn(false);
			SetEnableTouchButton(false);
			PlayAnimationState(_curCardPluckType);
			break;
		case fcE_Sub_Type.SetCardPluckState:
			// The integer payload is read as a CardPluckState value.
			PlayAnimationState((CardPluckState)ui_info._data_int1);
			break;
		case fcE_Sub_Type.UpdateTenMultiScrollSize:
			if(_cardPluckTenMulti)
			{
				_cardPluckTenMulti.UpdateSize(ui_info._data_float1, ui_info._data_float2);
			}
			break;
		case fcE_Sub_Type.PlayAnimationJackPotText:
			// Plays the jackpot text on every royal view that exists.
			for(int i = 0; i < _lstcardPluckViewRoyal.Count; i++) if(_lstcardPluckViewRoyal[i])_lstcardPluckViewRoyal[i].PlayAnimationJackPotText(fcUI_CardPluck.CardPluckAnimationStep.JackPot); 
			break;
		}
	}
}

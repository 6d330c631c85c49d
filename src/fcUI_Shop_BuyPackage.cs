/*
 * Shows the purchase popup for a bundle package. _OpenUI fills the header, price and main product,
 * then joins the package's regular reward group and its daily reward group into one list. It shows
 * one cloned PackageItem slot per reward, with a daily badge on entries after the regular ones.
 * Slots are pooled in _lstItems, only ever added, and surplus slots are hidden. The content is
 * sized for a three-column grid and scrolled to the top, and pressing a slot's frame shows that
 * slot's reward tooltip at one fixed position computed in OnAwake.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class fcUI_Shop_BuyPackage : fcUI_Shop_BuyPopupBase
{
    // Data ......................................................................
	class ItemInPackage
	{
		public GameObject   _gameObject = null;
        public Image        _imageItem  = null;	
        public Text         _textAmount = null;
		public fcUIButton	_tooltipbtn	= null;
        public Image        _dailyImage = null;
        public Text         _textdaily  = null;

        public string		_titletext	= string.Empty;
		public string		_desctext	= string.Empty;
    }
    
    Text				_textName = null;
	Image				_imageCost = null;	
    Text				_textCost = null;
	fcUIButton			_buttonOk = null;	
	fcUIButton			_buttonCancel = null;	

    Text                _mainProductName = null;
    Image               _mainProductIcon = null;
	Text				_mainAmount = null;
    Text				_mainProductDesc = null;

	GridLayoutGroup     _grid				= null;
	/// <summary>
	/// Content height from the scene layout, read in OnAwake and used whenever six or fewer slots
	/// are shown.
	/// </summary>
	float				_origin_gridSizeY	= 0.0f;

	ScrollRect			_scrollrect			= null;
	GameObject			_makeItem			= null;
	List<ItemInPackage> _lstItems = new List<ItemInPackage>();

	/// <summary>
	/// Shared by every slot's tooltip and computed once from the ToolTipPosition child, so slots
	/// don't position their own tooltip.
	/// </summary>
	Vector3				_tooltipPos		= Vector3.zero;


    // Properties ........................................................................
    public override fcE_UI_Type p_ui_type
    {
        get{ return fcE_UI_Type.Popup_Shop_List_BuyPackage; }
    }
    

    // Framework methods .................................................................
    protected override void OnAwake()
    {
        fcUIUtil.FindComponent<Text>(gameObject, "ProductName", ref _textName, false);
        fcUIUtil.FindComponent<Text>(gameObject, "ProductDetailName", ref _mainProductName, false);
        fcUIUtil.FindComponent<Text>(gameObject, "ProductDesc", ref _mainProductDesc, false);

        GameObject priceObj = fcUIUtil.FindChild(gameObject, "Price");
        fcUIUtil.FindComponent<Image>(priceObj, "Icon", ref _imageCost, false);
        fcUIUtil.FindComponent<Text>(priceObj, "Text", ref _textCost, false);

        _buttonOk = fcUIUtil.FindComponent<fcUIButton>(gameObject, "Btn_OK");
        _buttonOk.onClick.AddListener(OnClick_Button_Ok);
        fcUIUtil.SetGameTextToChild(_buttonOk.gameObject, "Text", "UI_SYSTEM_Buy");

        _buttonCancel = fcUIUtil.FindComponent<fcUIButton>(gameObject, "Btn_Cancel");
        _buttonCancel.onClick.AddListener(OnClick_Button_Cancel);
        fcUIUtil.SetGameTextToChild(_buttonCancel.gameObject, "Text", "UI_SYSTEM_Cancel");

        fcUIButton button = fcUIUtil.FindComponent<fcUIButton>(gameObject, "Btn_Close");
        if (button != null)
        {
            button.onClick.AddListener(OnClick_Button_Cancel);
        }

        button = fcUIUtil.FindComponent<fcUIButton>(gameObject, "CoverImage");
        if (button != null)
        {
            button.onClick.AddListener(OnClick_Button_Cancel);
        }

		GameObject mainObject = fcUIUtil.FindChild(gameObject, "Item");
		fcUIUtil.FindComponent<Image>(mainObject, "ItemIcon", ref _mainProductIcon, false);
		fcUIUtil.FindComponent<Text>(mainObject, "Amount", ref _mainAmount, false);
		_mainAmount.gameObject.SetActive(false);

		GameObject scroll = fcUIUtil.FindChild(gameObject, "PackageBG");
		_scrollrect = scroll.GetComponent<ScrollRect>();
		_grid = fcUIUtil.FindComponent<GridLayoutGroup>(_scrollrect.gameObject, "Contents");
		_origin_gridSizeY = _grid.GetComponent<RectTransform>().sizeDelta.y;

		_makeItem = fcUIUtil.FindChild(_grid.gameObject, "PackageItem");
        _makeItem.SetActive(false);

        GameObject topositionobj = fcUIUtil.FindChild(gameObject, "ToolTipPosition");
        _tooltipPos = fcUI_PlayerTooltip.p_instance.CalcTooltipPosition(fcUI_PlayerTooltip.TooltipType.Item, topositionobj, new Vector3(0.0f, 0.0f, 0.0f));

        _DefaultSetting();
    }
    
    protected override void _OpenUI(object param)
    {
        _itemDataBase = param as fcDataInfoShopBase;

        gameObject.SetActive(true);
        SetAsLastSibling(true);

        _textName.text = _itemDataBase._product_name;

        SetBaseCost(ref _textCost, ref _imageCost);

        _mainProductName.text = _itemDataBase._simple_desc;
        fcUIUtil.UISpriteAsyncSet(_itemDataBase._product_res_img, _mainProductIcon);
        _mainProductDesc.text = GetbaseDescription();

        if (_productEffect != null)
        {
            UnityEngine.Object.DestroyObject(_productEffect.gameObject);
        }

        _productEffect = fcUIUtil.CreateScrollItemUIEffect(_itemDataBase._res_eff, _mainProductIcon.gameObject);

		List<fcDataInfoReward> rewards = fcSingleton<fcDataManager>.Instance.GetRewardGroupData(GetPackageRewardGroupKey());
		List<fcDataInfoReward> dailyrewards = fcSingleton<fcDataManager>.Instance.GetRewardGroupData(GetPackageDailyRewardGroupKey());

		List<fcDataInfoReward> totalrewards = new List<fcDataInfoReward>();

        // Index of the last regular reward; slots with a higher index get the daily badge. For
        // example, 2 regular and 3 daily rewards give 1, marking slots 2, 3 and 4. With no regular
        // rewards it stays 0, so only slots from index 1 on are marked.
        int startDaily = 0;
		if (rewards != null && rewards.Count > 0)
		{
			totalrewards.AddRange(rewards);
			startDaily = rewards.Count - 1;
		}
		if (dailyrewards != null)
		{
			totalrewards.AddRange(dailyrewards);
		}

		// The pool only grows: a negative count skips the loop, and the extra slots are hidden
		// below.
		int count = totalrewards.Count - _lstItems.Count;
		for(int i = 0; i < count; ++i)
		{
			AddItem();
		}

		int totalIndex = 0;
		for(int i = 0; i < _lstItems.Count; ++i)
		{
			if(totalrewards.Count <= i)
			{
				_ShowItemSlot(i, false, null);
			}
			else
			{
				_ShowItemSlot(i, true, totalrewards[i], (startDaily < i));
				totalIndex++;
			}
		}

		Vector2 sizeDelta = _grid.GetComponent<RectTransform>().sizeDelta;

		// Up to six slots (two rows of three) fit the scene height. Beyond that the row count is
		// rounded up; for example, 7 slots give 7/3 = 2 plus 1 = 3 rows, times cell height plus
		// spacing.
		if( totalIndex > 6)
		{
			float cellSizeY = _grid.cellSize.y + _grid.spacing.y ;

			int _addition = totalIndex % 3 == 0 ? 0 : 1;
			sizeDelta.y = (totalIndex / 3 + _addition) * cellSizeY;
		}
		else
		{
			sizeDelta.y = _origin_gridSizeY;
		}
		_grid.GetComponent<RectTransform>().sizeDelta = sizeDelta;

        // 1 is the top of a vertical ScrollRect, so each opening starts at the first row.
        _scrollrect.verticalNormalizedPosition = 1.0f;

		_buttonOk.interactable = _IsCanBuyPackage();
	}

    // Local methods .......................................................
    void OnClick_Button_Ok()
    {
		_ItemBuy();
    }


	/// <summary>
	/// showDaily only toggles the badge, whose text is set once in AddItem. Hidden slots keep their
	/// old sprite and tooltip texts.
	/// </summary>
	void _ShowItemSlot(int index, bool show, fcDataInfoReward rewardData, bool showDaily = false)
	{
		_lstItems[index]._gameObject.SetActive(show);

		if(show)
		{
			ItemInPackage packageText = _lstItems[index];
			packageText._imageItem.sprite = fcUIUtil.GetRewardSprite(rewardData);
			packageText._textAmount.text = rewardData._rewardValue.ToString();

			// These stored texts are read later by _ShowToolTip when the slot's frame is pressed.
			fcUIUtil.GetRewardTypeToolTipText(rewardData, out packageText._titletext, out packageText._desctext);
			packageText._dailyImage.gameObject.SetActive(showDaily);
		}
	}

	void _ShowToolTip(int index)
	{
        fcUI_PlayerTooltip.p_instance.ShowTooltip(fcE_REWARD_TYPE.Item_Key, _tooltipPos, _lstItems[index]._titletext, _lstItems[index]._desctext);
    }

	void _CloseToolTip()
	{
        fcUI_PlayerTooltip.p_instance.CloseTooltip(false);
    }
    void AddItem()
	{        
		// Clones stay inactive like the template until _ShowItemSlot activates them.
		GameObject newObject = GameObject.Instantiate(_makeItem);
		ItemInPackage newPackage = new ItemInPackage();
		newPackage._gameObject = newObject;
		fcUIUtil.FindComponent<Image>(newPackage._gameObject, "ItemIcon", ref newPackage._imageItem, false);
		fcUIUtil.FindComponent<Text>(newPackage._gameObject, "Amount", ref newPackage._textAmount, false);
		fcUIUtil.FindComponent<fcUIButton>(newPackage._gameObject, "Frame", ref newPackage._tooltipbtn, false);

        fcUIUtil.FindComponent<Image>(newPackage._gameObject, "DailyImage", ref newPackage._dailyImage, false);
        fcUIUtil.FindComponent<Text>(newPackage._gameObject, "Text", ref newPackage._textdaily, false);
        newPackage._textdaily.text = fcSingleton<fcGameText>.Instance.GetText("UI_Shop_Package_DailyItem");

        // Captured in a local so each delegate keeps its own slot index. It equals the slot's
        // position in _lstItems because Add runs afterwards.
        int index = _lstItems.Count;
        newPackage._tooltipbtn.onPressDown.AddListener(delegate { _ShowToolTip(index); });
        newPackage._tooltipbtn.onPressUp.AddListener(_CloseToolTip);

		_lstItems.Add(newPackage);

		// worldPositionStays false keeps the template's local values, so the grid lays out the
		// slot.
		newObject.transform.SetParent(_grid.transform, false);
    }
}

/*
 * Shows the growth package purchase popup. OnAwake caches the header, price, button and main
 * product widgets and hides a row template, and _OpenUI fills them from the fcDataInfoShopBase
 * passed in. Each growth package entry from the data manager gets one cloned ItemInPackageText row
 * showing its step mark, required level and first reward value. Rows are pooled in _lstItems and
 * only ever added, so a later opening reuses earlier rows and hides the surplus ones. The content
 * height is then sized from the row count, and the buy button follows the base class purchase
 * check.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class fcUI_Shop_BuyGrowthPackage : fcUI_Shop_BuyPopupBase
{
    /// <summary>
    /// Base of the step marks: SetData adds the row index, so index 0 shows ①, 1 shows ② and 2
    /// shows ③, because the circled digits are consecutive code points.
    /// </summary>
    const char	UNICODE_CHAR		= '①';

    Text				_textName = null;
	Image				_imageCost = null;	
    Text				_textCost = null;
	fcUIButton			_buttonOk = null;	
	fcUIButton			_buttonCancel = null;	

    Text                _mainProductName    = null;
    Image               _mainProductIcon    = null;
	Text				_mainAmount			= null;
    Text				_mainProductDesc	= null;

	GridLayoutGroup     _grid				= null;
	/// <summary>
	/// Height of the content area as laid out in the scene, read once in OnAwake before any row
	/// exists; _OpenUI never sizes the content below it.
	/// </summary>
	float				_origin_gridSizeY	= 0.0f;
	ScrollRect			_scrollrect			= null;
	GameObject			_makeItem			= null;
	/// <summary>
	/// Row pool, where row i always displays growth package entry i; rows are never removed.
	/// </summary>
	List<ItemInPackageText> _lstItems = new List<ItemInPackageText>();

	Vector3				_tooltipPos		= Vector3.zero;

	/// <summary>
	/// Wraps one cloned row and caches its three Text children, so each clone is searched only
	/// once.
	/// </summary>
	internal class ItemInPackageText
	{
		public GameObject		_gameObject = null;
        public Text             _step = null;
        public Text             _condition	= null;
        public Text             _caratValue = null;

        public ItemInPackageText(GameObject obj)
		{
			_gameObject = obj;

			_step = fcUIUtil.FindComponent<Text>(_gameObject, "Step");
            _condition = fcUIUtil.FindComponent<Text>(_gameObject, "Condition");
            _caratValue = fcUIUtil.FindComponent<Text>(_gameObject, "CaratValue");
        }

        /// <summary>
        /// step is the row index passed by _ShowItemSlot, not a level; level replaces the {Level}
        /// placeholder in the localized condition text.
        /// </summary>
        public void SetData(int step, int level, int caratValue)
        {
            char _char = UNICODE_CHAR;
            _char += (char)step;
            _step.text = _char.ToString();

            string desc = fcSingleton<fcGameText>.Instance.GetText("UI_Shop_GrowthPackage_Lv");
            desc = desc.Replace("{Level}", level.ToString());
            _condition.text = desc;

            _caratValue.text = caratValue.ToString();
        }
	}


    // Properties ........................................................................
    public override fcE_UI_Type p_ui_type
    {
        get{ return fcE_UI_Type.Popup_Shop_List_BuyGrowthPackage; }
    }
    

    // Framework methods .................................................................
    protected override void OnAwake()
    {
        fcUIUtil.FindComponent<Text>(gameObject, "ProductName", ref _textName, false); //상품 이름
        fcUIUtil.FindComponent<Text>(gameObject, "ProductDetailName", ref _mainProductName, false); //상품 상세이름.
        fcUIUtil.FindComponent<Text>(gameObject, "ProductDesc", ref _mainProductDesc, false); //메인상품 설명텍스트.

        GameObject priceObj = fcUIUtil.FindChild(gameObject, "Price"); //가격오브젝트 캐쉬.
        fcUIUtil.FindComponent<Image>(priceObj, "Icon", ref _imageCost, false); //가격기준 캐쉬.
        fcUIUtil.FindComponent<Text>(priceObj, "Text", ref _textCost, false); //가격텍스트 캐쉬.

        _buttonOk = fcUIUtil.FindComponent<fcUIButton>(gameObject, "Btn_OK"); //구매 버튼 캐쉬 및 이벤트 걸기.
        _buttonOk.onClick.AddListener(OnClick_Button_Ok);
        fcUIUtil.SetGameTextToChild(_buttonOk.gameObject, "Text", "UI_SYSTEM_Buy");

        _buttonCancel = fcUIUtil.FindComponent<fcUIButton>(gameObject, "Btn_Cancel"); //취소 버튼 캐쉬 및 이벤트 걸기.
        _buttonCancel.onClick.AddListener(OnClick_Button_Cancel);
        fcUIUtil.SetGameTextToChild(_buttonCancel.gameObject, "Text", "UI_SYSTEM_Cancel");

        fcUIButton button = fcUIUtil.FindComponent<fcUIButton>(gameObject, "Btn_Close"); //상단 팝업 닫기 버튼 캐쉬 및 이벤트 걸기.
        if (button != null)
        {
            button.onClick.AddListener(OnClick_Button_Cancel);
        }

        button = fcUIUtil.FindComponent<fcUIButton>(gameObject, "CoverImage");
        if (button != null)
        {
            button.onClick.AddListener(OnClick_Button_Cancel);
        }

		GameObject mainObject = fcUIUtil.FindChild(gameObject, "Item"); //메인 상품의 아이템들
		fcUIUtil.FindComponent<Image>(mainObject, "ItemIcon", ref _mainProductIcon, false);
		fcUIUtil.FindComponent<Text>(mainObject, "Amount", ref _mainAmount, false);
		_mainAmount.gameObject.SetActive(false);            //메인 아이템의 수량 Text를 꺼둠.

		GameObject scroll = fcUIUtil.FindChild(gameObject, "PackageBG");
		_scrollrect = scroll.GetComponent<ScrollRect>();
		_grid = fcUIUtil.FindComponent<GridLayoutGroup>(_scrollrect.gameObject, "Contents");
		_origin_gridSizeY = _grid.GetComponent<RectTransform>().sizeDelta.y;

		_makeItem = fcUIUtil.FindChild(_grid.gameObject, "GrowthPackListItem");
		_makeItem.SetActive(false);

        _DefaultSetting();
    }

    void OnClick_Button_Ok()
    {
		_ItemBuy();
    }

    protected override void _OpenUI(object param)
    {
        // param must be an fcDataInfoShopBase; anything else becomes null, and the reads below
        // dereference it.
        _itemDataBase = param as fcDataInfoShopBase;

        gameObject.SetActive(true);
        SetAsLastSibling(true);

        _textName.text = _itemDataBase._product_name;

        SetBaseCost(ref _textCost, ref _imageCost);

        _mainProductName.text = _itemDataBase._simple_desc; //주요상품 이름.

        fcUIUtil.UISpriteAsyncSet(_itemDataBase._product_res_img, _mainProductIcon); //주요 상품 이미지.
        _mainProductDesc.text = GetbaseDescription(); //주요상품 설명텍스트.

        if (_productEffect != null) //주요 상품의 이펙트가 켜져있으면 임시 삭제. 꺼져있으면 상관없음.
        {
            UnityEngine.Object.DestroyObject(_productEffect.gameObject);
        }

        _productEffect = fcUIUtil.CreateScrollItemUIEffect(_itemDataBase._res_eff, _mainProductIcon.gameObject); //주요상품 이펙트.

		List<fcShopGrowthPackageInfo> rewards = fcSingleton<fcDataManager>.Instance._other_data.p_ShopGrowthPackageInfo;
		// Grows the pool only: 5 entries with 3 rows adds 2 rows, while 3 entries with 5 rows
		// gives -2 and the loop does nothing.
		int count = rewards.Count - _lstItems.Count;
		for(int i = 0; i < count; ++i)
		{
			AddItem();
		}

		// Counts every entry passed to _ShowItemSlot with show true, including ones it then hides
		// because their reward group is empty.
		int totalIndex = 0;
		for(int i = 0; i < _lstItems.Count; ++i)
		{
			if(rewards.Count <= i)
			{
				_ShowItemSlot(i, false, null);
			}
			else{
				_ShowItemSlot(i, true, rewards[i]);
				totalIndex++;
			}
		}

		Vector2 sizeDelta = _grid.GetComponent<RectTransform>().sizeDelta;

		// Each entry takes a full row of one cell plus spacing. For example, 5 entries with a 100
		// cell and 10 spacing need 550, and if the scene height is 600 the content stays 600.
		float cellSizeY = _grid.cellSize.y + _grid.spacing.y ;
		float fullSize = totalIndex * cellSizeY;

		if(fullSize > _origin_gridSizeY)
		{
			sizeDelta.y = fullSize;
		}
		else
		{
			sizeDelta.y = _origin_gridSizeY;
		}
		_grid.GetComponent<RectTransform>().sizeDelta = sizeDelta;

		_buttonOk.interactable = _IsCanBuyPackage();
	}

	/// <summary>
	/// Hides surplus rows, or fills a row from the reward group named by its entry. Only the first
	/// reward's value in that group is shown, and a null or empty group leaves the row hidden.
	/// </summary>
	void _ShowItemSlot(int index, bool show, fcShopGrowthPackageInfo rewardData)
	{
		_lstItems[index]._gameObject.SetActive(show);

		if(show)
		{
			ItemInPackageText packageText = _lstItems[index];

			List<fcDataInfoReward> slotData = fcSingleton<fcDataManager>.Instance.GetRewardGroupData(rewardData._rewardGroupKey);

			if((slotData != null) && (slotData.Count > 0))
			{
				packageText.SetData(index, rewardData._level, slotData[0]._rewardValue);
                _lstItems[index]._gameObject.SetActive(true);
            }
			else
			{
				_lstItems[index]._gameObject.SetActive(false);
            }
		}
	}

    // Local methods .......................................................
	void AddItem()
	{        
		// The clone takes over the template's inactive state, so it stays hidden until
		// _ShowItemSlot activates it.
		GameObject newObject = GameObject.Instantiate(_makeItem);
		ItemInPackageText listItem = new ItemInPackageText(newObject); //아이템 UI들을 정리해 놓은 구조체. 이 구조체 모음으로 UI를 제어한다.
		_lstItems.Add(listItem);

		// worldPositionStays false keeps the template's local values, so the GridLayoutGroup
		// places the row.
		newObject.transform.SetParent(_grid.transform, false);
    }
}

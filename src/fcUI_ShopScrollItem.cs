/*
 * Drives one collapsible shop category section: a tab button above a grid of product cells.
 * SetTabInfo takes a category record and resolves the effective Shop_Category. It restarts the
 * countdown coroutine for time-limited categories, gets the filtered products from the static
 * GetItemList, and fills cells from a per-category pool, reusing cells by index and instantiating
 * the rest. Once the grid coroutine has placed the cells, the section recomputes its preferred
 * size and raises _OnToggleShopTabUnfold so a listener can restack sections. A jewel-shop reset
 * notification re-runs SetTabInfo with the stored category, and the refresh button asks for
 * confirmation before sending a paid reset request.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using System.Collections;
using System.Collections.Generic;

public class fcUI_ShopScrollItem	: fcMonoSync
{
	/// <summary>
	/// Raised by every SetShopCategoryUnfold call, after the size has been recomputed. Its
	/// listeners are removed in _OnDestroy.
	/// </summary>
	public	UnityEngine.Events.UnityEvent	_OnToggleShopTabUnfold = new UnityEngine.Events.UnityEvent();
	
	[SerializeField]private	GameObject					_goTabButton = null;
	[SerializeField]private	GameObject					_goItemList = null;
	[SerializeField]private	GameObject					_goRemainTime	= null;
	[SerializeField]private	Text						_txtRemainTime	= null;			//! 남은 시간 텍스트.
	
	[SerializeField]private	RectTransform				_backgroundTransform = null;
	[SerializeField]private	fcUIButton					_refreshJewelBtn = null;
	[SerializeField]private	GameObject					_refreshJewelBtn_Rotation = null;
	/// <summary>
	/// Found under _refreshJewelBtn_Rotation in _OnAwake. It shows the refresh cost.
	/// </summary>
	private	Text						_refreshJewelValue = null;

	/// <summary>
	/// Only this field feeds the size computation. The setter has no visible effect until
	/// SetShopCategoryUnfold or _UpdatePosition runs.
	/// </summary>
	private	bool						_isShopTabUnfold = true;
	private	Vector2						_preferredSize = new Vector2();
	/// <summary>
	/// Count means no category has been assigned yet, so OnEnable starts no countdown.
	/// </summary>
	private	Shop_Category				_shop_category = Shop_Category.Count;
	/// <summary>
	/// Cells are pooled per category, but all of them sit in the same grid. Showing one category
	/// only hides the cells of the others.
	/// </summary>
	private	Dictionary<Shop_Category, List<fcUI_ShopItem>>	_dicShopItem = new Dictionary<Shop_Category, List<fcUI_ShopItem>>();
	
	// - Shop Data
	private	fcUI_ShopScrollItemGridLayout 	_gridLayoutGroup = null;
	
	/// <summary>
	/// Each coroutine is stopped before it is restarted, so at most one of each runs.
	/// </summary>
	private Coroutine 			_fixedHeroCo	= null;	//! 기간한정 코루틴 체크.
	private Coroutine			_jewelShopCo	= null;	//! 보석상점 코루틴 체크.
    /// <summary>
    /// The last value passed to SetTabInfo, reused by the reset notification. It becomes null when
    /// SetTabInfo receives null.
    /// </summary>
    private fcDataInfoShopCategory  _categoryData = null;
	
	protected override void Inner_Bind()
	{
        Bind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Shop_Product_ResetJewelShop, _OnNotifyResetJewel);
	}

	private void _OnNotifyResetJewel(fcSyncSendInfo_Basic sendinfo)
	{
		// Sections for other categories ignore the notification; only the jewel section redraws.
		if (_shop_category != Shop_Category.Jewel)
			return;

		if (_categoryData != null)
			SetTabInfo( _categoryData );
	}

	protected override void Inner_UnBind()
	{
        UnBind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Shop_Product_ResetJewelShop, _OnNotifyResetJewel);
	}

	public bool isShopTabUnfold		{ set { _isShopTabUnfold = value; } }
	public Vector2 PreferredSize	{ get { return _preferredSize; } }
	public Shop_Category p_Shop_category { get { return _shop_category; } }
	
	protected override void _OnAwake()
	{
		base._OnAwake();
		// A serialized reference takes priority over a lookup by child name. _goItemList must
		// resolve, because the next statement dereferences it.
		if( _goTabButton == null )			{ _goTabButton = fcUIUtil.FindChild(gameObject, "TabButton"); }
		if( _goItemList == null )			{ _goItemList = fcUIUtil.FindChild(gameObject, "ItemList"); }		

		_gridLayoutGroup = _goItemList.GetComponent<fcUI_ShopScrollItemGridLayout>();

		// Applies the initial fold state before any cells exist, which also raises the event once.
		SetShopCategoryUnfold(_isShopTabUnfold);

		_refreshJewelBtn.onClick.AddListener(_OnClick_RefreshJewelReq);
		_refreshJewelValue = fcUIUtil.FindComponent<Text>(_refreshJewelBtn_Rotation, "ValueText");
		// The cost label is set once at awake and is not refreshed afterwards.
		_refreshJewelValue.text = fcUIUtil.ConvertNumberToString(fcSingleton<fcDataManager>.Instance._other_data.p_JewelShopInfo.refreshJewelCarat);
	}

	protected override void _OnDestroy()
	{
		base._OnDestroy();

		_OnToggleShopTabUnfold.RemoveAllListeners();
	}

	/// <summary>
	/// Unity stops a behaviour's coroutines when its object is deactivated, so re-enabling restarts
	/// the countdown for the current category.
	/// </summary>
	void OnEnable()
    {
        if(_shop_category == Shop_Category.FixedHero)
        {
			if (_fixedHeroCo != null)
			{
				StopCoroutine(_fixedHeroCo);
				_fixedHeroCo = null;
			}
            _fixedHeroCo = StartCoroutine(_UpdateFixedHeroRemainTime());
        }
        else if(_shop_category == Shop_Category.Jewel)
        {
			if(_jewelShopCo != null)
			{
				StopCoroutine(_jewelShopCo);
				_jewelShopCo = null;
			}
            _jewelShopCo = StartCoroutine(_UpdateJewelShopRemainTime());
        }
    }
	
	/// <summary>
	/// Visibility is toggled before the size is recomputed and listeners are notified, so they read
	/// the updated PreferredSize. The size follows _isShopTabUnfold, not isUnfold.
	/// </summary>
	public void SetShopCategoryUnfold(bool isUnfold)
	{
		fcUIUtil.SetActive(_goItemList, isUnfold);
		_UpdatePreferredSize();
		_OnToggleShopTabUnfold.Invoke();
	}

	public void SetTabInfo(fcDataInfoShopCategory category)
	{
		_categoryData = category;

		// A null category leaves the previous cells and coroutines untouched.
		if( _categoryData == null )			{ return; }

		// Example: shopCateroy Package with product type Count gives Package; the same record with
		// product type Cash gives Cash.
		if (_categoryData.catetoryProducttype == Shop_Category.Count)
			_shop_category = _categoryData.shopCateroy;
		else
            _shop_category = _categoryData.catetoryProducttype;

		// Both coroutines are stopped first so that a switch from FixedHero to Jewel does not
		// leave the old countdown writing to the shared text.
		if (_fixedHeroCo != null)
		{
			StopCoroutine(_fixedHeroCo);
			_fixedHeroCo = null;
		}
		if (_jewelShopCo != null)
		{
			StopCoroutine(_jewelShopCo);
			_jewelShopCo = null;
		}

		if (_shop_category == Shop_Category.FixedHero)
		{			
			_fixedHeroCo = StartCoroutine(_UpdateFixedHeroRemainTime());
		}	

		if( _shop_category == Shop_Category.Jewel)
		{			
			_jewelShopCo = StartCoroutine(_UpdateJewelShopRemainTime());
		}	

		if (_gridLayoutGroup != null)
		{
			if (_shop_category == Shop_Category.FixedHero)
                _gridLayoutGroup.anchorType = fcUIUtil.AnchorType.Top_Center;
			else
                _gridLayoutGroup.anchorType = fcUIUtil.AnchorType.Top_Left;
		}


		// - SetTabInfo		
		fcSingleton<fcUIManager>.Instance.SetUILabel(_goTabButton, "Text", _categoryData.categoryName);

		// The timer and refresh button appear for FixedHero and Jewel, but the button is clickable
		// and shows its cost only for Jewel.
		fcUIUtil.SetActive(_goRemainTime, (_shop_category == Shop_Category.FixedHero || _shop_category == Shop_Category.Jewel));
		_refreshJewelBtn.gameObject.SetActive(_shop_category == Shop_Category.FixedHero || _shop_category == Shop_Category.Jewel);
		_refreshJewelBtn.interactable = (_shop_category == Shop_Category.Jewel);
		_refreshJewelBtn_Rotation.SetActive(_shop_category == Shop_Category.Jewel);


		//! prefab 가져오기
		List<fcDataInfoShopBase> itemList = GetItemList(_categoryData);

		GameObject itemPrefab = fcResourceManager.LoadPrefab("UX_ShopDragItem");
		// Returning here skips hiding the old cells and the layout pass, so the previous contents
		// stay visible.
		if( itemPrefab == null )			{ return; }

		if (!_dicShopItem.ContainsKey(_shop_category))			// 아이템으로 만들어낸적이 없다면.
			_dicShopItem.Add(_shop_category, new List<fcUI_ShopItem>());

		
		// - 보석 상점이라면 . 등급 순서로 소팅해서 뿌려라.
		if (_shop_category == Shop_Category.Jewel)
		{			
			// Sorts by higher _rarity first, then higher _jeweltype. Example: rarity 3 comes
			// before 2, and at equal rarity jeweltype 2 comes before 1. Products unknown to the
			// player info compare as equal.
			itemList.Sort((x, y) => 
			{
				ShopJewelProductInfo xInfo = fcSingleton<fcPlayerInfo>.Instance.GetJewelShopProduct(x._key);
				ShopJewelProductInfo yInfo = fcSingleton<fcPlayerInfo>.Instance.GetJewelShopProduct(y._key);

				if (xInfo == null || yInfo == null)
					return 0;

				if(xInfo._rarity > yInfo._rarity)
					return -1;

				else if(xInfo._rarity < yInfo._rarity)
					return 1;

				if(xInfo._jeweltype > yInfo._jeweltype)
					return -1;

				if(xInfo._jeweltype < yInfo._jeweltype)
					return 1;
				
				return 0;
			});
		}
		
		
		
		// Hides every pooled cell of every category. The loop below reactivates only the first
		// itemList.Count cells of the current category.
		foreach (List<fcUI_ShopItem> pool in _dicShopItem.Values)
		foreach(fcUI_ShopItem item in pool)
		{
			item.gameObject.SetActive(false);
		}

		if (itemList != null)
		{
			for( int i = 0; i < itemList.Count; ++i )
			{
				//! prefab 을 복사 하여 부모 지정해주기.
				fcUI_ShopItem uiShopItem = null;

				// Example: with a pool of 5 and 7 products, cells 0–4 are reused and 5–6 are
				// created. With 3 products, cells 3–4 stay hidden.
				if (_dicShopItem[_shop_category].Count > i)
				{
					uiShopItem = _dicShopItem[_shop_category][i];
				}
				else
				{
					GameObject itemObject = GameObject.Instantiate(itemPrefab);
					// The name uses the index within this category's pool, so cells from different
					// categories can share a name.
					itemObject.name = "Item" + i;

					RectTransform rt_child = itemObject.GetComponent<RectTransform>();
					rt_child.localScale = Vector3.one;
					rt_child.anchoredPosition3D = Vector3.zero;
					uiShopItem = itemObject.GetComponent<fcUI_ShopItem>();
					if (uiShopItem == null)
					{
						uiShopItem = itemObject.AddComponent<fcUI_ShopItem>();
					}
					
					_gridLayoutGroup.AddScrollItem(itemObject);

					_dicShopItem[_shop_category].Add(uiShopItem);
				}

				uiShopItem.gameObject.SetActive(true);
				uiShopItem.SetData(itemList[i]);

			}
		}
		// Positions are final only after the grid coroutine ends, so the size is recomputed there
		// rather than here.
		StartCoroutine("_UpdatePosition");		
	}

	public bool FindScrollToProduct(int productKey)
	{
		// Only the current category's pool is searched, hidden cells included. SetTabInfo must
		// already have created a pool for _shop_category, or the indexer finds no key.
		List<fcUI_ShopItem> findShopItemList = _dicShopItem[_shop_category];
		if (findShopItemList == null)
			return false;

		fcUI_ShopItem findShopItem =  findShopItemList.Find(x => x.p_data_key == productKey);
		if (findShopItem == null)
			return false;

		return true;
	}

	public int GetFreeCount()
	{
		int count = 0;
		// Counts cells in every pool, including hidden cells left from earlier categories.
		foreach (var shoptype in _dicShopItem)
		{
			foreach (var item in shoptype.Value)
			{
				if (item.CanFreeBuy())
					count++;
			}
		}
		return count;
	}

	/// <summary>
	/// Static, so it can be called without a section. A null category yields an empty list.
	/// </summary>
	public static List<fcDataInfoShopBase> GetItemList(fcDataInfoShopCategory categoryData)
	{
		List<fcDataInfoShopBase> itemList = new List<fcDataInfoShopBase>();

		if (categoryData == null)
		{
			return itemList;
		}

		Shop_Category lastShopCategory = Shop_Category.Count;
		//! key값 가져오기
		if (categoryData.catetoryProducttype == Shop_Category.Count)	//! 세부 상품 타입 카테고리가 없는 , 상품 정보
		{
			itemList = fcSingleton<fcDataManager>.Instance.GetShopData(categoryData.shopCateroy);
			lastShopCategory = categoryData.shopCateroy;
		}
		else
		{
			itemList = fcSingleton<fcDataManager>.Instance.GetShopDataByProfuctCategory(categoryData.shopCateroy, categoryData.catetoryProducttype);
			lastShopCategory = categoryData.catetoryProducttype;
		}

		// Keeps only active cash products whose show type is Normal. Every item is cast to
		// fcDataInfoCashShop.
		if( lastShopCategory == Shop_Category.Cash )
		{
			itemList = itemList.FindAll(
				delegate (fcDataInfoShopBase item)
				{
					fcDataInfoCashShop cashdata = item as fcDataInfoCashShop;

					bool isAccountClose = false;

					if(cashdata._active && cashdata._cashShoType == fcE_CashShowType.Normal)
                        isAccountClose = true;

					return isAccountClose;
				} );
		}
		else if (lastShopCategory == Shop_Category.Package)
		{
			// - 패키지의 경우 상품 타입별로 찾아서 넣어줌.
			itemList = itemList.FindAll(
				delegate (fcDataInfoShopBase x)
				{
					fcDataInfoCashShop cashdata = x as fcDataInfoCashShop;
					if (cashdata._cashProductType == fcE_CashProductType.Account_Pension)
					{
						return false;
					}
					if(!cashdata._active)
                        return false;
					return true;
				});
		}
		else if (lastShopCategory == Shop_Category.Costume)
		{
			// 이벤트던전 코스튬
			itemList = itemList.FindAll(
				delegate (fcDataInfoShopBase x)
				{
					fcDataInfoCashShop cashdata = x as fcDataInfoCashShop;

					// Keeps a product only if some current event-dungeon costume has a
					// _cashShopKey equal to the product key.
					fcCostumeShopInfo costumeInfo = fcSingleton<fcPlayerInfo>.Instance.p_LstCurrentEventDungeonCostume.Find(
						delegate (fcCostumeShopInfo co)
						{
							return co._dataCostumeShop._cashShopKey == cashdata._key;
						}
						);

					return !(costumeInfo == null);
				});

			// Costume products are ordered by ascending _sort_order.
			itemList.Sort((x, y) =>
			{
				if (x._sort_order > y._sort_order)
					return 1;

				else if (x._sort_order < y._sort_order)
					return -1;

				return 0;
			});
		}

		return itemList;
	}		


	private IEnumerator _UpdatePosition()
	{
		// Waits for the grid to finish placing its children, then reapplies the fold state so the
		// size includes the final grid.
		yield return _gridLayoutGroup.StartCoroutine("UpdateChildrenPosition");

		SetShopCategoryUnfold(_isShopTabUnfold);
	}

	private void _UpdatePreferredSize()
	{
		_preferredSize.Set(ComputePreferredWidth, ComputePreferredHeight);
		if (_backgroundTransform)
		{
			_backgroundTransform.sizeDelta = _preferredSize;
		}
	}
	
	public float ComputePreferredWidth
	{
		get
		{
			float width = 0f;
			RectTransform rectTransform = _goTabButton.GetComponent<RectTransform>();
			width = Mathf.Max(width, rectTransform.sizeDelta.x * rectTransform.localScale.x);
			// The list is counted only when unfolded. The width is the larger of the scaled tab
			// and list widths.
			if (_isShopTabUnfold && _goItemList)
			{
				rectTransform = _goItemList.GetComponent<RectTransform>();
				width = Mathf.Max(width, rectTransform.sizeDelta.x * rectTransform.localScale.x);
			}
			return width;
		}
	}

	public float ComputePreferredHeight
	{
		get
		{
			float height = 0f;
			RectTransform rectTransform = _goTabButton.GetComponent<RectTransform>();
			height = rectTransform.sizeDelta.y * rectTransform.localScale.y;
			
			if (_isShopTabUnfold)
			{
				rectTransform = _goItemList.GetComponent<RectTransform>();
				// The list's drop below the section top plus its scaled height. Example: a list at
				// y -80 with height 300 and scale 1 gives 380, which beats a tab height of 80.
				height = Mathf.Max(height, -rectTransform.anchoredPosition3D.y + rectTransform.sizeDelta.y * rectTransform.localScale.y);
			}
			return height;
		}
	}

	public void Destroy()
	{
		// Only the grid is told to release; the pools in _dicShopItem keep their entries.
		_gridLayoutGroup.ReleaseScrollItem();
	}	


	private IEnumerator _UpdateFixedHeroRemainTime()
	{
		// Waits one frame before the first update.
		yield return null;

		while (true)
		{
			System.DateTime remainTime = fcSingleton<fcPlayerInfo>.Instance.shopFixedHeroProductMainInfo._reset_dateTime;
			TimeSpan ts = remainTime - DateTime.Now;

			if(_txtRemainTime) 		{ _txtRemainTime.text = fcSingleton<fcGameText>.Instance.GetTimeShortString(remainTime); }	

			// At or past the reset time, new info is requested on each pass, with a half-second
			// pause, until _reset_dateTime moves forward.
			if (ts.TotalSeconds <= 0)
			{
				fcSingleton<fcNetManager>.Instance.m_packetHandler_Purchase.Packet_GetShopFixedHeroProductTotalInfoReq();
				yield return new WaitForSeconds(0.5f);
			}

			// With under one second left, the label updates every frame so it turns over on time;
			// otherwise it updates once a second.
			if (ts.TotalSeconds <= 1)
				yield return null;
			else
				yield return new WaitForSeconds(1f);
		}
	}

	private IEnumerator _UpdateJewelShopRemainTime()
    {
        // Mirrors the fixed-hero countdown, but uses the jewel shop's reset time and request.
        yield return null;

		while (true)
        {
			System.DateTime remainTime = fcSingleton<fcPlayerInfo>.Instance.p_JewelShopMainInfo._reset_dateTime;
            TimeSpan ts = remainTime - DateTime.Now;

            if (_txtRemainTime) { _txtRemainTime.text = fcSingleton<fcGameText>.Instance.GetTimeShortString(remainTime); }	

            if (ts.TotalSeconds <= 0)
            {
                fcSingleton<fcNetManager>.Instance.m_packetHandler_Purchase.GetShopJewelTotalInfoReq();
				yield return new WaitForSeconds(0.5f);
            }
			
			if (ts.TotalSeconds <= 1)
                yield return null;
            else
                yield return new WaitForSeconds(1f);
        }
    }

	private void _OnClick_RefreshJewelReq()
	{
		if (_shop_category != Shop_Category.Jewel)
			return;

		// The cost is read from the data again at click time.
		int costCarat = fcSingleton<fcDataManager>.Instance._other_data.p_JewelShopInfo.refreshJewelCarat;
		string message = fcSingleton<fcGameText>.Instance.GetText("UI_Shop_Jewel_Refresh_Desc");
		message = message.Replace("{Value}", fcUIUtil.ConvertNumberToString(costCarat));

		// If the cost check fails, no confirmation box is shown.
		if (fcPaymentConfirm.CheckCost(CostType.Carat, costCarat) == false)
			return;

		fcSingleton<fcUIManager>.Instance.ShowMessageBox(message, fcE_MESSAGEBOX_TYPE.OKCANCEL,
			(type) =>
			{
				if( type == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
					fcSingleton<fcNetManager>.Instance.m_packetHandler_Purchase.ResetShopJewelTotalInfoReq((uint)costCarat);
			});
	}
}

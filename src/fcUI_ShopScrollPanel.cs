/*
 * Provides a scrollable shop page that builds one fcUI_ShopScrollItem section per enabled category
 * of a shop class and stacks them under a top character header. CreateShopScrollList collects that
 * class's categories from the data manager and sorts them by sortOrder. It then hides every pooled
 * section of every class, reuses or instantiates sections by index, and calls SetTabInfo on each.
 * New sections subscribe _UpdateSortShopScrollItemList to their fold event, so each size change
 * restacks the list and resizes the content. Product lookup and free counts walk all pooled
 * sections, hidden ones included.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;

public class fcUI_ShopScrollPanel : fcUI_ScrollRect
{
	public float					_TopCharacterBottomOffset;

	private GameObject			_topcharacter;
	private GameObject			_topcharacterBG;
	private GameObject			_topcharacterBG_Top;

	public float 				_scrollItemSpacing = 10f;
	private	int					_shopClass	= 0;
	/// <summary>
	/// Sections pooled per shop class, reused by position in the sorted list of enabled categories.
	/// </summary>
	private Dictionary<int, List<fcUI_ShopScrollItem>> _dicShopScrollItem = new Dictionary<int, List<fcUI_ShopScrollItem>>();

	protected override void	Awake()
    {
		base.Awake();

		// The header parts are optional here, but _UpdateSortShopScrollItemList dereferences all
		// three once sections exist.
		_topcharacter = fcUIUtil.FindChild(gameObject, "Top_Character");
        if (_topcharacter)
		{
			_topcharacterBG = fcUIUtil.FindChild(_topcharacter, "BG");
			_topcharacterBG_Top = fcUIUtil.FindChild(_topcharacter, "FrameBG_Top");
		}
    }

	protected override void Start()
	{
		base.Start();

		_parentScrollRect = fcUI_MainSlidePanelView.instance;
	}
	
	public void CreateShopScrollList(int shopClass)
	{
		if (content == null)
			return;

		string strUXPrefabID = string.Empty;

		if (fcUIUtil.IsScreenOrientationVertical())				//! 세로
			strUXPrefabID = "UX_ShopTab";

		GameObject prefabScrollItem = fcResourceManager.LoadPrefab(strUXPrefabID);
		if (prefabScrollItem == null)
			return;

		// - 성능때문에 ScrollItem 을 생성하고 Hide를 한상태로 함.
		List<fcDataInfoShopCategory> list = new List<fcDataInfoShopCategory>();
        foreach (var categoryInfo in fcSingleton<fcDataManager>.Instance._dataShopCategory)
		{
			if (shopClass != categoryInfo.shopclass)
				continue;

			list.Add(categoryInfo);
		}

		list.Sort((x, y) => {
			return x.sortOrder.CompareTo(y.sortOrder);
		});

		if (!_dicShopScrollItem.ContainsKey(shopClass))
			_dicShopScrollItem.Add(shopClass, new List<fcUI_ShopScrollItem>());

		_shopClass = shopClass;

		// Hides sections of every class, so after a class switch only the new class's sections are
		// visible.
		foreach (var pooled in _dicShopScrollItem)
		{
			foreach (var pooledItem in pooled.Value)
			{
				if (pooledItem != null)
					pooledItem.gameObject.SetActive(false);
			}
		}

		List<fcDataInfoShopCategory> findList = list.FindAll(
				delegate (fcDataInfoShopCategory item)
				{
					bool isAccountClose = true;
					if (item == null)
                        return false;
                    if (item.categoryOn == isAccountClose)
                        return true;
					return false;
				});

		for (int i = 0; i < findList.Count; ++i)
		{
			fcDataInfoShopCategory categoryData = findList[i];

			if (categoryData == null)
				continue;

			if(!categoryData.categoryOn)
				continue;

			fcUI_ShopScrollItem shopScrollItem = null;

			// Example: a pool of 4 with 6 enabled categories reuses 4 sections and creates 2.
			if (_dicShopScrollItem[shopClass].Count > i)
			{
				shopScrollItem = _dicShopScrollItem[shopClass][i];
				shopScrollItem.gameObject.SetActive(true);
			}
			else
			{
				GameObject itemMain = null;

				//item 생성
				fcUIUtil.CreateUIInstanceObject(out itemMain, prefabScrollItem, content.gameObject, categoryData.shopCateroy.ToString());
				shopScrollItem = itemMain.GetComponent<fcUI_ShopScrollItem>();
				if(shopScrollItem == null)
				{
					shopScrollItem = itemMain.AddComponent<fcUI_ShopScrollItem>();
				}

				fcUIUtil.ChangeParent(itemMain, content.gameObject);

				// Subscribes only on creation, so a reused section keeps a single listener.
				shopScrollItem._OnToggleShopTabUnfold.AddListener(_UpdateSortShopScrollItemList);
				_dicShopScrollItem[shopClass].Add(shopScrollItem);
			}
			
			shopScrollItem.SetTabInfo(categoryData);			
		}

		// Restacks with the current sizes; further restacks follow as each section finishes its
		// layout.
		_UpdateSortShopScrollItemList();
	}

	public void _UpdateSortShopScrollItemList()
	{
		// Restacks only the class from the last CreateShopScrollList, whichever section raised the
		// event.
		if (_dicShopScrollItem[_shopClass].Count == 0)
			return;

		RectTransform scrollItemTopCharacter = _topcharacter.GetComponent<RectTransform>();
		// The header is placed below its BG and FrameBG_Top heights. Example: 300 + 50 puts it at
		// y -350.
		float topCharacterY = -(_topcharacterBG.GetComponent<RectTransform>().sizeDelta.y + _topcharacterBG_Top.GetComponent<RectTransform>().sizeDelta.y);
		scrollItemTopCharacter.anchoredPosition3D = new Vector3(0f, topCharacterY);

		// Example: spacing 10, offset 20 and a header at -350 put the first section at -380. A
		// 400-high section moves the next one to -790.
		float itemY = -_scrollItemSpacing - _TopCharacterBottomOffset + topCharacterY;

		for (int i = 0; i < _dicShopScrollItem[_shopClass].Count; ++i)
		{
			fcUI_ShopScrollItem item = _dicShopScrollItem[_shopClass][i];

			if (item == null || !item.gameObject.activeSelf)
				continue;

			RectTransform scrollItem = item.GetComponent<RectTransform>();
			scrollItem.anchoredPosition3D = new Vector3(0f, itemY);
			//! 다음 아이템과의 간격.
			itemY -= item.PreferredSize.y + _scrollItemSpacing;
		}

		// The content is at least as tall as the panel. abs(itemY) includes one trailing spacing.
		content.sizeDelta = new Vector2(content.sizeDelta.x, Mathf.Max(base.gameObject.GetComponent<RectTransform>().sizeDelta.y, Mathf.Abs(itemY)));
	}

	/// <summary>
	/// Focuses the first section whose current pool holds productKey, walking every class and
	/// hidden sections too. movetoCash limits the search to Cash sections.
	/// </summary>
	public void MoveScrollToProduct(int productKey, bool movetoCash = false)
	{
		foreach(var shoptype in _dicShopScrollItem)
		{
			bool isbreak = false;

			foreach(var item in shoptype.Value)
			{
				if (movetoCash)
				{
					if(item.p_Shop_category != Shop_Category.Cash)
						continue;
				}

				if(item.FindScrollToProduct(productKey) == false)
					continue;

				SetFocusChildObject(item.gameObject);
				isbreak = true;
				break;
			}

			if(isbreak)
				break;
		}
	}

	/// <summary>
	/// Sums across all classes, hidden sections included.
	/// </summary>
	public int GetFreeCount()
	{		
		int count = 0;
		foreach (var shoptypes in _dicShopScrollItem)
		{
			foreach (var item in shoptypes.Value)
			{
				count += item.GetFreeCount();
			}
		}
		return count;
	}

	//! 함수
	public void UpdateChangeViewOnEnable(int shopClass)
	{
		CreateShopScrollList(shopClass);
	}

	public void Destroy()
	{
	}
}

/*
 * Shows one collapsible company section, with a header button and a grid of product items.
 * `SetTabInfo` sets the title and creates one `fcUI_CompanyItem` per slot that has product data,
 * keys each by product key, and adds them to the grid. A coroutine then waits for the grid to lay
 * out its children and unfolds the section. Every fold or unfold recomputes the section size from
 * the header and the visible grid, writes it to the section's RectTransform, and raises
 * `_OnToggleCompanyTabUnfold` so listeners can re-lay out around the new size.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using System.Collections;
using UnityEngine.Events;

public class fcUI_CompanyScrollItem : fcMono
{
	private GameObject												_goTabButton = null;
	private GameObject												_goItemList = null;
	private fcUI_GridLayoutGroup									_gridLayoutGroup = null;
	private Text													_titleText = null;
	private Vector2													_preferredSize = new Vector2();
	
	private RectTransform											_backgroundTransform;
	/// <summary>
	/// Raised after every size change from fold or unfold; its listeners are removed in OnDestroy.
	/// </summary>
	public UnityEvent												_OnToggleCompanyTabUnfold = new UnityEvent();
	/// <summary>
	/// Keyed by product key. `Dictionary.Add` throws if two slots carry the same product key.
	/// </summary>
	private Dictionary<int, fcUI_CompanyItem>						_companyItems = new Dictionary<int, fcUI_CompanyItem>();


	public Vector2 PreferredSize				{ get { return _preferredSize; } }
	public Dictionary<int, fcUI_CompanyItem> companyItems { get { return _companyItems; } }

	void Awake()
	{
		// Falls back to this object's own RectTransform when none was assigned.
		if(!_backgroundTransform)
		{
			_backgroundTransform = gameObject.GetComponent< RectTransform >();
		}

		_goTabButton	= fcUIUtil.FindChild( gameObject, "TabButton" );
		_goItemList		= fcUIUtil.FindChild( gameObject, "ItemList" );

		_gridLayoutGroup = _goItemList.GetComponent< fcUI_GridLayoutGroup >();

		// 회사명
		fcUIUtil.FindComponent<Text>( _goTabButton, "Text", ref _titleText, false	);
	}

	void OnDestroy()
	{
		_OnToggleCompanyTabUnfold.RemoveAllListeners();
	}

	public void SetCompanyCategoryUnfold( bool isUnfold )
	{
		fcUIUtil.SetActive( _goItemList, isUnfold );

		_UpdatePreferredSize();
		_OnToggleCompanyTabUnfold.Invoke();
	}

	public void SetTabInfo( fcDataInfoCompany companyData )
	{
		if( companyData == null )
		{
			return;
		}

		_titleText.text = companyData._name;
		
		GameObject goCompanyItem = fcResourceManager.LoadPrefab(AssetName.Prefab.COMPANY_RESULT_ITEM, fcE_Preload_Type.None);
		// Slots without product data are skipped, so there can be fewer items than `slotNum`. The
		// "Item"+i name still keeps the slot index.
		for(int i = 0; i < companyData.slotNum; ++i)
		{
			var productData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCompanyProduct>( companyData.slotProductKey[i], fcE_DATAINFO_TYPE.CompanyProduct );

			if( productData == null )
			{
				continue;
			}

			GameObject newGameObject				= GameObject.Instantiate( goCompanyItem );
			newGameObject.name						= "Item" + i;

			RectTransform objectTransform			= newGameObject.GetComponent< RectTransform >();
			objectTransform.anchoredPosition3D		= Vector3.zero;
			objectTransform.localScale				= Vector3.one;

			fcUI_CompanyItem rewardItem				= newGameObject.GetComponent< fcUI_CompanyItem >();

			// Passes the loop index as the item's slot number.
			rewardItem.SetData( companyData, productData, i );

			_companyItems.Add( companyData.slotProductKey[i], rewardItem );
			_gridLayoutGroup.AddScrollItem( newGameObject );
		}

		// Started by name so it can also be stopped by name.
		StartCoroutine( "_UpdateSize" );
	}

	// 하나의 아이템 안에 GridLayout이 2개가 있어 위치를 조정해줘야한다.
	private IEnumerator _UpdateSize()
	{
		// 1프레임 기다린 후 Layout을 수정해준다.
		yield return null;

		// Unfolds only after the grid has finished placing its children, so the computed size
		// includes them.
		yield return _gridLayoutGroup.UpdateChildrenPosition();
		SetCompanyCategoryUnfold( true );
	}

	
	private void _UpdatePreferredSize()
	{
		// Width and height are computed separately and written straight to the background rect.
		_preferredSize.Set( ComputePreferredWidth, ComputePreferredHeight );
		_backgroundTransform.sizeDelta = _preferredSize;
	}

	public float ComputePreferredWidth
	{
		get
		{
			float preferredWidth = 0.0f;

			RectTransform tempRectTransform = _goTabButton.GetComponent< RectTransform >();
			// Width is the larger of the header's scaled width and, when the grid is visible, the
			// grid's scaled width.
			preferredWidth = Mathf.Max( preferredWidth, tempRectTransform.sizeDelta.x * tempRectTransform.localScale.x );

			if( _goItemList.activeSelf )
				preferredWidth = Mathf.Max( preferredWidth, _gridLayoutGroup.rectTransform.rect.width * _gridLayoutGroup.rectTransform.localScale.x );

			return preferredWidth;
		}
	}

	public float ComputePreferredHeight
	{
		get
		{
			float preferredHeight = 0.0f;

			RectTransform tempRectTransform = _goTabButton.GetComponent< RectTransform >();

			preferredHeight = tempRectTransform.sizeDelta.y * tempRectTransform.localScale.y;

			if( _goItemList.activeSelf )
				preferredHeight = Mathf.Max( preferredHeight, -_gridLayoutGroup.rectTransform.anchoredPosition3D.y + _gridLayoutGroup.preferredHeight * _gridLayoutGroup.rectTransform.localScale.y );

			return preferredHeight;
		}
	}

	/// <summary>
	/// Empties the grid and destroys every item's GameObject; the section itself stays.
	/// </summary>
	public void Destroy()
	{
		_gridLayoutGroup.ResetScrollItem();

		foreach( var pair in _companyItems )
		{
			GameObject.Destroy( pair.Value.gameObject );
		}
		_companyItems.Clear();
	}

	public void UpdateSlot( int productKey )
	{
		fcUI_CompanyItem companyItem = null;

		// Product keys this section does not hold are ignored.
		if(!_companyItems.TryGetValue( productKey, out companyItem ) )
			return;
		companyItem.UpdateSlot();
	}
}

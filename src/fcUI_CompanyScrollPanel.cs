/*
 * Builds and lays out the vertical scroll list of company sections. On Start,
 * `_CreateCompanyScrollList` creates one `fcUI_CompanyGroupItem` per company in the data manager
 * and records it in three parallel lists and a dictionary keyed by company key.
 * `_UpdateContentSize` then polls each frame until every group reports its child positions done.
 * After that it stacks the children top-down and sizes the content. `OnEnable` restarts that wait
 * if a disable interrupted it. `UpdateSlot` maps a product key to its company key and forwards the
 * refresh to that company's group.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
using System.Collections;
using UnityEngine.Events;

[ RequireComponent( typeof( RectTransform ) ) ]
public class fcUI_CompanyScrollPanel : fcUI_ScrollRect
{
	/// <summary>
	/// Set by the most recent Awake.
	/// </summary>
	private static fcUI_CompanyScrollPanel _instance = null;
	public static fcUI_CompanyScrollPanel instance	{ get { return _instance; } set { _instance = value; } }

	/// <summary>
	/// Filled together in creation order, so one index points to the same company in each list.
	/// </summary>
	private List< GameObject >															_lstTabObject				= new List< GameObject >();
	private List< RectTransform >														_lstTabObjectTransform		= new List< RectTransform >();
	private List<fcUI_CompanyGroupItem >												_lstCompanyGroupItem		= new List<fcUI_CompanyGroupItem>();
	
	/// <summary>
	/// True once the groups exist. Together with `_isDoneUpdateContentObjectSize`, it tells
	/// OnEnable whether sizing must be restarted.
	/// </summary>
	private bool																		_isStartUpdateContentObjectSize		= false;
	private bool																		_isDoneUpdateContentObjectSize		= false;

	public float																		_scrollItemSpacing			= 10.0f;
	
	private Dictionary< int, fcUI_CompanyGroupItem>								_companyScrollItems			= new Dictionary< int, fcUI_CompanyGroupItem >();

	// GET/SET
	public List< GameObject >							lstTabObject				{ get { return _lstTabObject; } }
	public List< RectTransform >						lstTabObjectTransform		{ get { return _lstTabObjectTransform; } }
	public List<fcUI_CompanyGroupItem >				p_lstCompanyGroupItem		{ get { return _lstCompanyGroupItem; } }		//보조창에서 체크 할때 씀...

	// #. UNITY API
	protected override void Awake()
	{
		base.Awake();
		instance = this;
	}

	protected override void Start()
	{
		base.Start();
		_parentScrollRect = fcUI_MainSlidePanelView.instance;
		StartCoroutine( _CreateCompanyScrollList() );
	}

	protected override void OnDestroy()
	{
		_DestroyChilds();
		base.OnDestroy();
	}

	// #. PRIVATE METHOD
	private IEnumerator _CreateCompanyScrollList()
	{
		// Returns with nothing built when there is no content, the prefab is missing, or the
		// prefab lacks `fcUI_CompanyGroupItem`.
		if( content == null )
		{
			yield break;
		}

		GameObject goCompanyTabPrefab = fcResourceManager.LoadPrefab(AssetName.Prefab.COMPANY_TAB_V, fcE_Preload_Type.None );

		if( goCompanyTabPrefab == null )
		{
			yield break;
		}

		if( goCompanyTabPrefab.GetComponent< fcUI_CompanyGroupItem >() == null )
		{
			yield break;
		}

		// Clears any earlier groups before rebuilding.
		_DestroyChilds();

		int count	= 0;

		foreach( fcDataInfoCompany dataCompany in fcSingleton<fcDataManager>.Instance._dataCompany )
		{
			GameObject goCompanyScrollItem;
			fcUIUtil.CreateUIInstanceObject(out goCompanyScrollItem, goCompanyTabPrefab, content.gameObject, "Company" + dataCompany._key.ToString() );

			fcUI_CompanyGroupItem companyGroupItem	= goCompanyScrollItem.GetComponent< fcUI_CompanyGroupItem >();
			companyGroupItem.SetData( dataCompany );
			companyGroupItem.RefreshCompanyItemList( true );

			_lstTabObject.Add( goCompanyScrollItem );
			_lstTabObjectTransform.Add( goCompanyScrollItem.GetComponent< RectTransform >() );
			_lstCompanyGroupItem.Add( companyGroupItem );
			// `Dictionary.Add` throws on a repeated company key.
			_companyScrollItems.Add( dataCompany._key, companyGroupItem );

			++ count;

			// A frame is yielded only after each of the first five companies. With 8 companies,
			// the last three are created in one frame.
			if( 5 >= count )
			{
				yield return null;
			}
		}

		_isStartUpdateContentObjectSize		= true;
		_isDoneUpdateContentObjectSize		= false;

		// Stops any running copy first, so only one sizing pass runs.
		StopCoroutine( "_UpdateContentSize" );
		StartCoroutine( "_UpdateContentSize" );
	}

	private IEnumerator _UpdateContentSize()
	{
		// Waits one frame, then checks every frame. An empty dictionary counts as done at once.
		yield return null;

		bool isUpdateDone	= false;
		while( !isUpdateDone )
		{
			isUpdateDone	= true;

			foreach( fcUI_CompanyGroupItem item in _companyScrollItems.Values )
			{
				if( item.isUpdateChildPositionDone )
					continue;

				isUpdateDone	= false;
				break;
			}

			if( isUpdateDone )
			{
				break;
			}
			else
			{
				yield return null;
			}
		}

		UpdateContentObjectSize();
		_isDoneUpdateContentObjectSize		= true;
	}

	/// <summary>
	/// Places each active child at the running y, starting from 0, then moves the running y down by
	/// height times pivot.y. For two children of height 200 with pivot.y 1, the y values are 0 and
	/// -200 and the content height is 400, plus the margin.
	/// </summary>
	public override void UpdateContentObjectSize()
	{
		if( content == null )
		{
			return;
		}

		Vector2 newContentSize	= _defaultContentSize;
		float fDefaultLastPosY	= 0.0f;

		//GetChild로 접근하면 단말에 따라 정렬이 꼬이는 문제가 있어 foreach 사용
		foreach( Transform trans in content.transform )
		{
			if( trans.gameObject.activeInHierarchy == false )
			{
				continue;
			}
			RectTransform rectTransform	= trans as RectTransform;
			rectTransform.anchoredPosition = new Vector2( rectTransform.anchoredPosition.x, fDefaultLastPosY );

			fDefaultLastPosY	-= rectTransform.rect.height * rectTransform.pivot.y;

			// Width is each child's x plus half its width; the largest value wins.
			newContentSize.x		= Mathf.Max( newContentSize.x, rectTransform.anchoredPosition.x + rectTransform.rect.width * 0.5f );
			newContentSize.y		= Mathf.Max( newContentSize.y, (rectTransform.anchoredPosition.y) * -1.0f + rectTransform.rect.height * ( rectTransform.pivot.y ) );
		}

		if( content.transform.childCount > 0 )
		{
			newContentSize.y		+= _contentMarginHeight;
		}

		// The scroll position is saved before resizing and restored after, so the view does not
		// jump.
		float contentBarPos		= contentScroll;
		content.sizeDelta		= newContentSize;
		contentScroll			= contentBarPos;
	}

	private void _DestroyChilds()
	{
		foreach( fcUI_CompanyGroupItem companyScorollItem in _companyScrollItems.Values )
		{
			// Destroys only the group components; their GameObjects are destroyed through
			// `_lstTabObject` in the next loop.
			GameObject.Destroy( companyScorollItem );
		}

		foreach( GameObject tabObject in _lstTabObject )
		{
			GameObject.Destroy( tabObject );
		}

		_companyScrollItems.Clear();
		_lstTabObject.Clear();
		_lstTabObjectTransform.Clear();
		_lstCompanyGroupItem.Clear();
	}

	// #. PUBLIC METHOD

	public void UpdateAllSlot()
	{
		foreach(var pair in _companyScrollItems)
		{
			pair.Value.UpdateProductAll();
		}
	}

	public void UpdateSlot(int productKey)
	{
		int companyKey = 0;
		// Products without a company mapping, or whose company has no group, are ignored.
		if(!fcSingleton<fcDataManager>.Instance._companyKeyByProductKey.TryGetValue(productKey, out companyKey))
			return;
		fcUI_CompanyGroupItem companyGroupItem = null;
		if(!_companyScrollItems.TryGetValue(companyKey, out companyGroupItem))
			return;
		companyGroupItem.UpdateProduct(productKey);
	}

	// 활성화
	protected override void OnEnable()
	{
		base.OnEnable();

		// Unity stops coroutines when an object is disabled, so an unfinished sizing pass is
		// started again here.
		if( _isStartUpdateContentObjectSize
			&&	false == _isDoneUpdateContentObjectSize )
		{
			StopCoroutine( "_UpdateContentSize" );
			StartCoroutine( "_UpdateContentSize" );
		}
	}

	/// <summary>
	/// Returns the list position of the company, or 0 when it is not found, which matches the first
	/// entry.
	/// </summary>
	public int GetCompanyScrollIndex( int companyKey )
	{
		for(int i =0; i < _lstCompanyGroupItem.Count; ++i)
		{
			if(_lstCompanyGroupItem[i].compnayKey	== companyKey )
			{
				return i;
			}
		}

		return 0;
	}

	/// <summary>
	/// Sums `canMakeProductCount` over every group.
	/// </summary>
	public int GetCanMakeProductCount()
	{
		int AllCount = 0;
		
		_lstCompanyGroupItem.ForEach( x=>
			{
				AllCount += x.canMakeProductCount;
			} );

		return AllCount;
	}
}

/*
 * Shows one purchased package's name, description, image and remaining count, along with the
 * reward items it grants, including any daily rewards. Opening takes the cash-shop entry as its
 * parameter. _Refresh then finds the player's matching package info and either fills the view or
 * closes the popup when the entry or the info is missing. Reward slots are cloned from a hidden
 * template under the grid, kept in _lstItems and reused across refreshes; any extra slots are
 * hidden. Shop-product sync notifications re-run the refresh while the popup is active, and
 * pressing a slot shows its tooltip at a position computed once in OnAwake.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class fcUI_MyPackageDetailPopup : fcUI_PopupBase
{
	[SerializeField]	private fcUIButton		_cover_Close = null;
	[SerializeField]	private fcUIButton		_X_Close = null;

	[SerializeField]	private Text			_titleText		= null;
	[SerializeField]	private fcUIButton		_buttonOk		= null;
	[SerializeField]	private Text			_buttonText		= null;
	[SerializeField]	private GridLayoutGroup	_grid			= null;
	[SerializeField]	private ScrollRect		_scrollrect		= null;

	[SerializeField]	private Text			_detailname		= null;

	[SerializeField]	private Text			_remainCountText	= null;
	[SerializeField]	private Text			_remainCountValue	= null;
	
	[SerializeField]	private Image			_productImg			= null;

	/// <summary>
	/// The grid's designed height, restored whenever six or fewer rewards fit without scrolling.
	/// </summary>
	private float _origin_gridSizeY = 0.0f;

	/// <summary>
	/// Inactive template slot found under the grid. Each new slot is an Instantiate copy of it.
	/// </summary>
	private GameObject _makeItem = null;

	private fcDataInfoCashShop _cashShopData = null;
	private List<ItemInPackage> _lstItems = new List<ItemInPackage>();
	/// <summary>
	/// Computed once from the ToolTipPosition child and reused for every slot's tooltip.
	/// </summary>
	private Vector3 _tooltipPos = Vector3.zero;


    public override fcE_UI_Type p_ui_type { get { return fcE_UI_Type.Popup_Hero_Lobby_MyPackageDetailPopup; } }

    protected override void _Inner_Bind()
    {
        base._Inner_Bind();
		this.Bind<fcSyncSendInfo_Basic>( fcE_SyncSpecific.Shop_Product_AccountPenstionUpdate 	, this._OnNotifyMyPackageUpdate );
		this.Bind<fcSyncSendInfo_Basic>( fcE_SyncSpecific.Shop_Product_DailyPackageUpdate 	, this._OnNotifyMyPackageUpdate );
	}


    protected override void _Inner_UnBind()
    {
        base._Inner_UnBind();
		this.UnBind<fcSyncSendInfo_Basic>( fcE_SyncSpecific.Shop_Product_AccountPenstionUpdate , this._OnNotifyMyPackageUpdate );
		this.UnBind<fcSyncSendInfo_Basic>( fcE_SyncSpecific.Shop_Product_DailyPackageUpdate , this._OnNotifyMyPackageUpdate );
    }


	protected override void OnAwake()
	{
		base.OnAwake();

		_cover_Close.onClick.AddListener( _CloseWindow);
		_X_Close.onClick.AddListener( _CloseWindow);
		_buttonOk.onClick.AddListener( _CloseWindow);

		_remainCountText.text 	= fcSingleton<fcGameText>.Instance.GetText( "UI_MyPackage_RemainCount");
		_buttonText.text 		= fcSingleton<fcGameText>.Instance.GetText( "UI_SYSTEM_Confirm");

		// Captured before any resize, so this is the layout's own height.
		_origin_gridSizeY = _grid.GetComponent<RectTransform>().sizeDelta.y;

		_makeItem = fcUIUtil.FindChild( _grid.gameObject, "PackageItem");
		// Hidden so the template never shows as an empty reward slot.
		_makeItem.SetActive(false);

		GameObject toolTip = fcUIUtil.FindChild( gameObject, "ToolTipPosition");
		_tooltipPos = fcUI_PlayerTooltip.p_instance.CalcTooltipPosition( fcUI_PlayerTooltip.TooltipType.Item, toolTip, new Vector3( 0.0f, 0.0f, 0.0f), null);
	}


	protected override void _OpenUI( object param = null)
	{
		base._OpenUI( param);

		// A param of any other type gives null, which makes _Refresh close the popup.
		_cashShopData = param as fcDataInfoCashShop;

		_Refresh();
	}

	private void SetData( fc_MyPackageInfo info)
	{
		_titleText.text 		= _cashShopData._product_name;
		_detailname.text 		= _cashShopData._simple_desc;
		_productImg.sprite 		= fcResourceManager.Load<Sprite>( _cashShopData._product_res_img);
		_remainCountValue.text 	= info.p_strRemainCount;

		var rewardData 		= fcSingleton<fcDataManager>.Instance.GetRewardGroupData( _cashShopData._reward_group_key);
		var dailyRewardData = fcSingleton<fcDataManager>.Instance.GetRewardGroupData( _cashShopData._dailyRewardGroupKey);

		var totalRewardDataList = new List<fcDataInfoReward>();
		totalRewardDataList.AddRange(rewardData);

		// Index of the last base reward. Later slots come from the daily group and get the daily
		// marker. With 4 base rewards this is 3, so slots 4 and onward are flagged as daily.
		var countForDaily = rewardData.Count - 1;

		if( null != dailyRewardData)	// 추가 보상
			totalRewardDataList.AddRange(dailyRewardData);

		// Creates only the missing slots. For example, 8 rewards with 5 existing slots adds 3, and
		// none are added when there are already enough.
		for( int i = 0, iCount = totalRewardDataList.Count - _lstItems.Count; i < iCount; i++)
		{
			AddItem();
		}

		var rewardCount = 0;

		for( int i = 0, iCount = _lstItems.Count; i < iCount; i++)
		{
			// Slots left over from an earlier, larger package are hidden rather than destroyed.
			if( totalRewardDataList.Count <= i)
			{
				_ShowItemSlot( i, false, null);
			}
			else
			{
				_ShowItemSlot( i, true, totalRewardDataList[i], i > countForDaily);

				rewardCount++;
			}
		}

		// 보상 갯수에 따른, Grid Size 조정
		Vector2 gridSize = _grid.GetComponent<RectTransform>().sizeDelta;

		// The row count rounds up over three columns. For 7 rewards, 7/3 = 2 plus 1 for the
		// partial row gives 3 rows of cell height plus spacing; 9 rewards gives exactly 3 rows.
		if( rewardCount > 6)		// 2줄 수준에서 스크롤 사용
		{
			var cellSizeHeight  = _grid.cellSize.y + _grid.spacing.y;
			var lineCountBySlot = rewardCount % 3 == 0 ? 0 : 1;

			gridSize.y = ( ( rewardCount / 3) + lineCountBySlot) * cellSizeHeight;
		}
		else
			gridSize.y = _origin_gridSizeY;


		_grid.GetComponent<RectTransform>().sizeDelta = gridSize;

		// Scrolls back to the top after the content height changes.
		_scrollrect.verticalNormalizedPosition = 1.0f;
	}
	

    protected override void _CloseWindow()
    {
        base._CloseWindow();
    }
    
	/// <summary>
	/// rewardData is read only when show is true, so hidden slots can pass null.
	/// </summary>
	private void _ShowItemSlot( int index, bool show, fcDataInfoReward rewardData, bool showDaily = false)
	{
		_lstItems[index]._gameObject.SetActive(show);

		if( show)
		{
			var itemInPackage = _lstItems[index];

			itemInPackage._imageItem.sprite =  fcUIUtil.GetRewardSprite(rewardData);
			itemInPackage._textAmount.text	= rewardData._rewardValue.ToString();

			// Tooltip strings are stored on the slot so a later press can show them without
			// recomputing.
			fcUIUtil.GetRewardTypeToolTipText( rewardData, out itemInPackage._titletext, out itemInPackage._desctext);

			itemInPackage._dailyImage.gameObject.SetActive( showDaily);
		}
	}

	private void AddItem()
	{
		var itemgo	= Instantiate(_makeItem);

		var itemInpackage = new ItemInPackage();

		itemInpackage._gameObject = itemgo;

		fcUIUtil.FindComponent<Image>( 		itemInpackage._gameObject, "ItemIcon", 	ref itemInpackage._imageItem, 	false);
		fcUIUtil.FindComponent<Text>( 		itemInpackage._gameObject, "Amount", 	ref itemInpackage._textAmount, 	false);
		fcUIUtil.FindComponent<fcUIButton>( itemInpackage._gameObject, "Frame", 	ref itemInpackage._tooltipbtn, 	false);
		fcUIUtil.FindComponent<Image>( 		itemInpackage._gameObject, "DailyImage",ref itemInpackage._dailyImage, 	false);
		fcUIUtil.FindComponent<Text>( 		itemInpackage._gameObject, "Text",		ref itemInpackage._textdaily, 	false);

		itemInpackage._textdaily.text	= fcSingleton<fcGameText>.Instance.GetText( "UI_Shop_Package_DailyItem");

		// The new slot's index is the list count before it is added. The press-down handler
		// captures it, so each slot opens its own tooltip.
		var index = _lstItems.Count;

		itemInpackage._tooltipbtn.onPressDown.AddListener(() => _ShowToolTip( index));
		itemInpackage._tooltipbtn.onPressUp.AddListener( _CloseToolTip);

		_lstItems.Add(itemInpackage);

		// Passing false keeps the clone's local layout values rather than preserving its world
		// position.
		itemgo.transform.SetParent( _grid.transform, false);
	}

	private void _ShowToolTip(int index)
	{
		fcUI_PlayerTooltip.p_instance.ShowTooltip( fcE_REWARD_TYPE.Item_Key, _tooltipPos, _lstItems[index]._titletext, _lstItems[index]._desctext);
	}

	void _CloseToolTip()
	{
		fcUI_PlayerTooltip.p_instance.CloseTooltip();
	}

	#region 연동

	private void _OnNotifyMyPackageUpdate( fcSyncSendInfo_Basic sendinfo)
	{
		// Notifications that arrive while the popup is hidden are ignored, because _OpenUI
		// refreshes on the next open anyway.
		if( gameObject.activeInHierarchy)
		_Refresh();

	}

	private void _Refresh()
	{
		if( _cashShopData == null)
		{
			_CloseWindow();
			return;
		}

		var mypacakgeInfo = fcSingleton<fcPlayerInfo>.Instance.GetMyPackageInfo();

		// Matches the player's owned packages to this shop entry by product key.
		var info = mypacakgeInfo.Find( x=> x.p_Productkey == _cashShopData._key);

		if( info != null)
			SetData( info);
		else
			_CloseWindow();
	}
	#endregion 

	/// <summary>
	/// Holds one slot's child components, found by child name in AddItem, plus the tooltip strings
	/// filled in _ShowItemSlot.
	/// </summary>
	class ItemInPackage
	{
		public GameObject 	_gameObject;

		public Image 		_imageItem;
		public Text			_textAmount;

		public fcUIButton 	_tooltipbtn;

		public Image 		_dailyImage;
		public Text			_textdaily;

		public string		_titletext 	= string.Empty;
		public string		_desctext 	= string.Empty;
	}

}

/*
 * Lists every package the player owns. Opening the popup, and each shop-product sync notification
 * while it is active, runs _Refresh. _Refresh reloads the player's package list, sizes the scroll
 * content to its count, and hands the list to the group item, which builds the rows. Both close
 * buttons share _CloseWindow.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class fcUI_MyPackageListPopup : fcUI_PopupBase
{
	[SerializeField]	private fcUIButton		_cover_Close = null;
	[SerializeField]	private fcUIButton		_X_Close	= null;

	[SerializeField]	private Text			_titleText 	= null;

	[SerializeField]    private fcUI_ScrollRect          _scroll = null;
    [SerializeField]    private fcUI_MyPackageGroupItem  _groupItem = null;

	/// <summary>
	/// Replaced on each refresh by the list the player info returns.
	/// </summary>
	List<fc_MyPackageInfo> _lstmyPackage = new List<fc_MyPackageInfo>();

    public override fcE_UI_Type p_ui_type { get { return fcE_UI_Type.Popup_Hero_Lobby_MyPackageListPopup; } }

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

		_titleText.text = fcSingleton<fcGameText>.Instance.GetText( "UI_MyPackage_Title");
    }


	protected override void _OpenUI( object param = null)
	{
		base._OpenUI( param);

		_Refresh();
	}

    protected override void _CloseWindow()
    {
        base._CloseWindow();
    }


	private void _CheckPackage()
	{
		_lstmyPackage.Clear();

		_lstmyPackage = fcSingleton<fcPlayerInfo>.Instance.GetMyPackageInfo();
	}

	#region 연동

	private void _OnNotifyMyPackageUpdate( fcSyncSendInfo_Basic sendinfo)
	{
		// Updates that arrive while the popup is hidden are skipped, because opening refreshes
		// anyway.
		if( gameObject.activeInHierarchy)
		_Refresh();
	}
	private void _Refresh()
	{
		_CheckPackage();

		// The content is sized from the count first, then rows are built from the same list.
		_scroll.UpdateContentObjectSize( _groupItem, _lstmyPackage.Count, 1.0f);

		_groupItem.RefreshList( _lstmyPackage);
	}
	#endregion 연동
}

/*
 * Shows one row of the player's package list: icon, name and remaining count, plus a button that
 * opens the detail popup for that package's cash-shop entry. SetData resolves the entry by product
 * key and hides the row when none exists. UpdateItem, used when the row is recycled, finds the
 * player's package by key and passes it to SetData.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcUI_MyPackageListItem : ScrollItem
{
	[SerializeField] private Image		_packageIcon 	= null; 	
	[SerializeField] private Text		_packageName 	= null;

	[SerializeField] private Text		_remainCountText 	= null;
	[SerializeField] private Text		_remainCountValue 	= null;

	[SerializeField] private fcUIButton	_detailBtn 		= null;
	[SerializeField] private Text		_btn_text		= null;

	private fcDataInfoCashShop _cashData = null;

	protected override void _OnAwake()
	{
		base._OnAwake();

		_detailBtn.onClick.AddListener( _OnClickDetail);
		_remainCountText.text 	= fcSingleton<fcGameText>.Instance.GetText( "UI_MyPackage_RemainCount");
		_btn_text.text			= fcSingleton<fcGameText>.Instance.GetText( "UI_MyPackage_Info");
	}

	public void SetData( fc_MyPackageInfo info)
	{
		// Written before the lookup, so the count is set even if the row is then hidden.
		_remainCountValue.text = info.p_strRemainCount;

		_cashData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCashShop>( info.p_Productkey, fcE_DATAINFO_TYPE.CashShop);

		if( null == _cashData)
		{
			gameObject.SetActive(false);
			return;
		}

		_packageName.text 	= _cashData._product_name;
		_packageIcon.sprite = fcResourceManager.Load<Sprite>(_cashData._product_res_img);
	}

	public override void UpdateItem(ulong key)
	{
		var mypacakgeInfo = fcSingleton<fcPlayerInfo>.Instance.GetMyPackageInfo();

		var info = mypacakgeInfo.Find( x=> x.p_Productkey == (int)key);

		// If no package matches, the row keeps its previous content.
		if( info != null)
			SetData( info);
	}

	private void _OnClickDetail()
	{
		// The detail popup reads this cached entry as its open parameter.
		fcSingleton<fcUIManager>.Instance.OpenUI( fcE_UI_Type.Popup_Hero_Lobby_MyPackageDetailPopup, _cashData);
	}
}

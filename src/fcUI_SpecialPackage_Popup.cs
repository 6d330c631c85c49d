/*
 * Special package popup. Binding ties any shop buy-success sync to closing the window. OnAwake
 * wires the full-screen cover and the X button to close and sets the fixed texts. _OpenUI passes
 * its parameter to SetData, which closes the window when there is no package info. Otherwise it
 * fills the normal and premium detail panels with their sold-out flags, colours the ribbon, loads
 * the character sprite and writes the unlock level into the level text.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcUI_SpecialPackage_Popup : fcUI_PopupBase
{
	[SerializeField]
	private fcUIButton	_coverBtn;				//창닫기용 (화면 전체) 버튼
	[SerializeField]
	private fcUIButton	_X_Btn;					//창닫기 버튼

	[SerializeField]
	private Image		_ribbon;
	[SerializeField]
	private Image		_characterImg;	//캐릭터 이미지

	[SerializeField]
	private Text		_main_Title;		//메인 상단 타이틀

	[SerializeField]
	private Text		_specialText;		//스페셜 팩키지 텍스트.
	[SerializeField]
	private Text		_levelText;		//레벨제한 텍스트.
	[SerializeField]
	private Text		_infoText1;		//기간제
	[SerializeField]
	private Text		_infoText2;		//1회 한정.

	[SerializeField]
	private fcUI_SpecialPackage_Detail	_normalPackage;
	[SerializeField]
	private fcUI_SpecialPackage_Detail	_premiumPackage;

	private fcShopSpecialPackageInfo _info;

	public override fcE_UI_Type p_ui_type
	{
		get
		{
			return fcE_UI_Type.Popup_Hero_Lobby_SpecialPackage;
		}
	}

	protected override void _Inner_Bind()
	{
		// Bound for buy-success events so that a completed purchase closes the popup through
		// _OnNotifyBuySuccess.
		base.Bind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Shop_Product_BuySuccess, this._OnNotifyBuySuccess);
	}

	protected override void _Inner_UnBind()
	{
		base.UnBind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Shop_Product_BuySuccess, this._OnNotifyBuySuccess);
	}

	protected override void OnAwake()
	{
		base.OnAwake();

		// The full-screen cover and the X button close the popup the same way.
		this._coverBtn.onClick.AddListener(_CloseWindow);
		this._X_Btn.onClick.AddListener(_CloseWindow);

		this._specialText.text = fcSingleton<fcGameText>.Instance.GetText("UI_Shop_SPecialPackage_SpecailTitle");
		this._infoText1.text = fcSingleton<fcGameText>.Instance.GetText("UI_Shop_SpecialPackage_InfoText1");
		this._infoText2.text = fcSingleton<fcGameText>.Instance.GetText("UI_Shop_SpecialPackage_InfoText2");

		this._main_Title.text = fcSingleton<fcGameText>.Instance.GetText("UI_Shop_SpecialPackage_Name");
	}
	protected override void _OpenUI(object param = null)
	{
		base._OpenUI(param);

		SetData(param as fcShopSpecialPackageInfo);
	}

	protected override void _CloseWindow()
	{
		base._CloseWindow();
	}

	private void SetData(fcShopSpecialPackageInfo info)
	{
		this._info = info;

		// A null parameter, or one of another type (which the as cast turns into null), closes the
		// window without filling anything.
		if( this._info == null )
		{
			this._CloseWindow(); return;
		}

		this._normalPackage.SetData( info.p_NormalData, info.p_NormalSoldOut );
		this._premiumPackage.SetData( info.p_PremiumData, info.p_PremiumSoldOut );

		//이미지 및 텍스트 셋팅.
		Color color = new Color();
		// The ribbon keeps its prefab colour when the HTML string does not parse. A value such as
		// "#FF0000" sets it to red.
		if( ColorUtility.TryParseHtmlString( this._info.p_Data._ribboncolor, out color ) )
		{
			this._ribbon.color = color;
		}
		this._characterImg.sprite = fcResourceManager.Load<Sprite>( this._info.p_Data._characterImage );
		
		//레벨제한 텍스트에서 레벨을 바꿔치기 합니다.
		string text = fcSingleton<fcGameText>.Instance.GetText("UI_Shop_SPecailPackage_UnLockLevel");
		// {Level} is replaced by the normal package's unlock level, so with a level of 20 the text
		// shows 20 where the placeholder was.
		this._levelText.text = text.Replace( "{Level}", this._info.p_NormalData._unlockLevel.ToString() );
	}

	/// <summary>
	/// Closes on every buy success event, whichever product was bought.
	/// </summary>
	private void _OnNotifyBuySuccess(fcSyncSendInfo_Basic sendinfo)
	{
		this._CloseWindow();
	}
}

/*
 * Shows a pop-up action menu over a selected equipment item and sends each button press to the
 * matching screen. Awake gives every assigned button a game-text label and wires it to
 * OnHandleClickedMenu with a fixed key string. OpenMenu must run before any click, because it
 * places the menu on the item, shows only the buttons the item allows, and stores the item that
 * every handler reads. After any key, matched or not, the inventory panel is told to close its
 * item select menu.
 */
using UnityEngine;
using UnityEngine.UI;


/* @brief : 버튼 클릭시 선택 인벤토리에 상태에 따라 아이템 드래그 메뉴(강화하기,분해하기..등)
 */

public class fcUI_EquipmentMenu : fcMono {
	
	[SerializeField]
	private RectTransform				_rt;
	[SerializeField]
	private fcUIButton					_btnUpgrade				= null;
	[SerializeField]
	private fcUIButton					_btnLevelUp				= null;
	[SerializeField]
	private fcUIButton					_btnDecomposition		= null;
	[SerializeField]
	private fcUIButton					_btnDropInfo			= null;
	[SerializeField]
	private fcUIButton					_btnStatChange			= null;

	/// <summary>
	/// Item the menu was last opened for. It is null until OpenMenu has run, and every click
	/// handler dereferences it.
	/// </summary>
	private fcUI_EquipmentItem			_equipmentItem			= null;
	 
	#region Framework 

	public RectTransform p_rtTransform{
		get{
			return _rt;}
	}
	
	void Awake()
	{
		
		// Each button is optional: an unassigned one gets no label and no listener. The key string
		// passed to the handler must match the comparisons in OnHandleClickedMenu character for
		// character.
		if( _btnLevelUp )
		{
			fcUIUtil.SetGameTextToChild( _btnLevelUp , "Text" , "UI_EquipmentDragInfoMenu_LevelUp" ); 
			_btnLevelUp.onClick.AddListener(  ()=>{OnHandleClickedMenu( "LevelUp" );} );
		}
		
		if( _btnUpgrade )
		{
			fcUIUtil.SetGameTextToChild( _btnUpgrade , "Text" , "UI_EquipmentDragInfoMenu_Upgrade" );
			_btnUpgrade.onClick.AddListener(  ()=>{OnHandleClickedMenu( "Upgrade" );} );
		}

		if( _btnDecomposition )
		{
			fcUIUtil.SetGameTextToChild( _btnDecomposition , "Text" , "UI_EquipmentDragInfoMenu_Discomposition" );
			_btnDecomposition.onClick.AddListener(  ()=>{OnHandleClickedMenu( "Discomposition" );} );
		}

		if( _btnDropInfo )
		{
			fcUIUtil.SetGameTextToChild( _btnDropInfo , "Text" , "UI_EquipmentDragInfoMenu_DropInfo" );
			_btnDropInfo.onClick.AddListener(  ()=>{OnHandleClickedMenu( "DropInfo" );} );
		}

		if( _btnStatChange )
		{
			fcUIUtil.SetGameTextToChild( _btnStatChange , "Text" , "UI_EquipmentDragInfoMenu_OptionChange" );
			_btnStatChange.onClick.AddListener(  ()=>{OnHandleClickedMenu( "StatChange" );} );
		}
	}
	 

	#endregion
	#region Local 

	/* @brief : 메뉴 불러오기*/
	public void OpenMenu( fcUI_EquipmentItem equipItem )
	{
		// Copies the item's anchored position, which puts the menu on the item only when both are
		// laid out in the same parent space.
		_rt.anchoredPosition3D = equipItem.rectTransform.anchoredPosition3D;
		_SetData( equipItem );
	}
	 

	private void _SetData( fcUI_EquipmentItem equipItem )
	{

		// Visibility comes from the item's lstIsOpenMenu flags indexed by fcE_MenuType, so that
		// list needs an entry for every menu type read here.
		fcUIUtil.SetActive( _btnUpgrade , 	equipItem.lstIsOpenMenu[ (int)fcUI_EquipmentItem.fcE_MenuType.Upgrade ] );
		fcUIUtil.SetActive( _btnLevelUp , 	equipItem.lstIsOpenMenu[ (int)fcUI_EquipmentItem.fcE_MenuType.LevelUp  ] );
		fcUIUtil.SetActive( _btnDecomposition , 	equipItem.lstIsOpenMenu[ (int)fcUI_EquipmentItem.fcE_MenuType.Decomposition ] );
		fcUIUtil.SetActive( _btnDropInfo , 	equipItem.lstIsOpenMenu[ (int)fcUI_EquipmentItem.fcE_MenuType.DropInfo  ] );

		fcUIUtil.SetActive( _btnStatChange , 	equipItem.lstIsOpenMenu[ (int)fcUI_EquipmentItem.fcE_MenuType.StatChange  ] );

		_equipmentItem = equipItem;

	}
	

	/* @brief : 이벤트 , 분해 ,강화 ,레벨업 처리*/
	public void OnHandleClickedMenu( string strMenu )
	{
		// A key that matches none of the branches opens nothing but still reaches the close
		// message at the end.
		if( strMenu == "Discomposition" )
		{
			// Switches to the break-equipment slide panel first, then notifies it with this item's
			// serial number so that panel selects the item directly.
			fcUI_MainSlidePanelView.instance.SetFocusPanel( fcE_UI_Type.Slide_Npc_BreakEquipment , false , true );
			fcSyncSendInfoExtend.Notify( new fcSyncSendInfo_Basic( fcE_SyncSpecific.Equipment_SelectBreakEquipment_Direct )	{_data_object = (_equipmentItem).serial_no } );
		}
		else if( strMenu == "LevelUp" )
		{  
			// LevelUp and Upgrade open the same popup. The boolean in fcui_EquipmentUpgradeInfo is
			// true for LevelUp and false for Upgrade.
			fcSingleton<fcUIManager>.Instance.OpenUI( fcE_UI_Type.Popup_Hero_InvenEquipment_Upgrade , new fcui_EquipmentUpgradeInfo( _equipmentItem.serial_no , true) , fcE_Canvas_SortOrder.Popup);
		}
		else if( strMenu == "Upgrade" )
		{ 
			fcSingleton<fcUIManager>.Instance.OpenUI( fcE_UI_Type.Popup_Hero_InvenEquipment_Upgrade , new fcui_EquipmentUpgradeInfo( _equipmentItem.serial_no , false ), fcE_Canvas_SortOrder.Popup);
		}
		else if( strMenu == "DropInfo" )
		{
			fcUI_RewardPlacePopup.RewardPlaceInfo input = new fcUI_RewardPlacePopup.RewardPlaceInfo();
			input._target_type  = fcUI_Define.UI_RewardPlace.RewardTargetType.Equipment;
			// The drop-info popup receives the static equipment data looked up by the item's key,
			// not its serial number.
			input._target_value = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoEquipment>(_equipmentItem.key , fcE_DATAINFO_TYPE.Equipment);
			fcSingleton<fcUIManager>.Instance.OpenUI( fcE_UI_Type.Popup_Common_RewardPlace , input , fcE_Canvas_SortOrder.Popup );

		}
		else if( strMenu == "StatChange" )
		{
			// The option-change popup takes the raw serial number as its parameter, and its
			// _OpenUI casts that parameter to ulong.
			fcSingleton<fcUIManager>.Instance.OpenUI( fcE_UI_Type.Popup_Hero_InvenEquipment_OptionChange , _equipmentItem.serial_no , fcE_Canvas_SortOrder.Popup );
		}

		// Runs for every key and passes the item back to the inventory panel so it can close the
		// selection menu.
		fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Hero_InvenEquipment, (int)fcUI_EquipmentPanel.fcE_Sub_Type.CloseItemSelectMenu, (object)_equipmentItem);
	}
 
	#endregion
}

/*
 * Runs a hero menu panel with five tabs: lobby, hero list, equipment, jewel and material
 * inventory. On wake it localizes the tab buttons, registers each tab's UI type with its button
 * under the shared attach object, loads the hero list in advance and starts on the lobby tab.
 * Opening the panel with a UI type selects that tab, and opening it with its own type returns to
 * the lobby.
 */
using UnityEngine;
using DG.Tweening;

public class fcUI_HeroPanel : fcUI_MainPanelBase {
	[SerializeField] GameObject									_attach_object;
	[SerializeField] string										_soundNamePartyDeckOn			= string.Empty;
	[SerializeField] string										_soundNamePartyDeckOff			= string.Empty;
	public override fcE_UI_Type p_ui_type { get { return fcE_UI_Type.Slide_Hero_Panel; } }

	protected override void _OnAwake() {
		fcUIUtil.SetGameTextToChild( fcUIUtil.FindChild(gameObject, "Btn_Lobby"), "Text", "UI_HeroPanel_Tab_Lobby" );		
		fcUIUtil.SetGameTextToChild( fcUIUtil.FindChild(gameObject, "Btn_Hero"), "Text", "UI_HeroPanel_Tab_Hero" );		
		fcUIUtil.SetGameTextToChild( fcUIUtil.FindChild(gameObject, "Btn_Equipment"), "Text", "UI_HeroPanel_Tab_Equipment" );
		fcUIUtil.SetGameTextToChild( fcUIUtil.FindChild(gameObject, "Btn_Inventory"), "Text", "UI_HeroPanel_Tab_Inventory" );
		fcUIUtil.SetGameTextToChild( fcUIUtil.FindChild(gameObject, "Btn_Jewel"), "Text", "UI_HeroPanel_Tab_Jewel" );
		
		_AddTabInfo( fcE_UI_Type.Slide_Hero_Lobby,				"Btn_Lobby",		_attach_object );
		_AddTabInfo( fcE_UI_Type.Slide_Hero_List,				"Btn_Hero",			_attach_object );
		_AddTabInfo( fcE_UI_Type.Slide_Hero_InvenEquipment,		"Btn_Equipment",	_attach_object );
		_AddTabInfo( fcE_UI_Type.Slide_Hero_InvenJewel,			"Btn_Jewel",		_attach_object );
		_AddTabInfo( fcE_UI_Type.Slide_Hero_InvenMaterial,		"Btn_Inventory",	_attach_object );

		// Loads the hero list under the attach object before its tab is chosen, but only when the
		// UI manager returns none for that type.
		_PreLoadTab( fcE_UI_Type.Slide_Hero_List, _attach_object );
		
		_ChangeTab( fcE_UI_Type.Slide_Hero_Lobby );
	}
	
	protected override void Start() {
		base.Start();
	}

	void _PreLoadTab( fcE_UI_Type type, GameObject parent ) {
		fcUIBase ui = fcSingleton<fcUIManager>.Instance.GetUI< fcUIBase >( type );
		if( ui == null) {
			fcSingleton<fcUIManager>.Instance.LoadUI< fcUIBase >( type, parent, false, false, false );
		}
	}

	/// <summary>
	/// The param must be a boxed fcE_UI_Type; the unboxing cast throws for any other value,
	/// including null.
	/// </summary>
	protected override void _OpenUI( object param ) {
		base._OpenUI( param );
		fcE_UI_Type type = (fcE_UI_Type)param;
		if( type == p_ui_type ) {
			_ChangeTab( fcE_UI_Type.Slide_Hero_Lobby );
		}
		else {
			_ChangeTab( type );
		}
	}

	
}

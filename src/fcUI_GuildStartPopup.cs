/*
 * Guild entry popup that labels its title and two choice buttons from game text and closes on
 * either the exit or the cover button. Join opens the guild list in recommended-join mode, and
 * Make opens the guild creation popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcUI_GuildStartPopup : fcUI_PopupBase {

	[SerializeField]
	Text _title_text = null;

	[SerializeField]
	Text _join_text = null;

	[SerializeField]
	Text _make_text = null;

	[SerializeField]
	fcUIButton _exit_button = null;

	[SerializeField]
	fcUIButton _cover_exit_button = null;

	[SerializeField]
	fcUIButton _join_button = null;

	[SerializeField]
	fcUIButton _make_button = null;

	public override fcE_UI_Type p_ui_type { get { return fcE_UI_Type.Popup_Hero_Lobby_Guild_Start; } }

	protected override void OnAwake() {
		_title_text.text = fcSingleton<fcGameText>.Instance.GetText( "UI_Guild_Title" );
		_join_text.text = fcSingleton<fcGameText>.Instance.GetText( "UI_Guild_Join" );
		_make_text.text = fcSingleton<fcGameText>.Instance.GetText( "UI_Guild_Make_Title" );

		_exit_button.onClick.AddListener( _CloseWindow );
		_cover_exit_button.onClick.AddListener( _CloseWindow );
		_join_button.onClick.AddListener( _Join );
		_make_button.onClick.AddListener( _Make );

		// Starts closed right after wiring, so it only shows once opened through the UI manager.
		_CloseWindow();
	}

	protected override void _OpenUI( object param = null ) {
		// Any param passed in is dropped; the base call runs with its default.
		base._OpenUI();
	}

	protected override void _CloseWindow() {
		base._CloseWindow();
	}

	private void _Join() {
		fcSingleton<fcUIManager>.Instance.OpenUI( fcE_UI_Type.Popup_Hero_Lobby_Guild_List, fcE_GuildList_Type.Join_Recommend );
	}

	private void _Make() {
		fcSingleton<fcUIManager>.Instance.OpenUI( fcE_UI_Type.Popup_Hero_Lobby_Guild_Make );
	}
}

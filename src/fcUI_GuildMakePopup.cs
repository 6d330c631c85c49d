/*
 * Shows the guild creation popup and sends the create request once the player passes local checks.
 * OnAwake fills the labels from game text and the guild creation conditions (cost and required
 * level), wires the three buttons, then closes the popup so it starts hidden. The make button
 * checks, in order, the player's level, gold, an empty name and the font check on the name. It
 * then asks for confirmation and, on OK, sends the name, gold cost and user language. Closing
 * always clears the typed name.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcUI_GuildMakePopup : fcUI_PopupBase
{
	#region For Inspector
	[SerializeField]
	fcUIButton _exit_button;
	[SerializeField]
	fcUIButton _cover_exit_button;
	[SerializeField]
	fcUIButton _make_button;
	[SerializeField]
	InputField _name_input;
	[SerializeField]
	Text _title;
	[SerializeField]
	Text _insert_name_lable;
	[SerializeField]
	Text _placeholder;
	[SerializeField]
	Text _make_button_lable;
	[SerializeField]
	Text _make_button_gold;
	[SerializeField]
	Text _tip_string;
	#endregion

	#region Properties
	// 생성된 UI의 종류 리턴
	public override fcE_UI_Type p_ui_type
	{
		get { return fcE_UI_Type.Popup_Hero_Lobby_Guild_Make; }
	}
	#endregion

	/// <summary>
	/// ui 컴포넌트 세팅 초기화
	/// </summary>
	protected override void OnAwake()
	{
		_title.text 				= fcSingleton<fcGameText>.Instance.GetText("UI_Guild_Make_Title");
		_insert_name_lable.text     = fcSingleton<fcGameText>.Instance.GetText("UI_Guild_Make_Help1");
		_placeholder.text           = fcSingleton<fcGameText>.Instance.GetText("UI_Guild_Make_Help2");
		_make_button_lable.text     = fcSingleton<fcGameText>.Instance.GetText("UI_Guild_Make_Button");
		_make_button_gold.text      = fcSingleton<fcDataManager>.Instance._other_data.p_Guild_condition_info._create_need_gold.ToString();

		// The tip is built through fcGameText's temporary text: SetText loads the template,
		// Replace puts the required level into {Level}, and p_temp_text is read afterwards, so
		// these steps must stay in this order.
		fcGameText.SetText("UI_Guild_Make_Help3");
		fcGameText.Replace("{Level}", fcSingleton<fcDataManager>.Instance._other_data.p_Guild_condition_info._create_user_level.ToString());

		_tip_string.text            = fcGameText.p_temp_text;

		_exit_button.onClick.AddListener(_CloseWindow);
		_cover_exit_button.onClick.AddListener(_CloseWindow);
		_make_button.onClick.AddListener(_OnClick_Make);

		// Closing here hides the popup until _OpenUI is called, and also clears the name input.
		_CloseWindow();
	}

	protected override void _OpenUI( object param = null )
	{
		base._OpenUI();
	
	}

	protected override void _CloseWindow()
	{
		base._CloseWindow();
		_name_input.text = string.Empty;
	}

	void _OnClick_Make()
	{
		fcGuildConditionInfo guildData = fcSingleton<fcDataManager>.Instance._other_data.p_Guild_condition_info;
	
		//조건체크
		PlayerBasicInfo val = fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo;

		//레벨체크
		if( val.level < guildData._create_user_level)
		{
			// The level failure reuses the tip text built in OnAwake, which already states the
			// required level.
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(_tip_string.text);
			return;
		}

		//골드체크
		if( !fcPaymentConfirm.CheckGold(guildData._create_need_gold) )
			return;


		//길드이름이 없으면 팝업.
		if( _name_input.text == string.Empty )
		{
			// Reached only when the level check passes and CheckGold returns true. The comparison
			// is exact, so a name of only spaces passes this check.
			fcSingleton<fcUIManager>.Instance.ShowMessageBox( fcSingleton<fcGameText>.Instance.GetText("UI_Guild_Make_Fail4") );
			return;
		}

		//이모티콘 들어있으면 거부.
		if(fcUIUtil.CheckFontStr(_name_input.textComponent) == false)
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox( fcSingleton<fcGameText>.Instance.GetText("SYSTEM_CreateNickNameError_InvalidWord") );
			// The rejected name is cleared so the player has to type a new one.
			_name_input.text = string.Empty;
			return;
		}

		string message = fcSingleton<fcGameText>.Instance.GetText("UI_Guild_Make_Help");
		fcSingleton<fcUIManager>.Instance.ShowMessageBox(message.Replace("{Name}", _name_input.text),
									   					 fcE_MESSAGEBOX_TYPE.OKCANCEL,
									   					 ( fcE_MESSAGEBOX_CONFIRM_TYPE type ) => {
															if( type == fcE_MESSAGEBOX_CONFIRM_TYPE.OK )
															{
																// The name is read from the input when OK is
																// pressed, not when the box opened. guildData is the
																// condition info captured at click time.
																fcSingleton<fcNetManager>.Instance.m_packetHandler_Guild.CreateGuildReq( _name_input.text,
																																		 guildData._create_need_gold,
																																		 fcSingleton<fcPlayerInfo>.Instance._user_language );

															}
																								   });
	}

}

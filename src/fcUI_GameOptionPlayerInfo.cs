/*
 * Builds the player-info page of the game options: the player's name and login id, logout and
 * server-select buttons, a purchase check, a name change, and buttons to link or unlink Google,
 * Game Center, Facebook and Kakao identities through the Kakao SDK wrapper. Awake fills the labels
 * and sets the first button visibility, and SetListener wires the clicks. UpdateLinkUI resets the
 * buttons and the id text, then Update_HasProvider_Platform asks the server which providers are
 * linked and flips the buttons when the replies arrive. Linking first logs out of the Kakao
 * session, then logs in with the chosen provider and asks the server for the account behind that
 * identity. The link and unlink flows end by calling UpdateLinkUI again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Kakaogame.SDK;
using static WebApiPacket_WorldList;

public class fcUI_GameOptionPlayerInfo : fcUI_GameOptionBase
{
	[SerializeField]
	private Text _sub_title_player_info;
	[SerializeField]
	private Text _label_player_name;
	[SerializeField]
	private Text _player_name;
	[SerializeField]
	private Text _label_game_id;
	[SerializeField]
	private Text _game_id;
	[SerializeField]
	private fcUIButton _button_logout;
	[SerializeField]
	private Text _label_logout;
	[SerializeField]
	private fcUIButton _button_logout_kakao;
	[SerializeField]
	private fcUIButton _button_select_server;
	[SerializeField]
	private Text _label_select_server;
	[SerializeField]
	private fcUIButton _btn_login_google;
	[SerializeField]
	private Text _label_login_google;
	[SerializeField]
	private fcUIButton _btn_delete_google;
	[SerializeField]
	private Text _label_delete_google;
	[SerializeField]
	private fcUIButton _btn_login_gamecenter;
	[SerializeField]
	private Text _label_login_gamecenter;
	[SerializeField]
	private fcUIButton _btn_delete_gamecenter;
	[SerializeField]
	private Text _label_delete_gamecenter;
	[SerializeField]
	private fcUIButton _btn_login_facebook;
	[SerializeField]
	private Text _label_login_facebook;
	[SerializeField]
	private fcUIButton _btn_delete_facebook;
	[SerializeField]
	private Text _label_delete_facebook;
	[SerializeField]
	private fcUIButton _btn_login_kakao;
	[SerializeField]
	private fcUIButton _btn_delete_kakao;
	[SerializeField]
	private Text _label_delete_kakao;
	[SerializeField]
	private fcUIButton _btn_check_purchase;
	[SerializeField]
	private Text _label_check_purchase;
	[SerializeField]
	private fcUIButton _btn_name_change;
	[SerializeField]
	private Text _label_name_change;
	[SerializeField]
	private fcUIButton _btn_kakao_gpgs;
	[SerializeField]
	private Text _label_kakao_gpgs;
	/// <summary>
	/// Optional in the prefab: every use of the service-center button and its label is null-checked
	/// or goes through _ActiveButton.
	/// </summary>
	[SerializeField]
	private fcUIButton _btn_service_center;
	[SerializeField]
	private Text _label_service_center;

	private void Awake()
	{
		fcUI_TextExtend.SetTextKey(_sub_title_player_info, "UI_GameOption_PlayerInfo_title");
		fcUI_TextExtend.SetTextKey(_label_player_name, "UI_GameOption_Label_PlayerName");
		fcUI_TextExtend.SetTextKey(_label_game_id, "UI_GameOption_Label_GameID");
		_game_id.text = string.Empty;
		fcUI_TextExtend.SetTextKey(_label_logout, "UI_GameOption_Button_Logout");
		List<WorldInfo> serverList = fcSingleton<fcNetManager>.Instance.GetServerList();
		// The select button shows when there are several world servers or several login player
		// entries. For example, one server with two entries still shows it.
		bool is_multi_server = serverList.Count > 1 || fcSingleton<fcPlayerInfo>.Instance.p_game_server_info._lstLoginPlayerInfo.Count > 1;
		fcUI_TextExtend.SetTextKey(_label_select_server, "UI_GameOption_Button_SelectServer");
		_button_select_server.gameObject.SetActive(is_multi_server);

		fcUI_TextExtend.SetTextKey(_label_login_google, "UI_GameOption_Button_Login_Google");
		fcUI_TextExtend.SetTextKey(_label_delete_google, "UI_GameOption_Button_Delete_Google");
		fcUI_TextExtend.SetTextKey(_label_login_gamecenter, "UI_GameOption_Button_Login_GameCenter");
		fcUI_TextExtend.SetTextKey(_label_delete_gamecenter, "UI_GameOption_Button_Delete_GameCenter");
		fcUI_TextExtend.SetTextKey(_label_login_facebook, "UI_GameOption_Button_Login_Facebook");
		fcUI_TextExtend.SetTextKey(_label_delete_facebook, "UI_GameOption_Button_Delete_Facebook");
		fcUI_TextExtend.SetTextKey(_label_delete_kakao, "UI_GameOption_Button_Delete_Kakao");
		fcUI_TextExtend.SetTextKey(_label_name_change, "UI_GameOption_Button_ChangeName");

		// Hidden by default; UpdateLinkUI shows it again only for a Kakao server login.
		if(_btn_service_center != null) _btn_service_center.SetActive(false);
		if (_label_service_center != null)
			fcUI_TextExtend.SetTextKey(_label_service_center, "UI_GameOption_Button_ServiceCenter");

		// Without a Kakao instance this returns early and the GPGS label keeps whatever text it
		// already had.
		UpdateKakaoGpgs_Label();

		if (_btn_check_purchase != null)
		{
			_btn_check_purchase.gameObject.SetActive(true);
			if (_label_check_purchase != null)
				fcUI_TextExtend.SetTextKey(_label_check_purchase, "UI_GameOption_Button_CheckPurchase");
			// The button is shown and its label set only when the button exists; the click shows a
			// 5-second waiting message.
			_btn_check_purchase.p_inputSkipInterval = 3.0f;
		}

		UpdateLinkUI();
	}

	protected override void SetListener()
	{
		// Languages other than Korean swap the Kakao login and logout buttons to English sprites.
		bool is_ko = (fcGameServiceType.LANGUAGE_TYPE == fcE_LANGUAGE_TYPE.KOR);

		_button_logout.onClick.AddListener(_LogOut);
		// Both logout buttons run the same confirm-and-logout flow; UpdateLinkUI shows only one of
		// them at a time.
		_button_logout_kakao.onClick.AddListener(_LogOut);
		if (_button_logout_kakao.image && !is_ko)
			_button_logout_kakao.image.overrideSprite = fcResourceManager.Load<Sprite>("UI_logout_button_small_en");

		_button_select_server.onClick.AddListener(SelectServer);
        _btn_login_google.onClick.AddListener(_Add_Account_Google);
        _btn_delete_google.onClick.AddListener(_Delete_Google);
        _btn_login_gamecenter.onClick.AddListener(_Add_Account_GameCenter);
        _btn_delete_gamecenter.onClick.AddListener(_Delete_GameCenter);
        _btn_login_facebook.onClick.AddListener(_Add_Account_Facebook);
        _btn_delete_facebook.onClick.AddListener(_Delete_Facebook);
        _btn_login_kakao.onClick.AddListener(_Add_Account_Kakao);
		if (_btn_login_kakao.image && !is_ko)
			_btn_login_kakao.image.overrideSprite = fcResourceManager.Load<Sprite>("UI_login_button_small_en");
        _btn_kakao_gpgs.onClick.AddListener(_Kakao_GPGS);
        _btn_delete_kakao.onClick.AddListener(_Delete_Kakao);
        _btn_name_change.onClick.AddListener(_OnClick_NameChange);

        if(_btn_service_center != null) _btn_service_center.onClick.AddListener(_ServiceCenter);

		_btn_check_purchase.onClick.AddListener(() =>
		{
			if (fcUI_WaitingMessageManager.instance != null)
				fcUI_WaitingMessageManager.instance.Show( 5f );
			fcSingleton<fcPurchaseManager>.Instance.CheckPurchase(fcE_Billing_CheckType.Click_Cash);
		});
	}

	private void UpdateLinkUI()
	{
       	// The Google, Game Center and Facebook buttons start hidden, and only the provider replies
       	// in Update_HasProvider_Platform show them again. The generic logout button is the
       	// default, and the Kakao logout and service center start hidden.
       	_btn_login_google.gameObject.SetActive(false);
        _btn_delete_google.gameObject.SetActive(false);
        _btn_login_gamecenter.gameObject.SetActive(false);
        _btn_delete_gamecenter.gameObject.SetActive(false);
        _btn_login_facebook.gameObject.SetActive(false);
        _btn_delete_facebook.gameObject.SetActive(false);

		_ActiveButton(_button_logout, true);
		_ActiveButton(_button_logout_kakao, false);
		_ActiveButton(_btn_service_center, false);
		_game_id.text = string.Empty;

		// Guest takes priority over any Kakao state. Otherwise the id comes from the Kakao server
		// login type. With no Kakao instance, or a type not listed in the switch, the id stays
		// empty.
		if (fcSingleton<fcPlayerInfo>.Instance.p_login_type == eLOGIN_TYPE.GUEST) // guest
			_game_id.text = "GUEST";
		else if (fcKakao.p_instance != null)
		{
			switch (fcKakao.p_instance.p_server_login_type)
			{
				case eLOGIN_TYPE.Kakao:
				{
					// A Kakao login replaces the generic logout with the Kakao logout and shows
					// the service-center button.
					_game_id.text = string.Format("Kakao:{0}", fcKakao.p_instance.p_user_id);
					_ActiveButton(_button_logout, false);
					_ActiveButton(_button_logout_kakao, true);
					_ActiveButton(_btn_service_center, true);
				}
				break;
				case eLOGIN_TYPE.Facebook:	_game_id.text = string.Format("Facebook:{0}", fcKakao.p_instance.p_idp_profile.idpUserId);				break;
				case eLOGIN_TYPE.GooglePlayGames : _game_id.text = string.Format("Google:{0}", fcKakao.p_instance.p_idp_profile.idpUserId); break;
				case eLOGIN_TYPE.GameCenter: _game_id.text = string.Format("GameCenter:{0}", fcKakao.p_instance.p_idp_profile.idpUserId);break;
			}
		}

		Update_HasProvider_Platform();
	}

	private void SelectServer()
	{
		// On OK this calls LogOut(false), while the logout button passes true.
		fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_GameOption_PlayerInfo_SelectServer"), fcE_MESSAGEBOX_TYPE.OKCANCEL, (type) =>
		{
			if (type == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
				fcSingleton<fcGameManager>.Instance.LogOut(false);
		});
	}

	private void _LogOut()
	{
		// 로그아웃 서버
		fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_GameOption_PlayerInfo_Logout"), fcE_MESSAGEBOX_TYPE.OKCANCEL, (type) =>
		{
			if (type == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
			{
				// With a Kakao instance, the game logout runs only inside the Kakao SDK logout
				// callback, so it follows the SDK logout.
				if (fcKakao.p_instance == null)
					fcSingleton<fcGameManager>.Instance.LogOut(true);
				else
					fcKakao.p_instance.Logout_Kakao(() => { fcSingleton<fcGameManager>.Instance.LogOut(true); });
			}
		});
	}

	private void _ServiceCenter()
	{
        WebViewObject.OpenURL(fcVersionInfo.s_service_center);
	}

    private void UpdateKakaoGpgs_Label()
	{
		if (fcKakao.p_instance == null)
			return;

        if (fcKakao.p_instance.isLoggedIn_GooglePlayGames)
            fcUI_TextExtend.SetTextKey(_label_kakao_gpgs, "UI_GameOption_Button_Kakao_GPGS_Logout");
        else
            fcUI_TextExtend.SetTextKey(_label_kakao_gpgs, "UI_GameOption_Button_Kakao_GPGS_Login");
	}
	
	/// <summary>
	/// Runs only with a Kakao instance, and each step starts inside the previous step's callback.
	/// </summary>
	private void AddAccount_KakaoIDP(Kakaogame.SDK.KGIdpCode login_type)
	{
		if (fcKakao.p_instance == null)
			return;
		// Ends the current Kakao session first, so the login below runs as a fresh sign-in with
		// the requested provider.
		fcKakao.p_instance.Logout_Kakao(delegate
		{
			fcKakao.p_instance.Login_Kakao(login_type, delegate(string player_id, string token, string idp_code, string idp_id)
			{
				// Asks the server which account owns this provider identity.
				fcSingleton<fcNetManager>.Instance._webHandler_Auth.WebPacket_GetAccount_Kakao(player_id, token, idp_code, idp_id, delegate(ulong account_no)
				{
					// A zero account number leads to the add-account request. After it succeeds
					// the UI refreshes, and a guest is set to the Kakao login type and logged out
					// with LogOut(false), whichever provider was linked.
					if (account_no == 0ul)
					{
						fcSingleton<fcNetManager>.Instance._webHandler_Auth.WebPacket_AccountAdd_Kakao(player_id, token, idp_code, idp_id, delegate
						{
							UpdateLinkUI();
							if (fcSingleton<fcPlayerInfo>.Instance.p_login_type == eLOGIN_TYPE.GUEST)
							{
								fcSingleton<fcPlayerInfo>.Instance.p_login_type = eLOGIN_TYPE.Kakao;
								fcSingleton<fcGameManager>.Instance.LogOut(false);
							}
						});
					}
					else
					{
						// The identity already has an account, so the new Kakao session is dropped
						// and the result is shown to the player.
						fcKakao.p_instance.Logout_Kakao(null);
						Callback_HasAccount(account_no);
					}
				});
			}
			, delegate(string error)
			{
				// A failed login shows a fixed auth-failure message, and the error string is not
				// shown.
				fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox(fcSingleton<fcGameText>.Instance.GetText("SYSTEM_AuthLoginFail"), fcE_MESSAGEBOX_TYPE.OK, null);
			});
		});
	}

	private void _Add_Account_Facebook()
	{
		AddAccount_KakaoIDP(KGIdpCode.Facebook);
	}

	private void _Add_Account_Google()
	{
		// The Google button links with the GooglePlayGamesOfficial code.
		AddAccount_KakaoIDP(KGIdpCode.GooglePlayGamesOfficial);
	}

	private void _Add_Account_GameCenter()
	{
		AddAccount_KakaoIDP(KGIdpCode.GameCenter);
	}

	private void _Add_Account_Kakao()
	{
		AddAccount_KakaoIDP(KGIdpCode.Kakao);
	}

	private void _Kakao_GPGS()
	{
        // Toggles the Google Play Games session and refreshes the label from the toggle's
        // callback.
        if (fcKakao.p_instance.isLoggedIn_GooglePlayGames)
            fcKakao.p_instance.Logout_GoogleGamePlay(UpdateKakaoGpgs_Label);
        else
            fcKakao.p_instance.Login_GoogleGamePlay(UpdateKakaoGpgs_Label);
	}

	private void _Delete_Google()
	{
		Delete_Account(eLOGIN_TYPE.GooglePlayGames);
	}

	private void _Delete_GameCenter()
	{
		Delete_Account(eLOGIN_TYPE.GameCenter);
	}

	private void _Delete_Facebook()
	{
		Delete_Account(eLOGIN_TYPE.Facebook);
	}

	private void _Delete_Kakao()
	{
		Delete_Account(eLOGIN_TYPE.Kakao);
	}

	private void Delete_Account(eLOGIN_TYPE login_type)
	{
		string msg = string.Empty;
		// Kakao gets its own confirmation text; every other provider shares one.
		if (eLOGIN_TYPE.Kakao == login_type)	msg = fcSingleton<fcGameText>.Instance.GetText("SYSTEM_AccountRemove_Confirm_Kakao");
		else											msg = fcSingleton<fcGameText>.Instance.GetText("SYSTEM_AccountRemove_Confirm");

		fcSingleton<fcUIManager>.Instance.ShowConfirmMessageBox(msg, fcSingleton<fcGameText>.Instance.GetText("GT_Confirm"), (fcE_MESSAGEBOX_CONFIRM_TYPE type2) =>
		{
			if (type2 == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
			{
				// Kakao deletion sends the current Kakao user id and access token. The Facebook
				// and Google requests take only the callback.
				if (login_type == eLOGIN_TYPE.Kakao)
					fcSingleton<fcNetManager>.Instance._webHandler_Auth.WebPacket_AccountDelete_Kakao(fcKakao.p_instance.p_user_id, fcKakao.p_instance.p_access_token, Callback_AccountDelete);

				if (login_type == eLOGIN_TYPE.Facebook)
					fcSingleton<fcNetManager>.Instance._webHandler_Auth.WebPacket_AccountDelete_Facebook(Callback_AccountDelete);
				else if (login_type == eLOGIN_TYPE.GooglePlayGames)
					fcSingleton<fcNetManager>.Instance._webHandler_Auth.WebPacket_AccountDelete_Google(Callback_AccountDelete);
			}
		});
	}

	/// <summary>
	/// After the player presses OK, the page is rebuilt. The player is logged out with LogOut(true)
	/// if the removed provider is the current Kakao server login type or the player's login type.
	/// </summary>
	private void Callback_AccountDelete(eLOGIN_TYPE login_type)
	{
		fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox(fcSingleton<fcGameText>.Instance.GetText("SYSTEM_UNLINK_ACCOUNT"), fcE_MESSAGEBOX_TYPE.OK, (ok) =>
        {
			UpdateLinkUI();
			if ((fcKakao.p_instance.p_server_login_type == login_type) || (fcSingleton<fcPlayerInfo>.Instance.p_login_type == login_type))
			{
				fcSingleton<fcGameManager>.Instance.LogOut(true);
			}
		});
	}

	private void Callback_HasAccount(ulong account_no)
	{
		// An identity that already belongs to this same account shows the same-account message;
		// one that belongs to another account shows the used-account message. Both branches
		// refresh the UI without waiting for the message box.
		if (account_no == fcSingleton<fcPlayerInfo>.Instance.p_account_no)
		{
			// 연결 했던 계정
			fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox(fcSingleton<fcGameText>.Instance.GetText("SYSTEM_LINK_SAME_ACCOUNT"), fcE_MESSAGEBOX_TYPE.OK, null);
			UpdateLinkUI();
		}
		else
		{
			// 사용하는 계정
			fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox(fcSingleton<fcGameText>.Instance.GetText("SYSTEM_LINK_USED_ACCOUNT"), fcE_MESSAGEBOX_TYPE.OK, null);
			UpdateLinkUI();
		}
	}

	/// <summary>
	/// A null button is skipped, so optional buttons can go through here.
	/// </summary>
	private void _ActiveButton(fcUIButton btn, bool active)
    {
		if (btn != null)
			btn.gameObject.SetActive(active);
	}

	/// <summary>
	/// Kakao mode is used for a guest who is flagged Korea-for-Kakao, or when both the player login
	/// type and the Kakao server login type are Kakao. That mode hides the other providers, shows
	/// the GPGS toggle and asks only about Kakao. Otherwise the Kakao buttons are hidden and
	/// Facebook and Google are queried separately.
	/// </summary>
	private void Update_HasProvider_Platform()
	{
		if ( ( fcSingleton<fcPlayerInfo>.Instance.p_login_type == eLOGIN_TYPE.GUEST && fcSingleton<fcPlayerInfo>.Instance.Is_Korea_ForKakao ) 
			|| ( fcSingleton<fcPlayerInfo>.Instance.p_login_type == eLOGIN_TYPE.Kakao && fcKakao.p_instance.p_server_login_type == eLOGIN_TYPE.Kakao ))
		{
			_ActiveButton(_btn_login_google, false);
			_ActiveButton(_btn_delete_google, false);
			_ActiveButton(_btn_login_gamecenter, false);
			_ActiveButton(_btn_delete_gamecenter, false);
			_ActiveButton(_btn_login_facebook, false);
			_ActiveButton(_btn_delete_facebook, false);

			_ActiveButton(_btn_delete_kakao, false);
			_ActiveButton(_btn_kakao_gpgs, true);

			// In each provider query, the first callback hides the login button and shows delete,
			// and the second does the reverse.
			fcSingleton<fcNetManager>.Instance._webHandler_Auth.WebPacket_HasProvider(eProviderType.Kakao, () => {
				_ActiveButton(_btn_login_kakao, false);
				_ActiveButton(_btn_delete_kakao, true);
			}, () => {
				_ActiveButton(_btn_login_kakao, true);
				_ActiveButton(_btn_delete_kakao, false);
			});
		}
		else
		{
			_ActiveButton(_btn_login_kakao, false);
			_ActiveButton(_btn_delete_kakao, false);
			_ActiveButton(_btn_kakao_gpgs, false);


			fcSingleton<fcNetManager>.Instance._webHandler_Auth.WebPacket_HasProvider(eProviderType.Facebook, () =>
			{
				_ActiveButton(_btn_login_facebook, false);
				_ActiveButton(_btn_delete_facebook, true);
			},
			() =>
			{
				_ActiveButton(_btn_login_facebook, true);
				_ActiveButton(_btn_delete_facebook, false);
			});

			fcSingleton<fcNetManager>.Instance._webHandler_Auth.WebPacket_HasProvider(eProviderType.Google, () =>
			{
				_ActiveButton(_btn_login_google, false);
				_ActiveButton(_btn_delete_google, true);
				// Both Google replies keep the Game Center buttons hidden.
				_ActiveButton(_btn_login_gamecenter, false);
				_ActiveButton(_btn_delete_gamecenter, false);
			},
			() =>
			{
				_ActiveButton(_btn_login_google, true);
				_ActiveButton(_btn_delete_google, false);
				_ActiveButton(_btn_login_gamecenter, false);
				_ActiveButton(_btn_delete_gamecenter, false);
			});
		}
	}

	public override void UpdateOption()
	{
		_player_name.text = fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.name;

		ItemInfo name_change_item = fcSingleton<fcPlayerInfo>.Instance.GetItemInfoByItemKey( fcSingleton<fcDataManager>.Instance._other_data._userName_ChangeItemKey );
		// The name-change button is enabled only when the player holds the configured name-change
		// item with a count above zero. A missing item or a count of 0 disables it.
		if( null != name_change_item && name_change_item._value > 0 )
		{
			_btn_name_change.interactable = true;
		}
		else 
		{
			_btn_name_change.interactable = false;
		}	
	}

	private void _OnClick_NameChange()
	{
        fcSingleton<fcUIManager>.Instance.OpenUI( fcE_UI_Type.Popup_ChangeNickName, fcUI_ChangeNickName.ChangeType.PlayerNick_Change, fcE_Canvas_SortOrder.TopUI );
	}
}

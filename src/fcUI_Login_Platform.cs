/*
 * Drives the platform login screen. It wires the provider buttons, the guest button, a
 * developer-only login panel and the country toggles, then Start picks an automatic path. A stored
 * access key with an account number goes straight to the server-list step, and a previous guest
 * login repeats the guest flow. An existing Kakao session goes to web auth; otherwise the buttons
 * are shown. Provider logins log out of Kakao first, then log in through the chosen provider and
 * send the returned IDs and token for web auth, and failures bring the buttons back.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcUI_Login_Platform : fcUIBase
{
	/// <summary>
	/// Sub type numbers carried in UI messages to this panel; for ShowLoginButton, _data_bool1 is
	/// the show flag.
	/// </summary>
	public enum fcE_Sub_Type
	{
		ShowLoginButton,
	}

	private CanvasGroup _canvas_group;

	[SerializeField]
	private Button _btn_facebook_login;
	[SerializeField]
	private Text _text_facebook_login;

	[SerializeField]
	private Button _btn_google_login;
	[SerializeField]
	private Text _text_google_login;

	[SerializeField]
	private Button _btn_gamecenter_login;
	[SerializeField]
	private Text _text_gamecente_login;

	[SerializeField]
	private Button _btn_kakao_login;

	[SerializeField]
	private Button _btn_guest_login;
	[SerializeField]
	private Text _text_guest_login;

	[SerializeField]
	private Button _btn_valrelio_login;

	[SerializeField]
	private GameObject _go_valrelio_login;

	[SerializeField]
	private GameObject _mainObject;

	[SerializeField]
	private GameObject _toggle_group;

	[SerializeField]
	private Toggle _toggle_global;

	[SerializeField]
	private Toggle _toggle_kr;

	[SerializeField]
	private Toggle _toggle_cn;

	public override fcE_UI_Type p_ui_type
	{
		get
		{
			return fcE_UI_Type.Panel_Login_UI;
		}
	}

	protected override void _OnAwake()
	{
		if (null != _mainObject)
		{
			_mainObject.SetActive(true);
		}

		// Added at runtime; HideUI only changes its alpha.
		_canvas_group = gameObject.AddComponent<CanvasGroup>();

		_btn_facebook_login.onClick.AddListener(Login_Facebook_DoSignOut);
		_btn_google_login.onClick.AddListener(Login_Google_DoSignOut);
		_btn_gamecenter_login.onClick.AddListener(Login_GameCenter);
		_btn_guest_login.onClick.AddListener(Login_Guest);
		_btn_kakao_login.onClick.AddListener(Login_Kakao);

		// The alternate Kakao button sprite is used for every language except Korean.
		if (_btn_kakao_login.image && fcGameServiceType.LANGUAGE_TYPE != fcE_LANGUAGE_TYPE.KOR)
		{
			_btn_kakao_login.image.overrideSprite = fcResourceManager.Load<Sprite>("UIL_login_button_small_en");
		}

		_text_facebook_login.text = fcGameText.Instance.GetText("UI_FACEBOOK_LOGIN");
		_text_google_login.text = fcGameText.Instance.GetText("UI_GOOGLE_LOGIN");
		_text_gamecente_login.text = fcGameText.Instance.GetText("UI_GAMECENTER_LOGIN");
		_text_guest_login.text = fcGameText.Instance.GetText("UI_GUEST_LOGIN");

		_btn_valrelio_login.onClick.AddListener(Login_Valrelio);
		// The developer login panel starts hidden and Login_Valrelio toggles it. The button itself
		// is only visible to developers.
		_go_valrelio_login.SetActive(false);

		if (null != _toggle_global)
		{
			// Only turning a toggle on saves its country code; turning one off saves nothing.
			_toggle_global.onValueChanged.AddListener((is_on) =>
			{
				_ChangeCountry(is_on, "US");
			});
		}

		if (null != _toggle_kr)
		{
			_toggle_kr.onValueChanged.AddListener((is_on) =>
			{
				_ChangeCountry(is_on, "KR");
			});
		}

		if (null != _toggle_cn)
		{
			_toggle_cn.onValueChanged.AddListener((is_on) =>
			{
				_ChangeCountry(is_on, "CN");
			});
		}

		if (null != _toggle_group)
		{
			_toggle_group.gameObject.SetActive(false);
		}
		_btn_valrelio_login.gameObject.SetActive(fcPlayerInfo.Instance._is_developer);
	}

	public void Start()
	{
		// Buttons are hidden first so nothing is clickable during the automatic paths. Only the
		// last branch shows them.
		ShowLoginButton(false);

		// 로긴 정보가 있으면 
		if (!string.IsNullOrEmpty(fcPlayerInfo.Instance.p_access_key) && 0 < fcPlayerInfo.Instance.p_account_no)
		{
			fcGameManager.loginStep = fcGameManager.LoginStep.WebServerList;
		}
		else
		// 마지막 로그인이 게스트였으면 
		if (fcUserConfig.Instance.p_last_login == eLOGIN_TYPE.GUEST)
		{
			Login_Guest();
		}
		else
		// 카카오 로그인 체크 
		if (fcKakao.isLoggedIn())
		{
			Request_WebAuth_Kakao();
		}
		else
		{
			ShowLoginButton(true);
		}
	}

	/// <summary>
	/// The guest button follows is_show directly, and the others are hidden first and then shown by
	/// region. Developers get Kakao, Facebook, Google and the country toggles, Korea-for-Kakao
	/// players get Kakao only, and everyone else gets Facebook and Google. The game center button
	/// is never shown here.
	/// </summary>
	private void ShowLoginButton(bool is_show)
	{
		_btn_guest_login.gameObject.SetActive(is_show);
		_btn_kakao_login.gameObject.SetActive(false);
		_btn_google_login.gameObject.SetActive(false);
		_btn_gamecenter_login.gameObject.SetActive(false);
		_btn_facebook_login.gameObject.SetActive(false);

		if (null != _toggle_group)
		{
			_toggle_group.gameObject.SetActive(false);
		}


		if (fcPlayerInfo.Instance._is_developer)
		{
			_btn_kakao_login.gameObject.SetActive(is_show);
			// Subtracting Vector3.down * 100 adds 100 to y, so the Kakao button sits 100 units
			// above the developer login button.
			_btn_kakao_login.transform.localPosition = _btn_valrelio_login.transform.localPosition - Vector3.down * 100f;

			_btn_facebook_login.gameObject.SetActive(is_show);
			_btn_google_login.gameObject.SetActive(is_show);

			if (null != _toggle_group)
			{
				_toggle_group.gameObject.SetActive(true);
				// The preselected toggle matches the player's region, checked in the order Korea,
				// east Asia, then global. Setting isOn fires the toggle's listener and saves that
				// code when the value changes.
				if (fcPlayerInfo.Instance.Is_Korea_ForKakao)
				{
					_toggle_kr.isOn = true;
				}
				else if (fcPlayerInfo.Instance.p_is_east_asia)
				{
					_toggle_cn.isOn = true;
				}
				else
				{
					_toggle_global.isOn = true;
				}
			}
		}
		else if (fcPlayerInfo.Instance.Is_Korea_ForKakao)
		{
			_btn_kakao_login.gameObject.SetActive(is_show);
		}
		else
		{
			_btn_facebook_login.gameObject.SetActive(is_show);
			_btn_google_login.gameObject.SetActive(is_show);
		}

	}

	void Login_Facebook_DoSignOut()
	{
		Login_KakaoIDP(Kakaogame.SDK.KGIdpCode.Facebook);
	}

	void Login_Facebook()
	{
		Login_KakaoIDP(Kakaogame.SDK.KGIdpCode.Kakao);
	}

	void Login_Google_DoSignOut()
	{
		Login_KakaoIDP(Kakaogame.SDK.KGIdpCode.Google);
	}

	void Login_Google()
	{
		Login_KakaoIDP(Kakaogame.SDK.KGIdpCode.Google);
	}

	void Login_GameCenter()
	{
	}

	void Login_Kakao()
	{
		Login_KakaoIDP(Kakaogame.SDK.KGIdpCode.Kakao);
	}

	/// <summary>
	/// Returns without doing anything if there is no Kakao instance. Otherwise buttons stay hidden
	/// for the whole exchange. Success goes to web auth and, for the Kakao provider, also starts
	/// the game play login with no callbacks; failure shows a message whose callback shows the
	/// buttons again.
	/// </summary>
	void Login_KakaoIDP(Kakaogame.SDK.KGIdpCode login_type)
	{
		if (null == fcKakao.p_instance)
		{
			return;
		}

		ShowLoginButton(false);

		//로그아웃 해주면 클라이언트의 카카오 토큰이 무료화 됨...
		fcKakao.p_instance.Logout_Kakao(() =>
		{
			fcKakao.p_instance.Login_Kakao(login_type
			, (player_id, token, idp_code, idp_id) =>
			{
				Request_WebAuth_Kakao();
				if (login_type == Kakaogame.SDK.KGIdpCode.Kakao)
				{
					fcKakao.p_instance.Login_GoogleGamePlay(null, null);

				}
			},
			(valuse) =>
			{
				fcUIManager.Instance.ShowSystemMessageBox(fcGameText.Instance.GetText("SYSTEM_AuthLoginFail"), fcE_MESSAGEBOX_TYPE.OK,
				(ok) =>
				{
					ShowLoginButton(true);
				});

			});
		});
	}

	/// <summary>
	/// Reads the user ID, token, server provider code and provider user ID from the Kakao instance,
	/// so it needs a completed Kakao login. A failed request runs TryAgain_RequestLogin.
	/// </summary>
	public void Request_WebAuth_Kakao()
	{
		fcGameManager.loginStep = fcGameManager.LoginStep.WaitWebAuth;
		fcNetManager.Instance._webHandler_Auth.WebPacket_WebAuth_Kakao(fcKakao.p_instance.p_user_id,
			fcKakao.p_instance.p_access_token,
			fcKakao.p_instance.p_server_idp_code,
			fcKakao.p_instance.p_idp_profile.idpUserId,
			delegate ()
			{
				TryAgain_RequestLogin();
			});

		fcUIManager.Instance.ShowSystemMessageBox(fcGameText.Instance.GetText("SYSTEM_LoginStep_WebAuth"), fcE_MESSAGEBOX_TYPE.WAIT);
	}

	/// <summary>
	/// Asks for confirmation with a region-specific message. OK sends the guest auth request with
	/// the retry callback, and cancel brings the buttons back.
	/// </summary>
	void Login_Guest()
	{
		ShowLoginButton(false);

		string MessageBoxIDName = string.Empty;
		if (fcPlayerInfo.Instance.Is_Korea_ForKakao)
		{
			MessageBoxIDName = fcGameText.Instance.GetText("SYSTEM_AuthLogin_Guest_Kakao");
		}
		else
		{
			MessageBoxIDName = fcGameText.Instance.GetText("SYSTEM_AuthLogin_Guest");
		}

		fcUIManager.Instance.ShowSystemMessageBox(MessageBoxIDName, fcE_MESSAGEBOX_TYPE.OKCANCEL, (is_ok) =>
		{
			if (fcE_MESSAGEBOX_CONFIRM_TYPE.OK == is_ok)
			{
				fcNetManager.Instance._webHandler_Auth.AuthLogin_GUEST(TryAgain_RequestLogin);
			}
			else
			{
				ShowLoginButton(true);
			}
		});
	}

	/// <summary>
	/// Unlike the version in fcUI_Login, OK here calls LogOut(true) on the game manager before
	/// showing the buttons again.
	/// </summary>
	void TryAgain_RequestLogin()
	{
		fcUIManager.Instance.ShowMessageBox(fcGameText.Instance.GetText("SYSTEM_AuthLoginFail_TryAgain"), fcE_MESSAGEBOX_TYPE.OK, (MessageCallback) =>
		{
			if (fcE_MESSAGEBOX_CONFIRM_TYPE.OK == MessageCallback)
			{
				fcGameManager.Instance.LogOut(true);
				ShowLoginButton(true);
			}
		});
	}

	void Login_Valrelio()
	{
		if (fcPlayerInfo.Instance._is_developer)
		{
			_go_valrelio_login.SetActive(!_go_valrelio_login.activeSelf);
		}
	}

	public void HideUI()
	{
		_canvas_group.alpha = 0;
	}

	/// <summary>
	/// Writes the code under the key named by fcStartSceneObject.s_code_name and saves config
	/// straight away.
	/// </summary>
	public void _ChangeCountry(bool is_on, string country)
	{
		if (!is_on)
		{
			return;
		}

		fcGameConfig.Set(fcStartSceneObject.s_code_name, country);
		fcGameConfig.Save();
	}

	/// <summary>
	/// Receives UI messages such as the retry from fcUI_Login. Only ShowLoginButton is handled; any
	/// other sub type does nothing.
	/// </summary>
	protected override void _BindFunction(fcUIMessage_Basic ui_info)
	{
		fcE_Sub_Type type = (fcE_Sub_Type)ui_info._sub_type;
		switch (type)
		{
			case fcE_Sub_Type.ShowLoginButton:
				ShowLoginButton(ui_info._data_bool1);
				break;
		}
	}
}

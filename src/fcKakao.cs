/*
 * Keeps the sign-in session state in a singleton that is created on first Init_Kakao: user id,
 * access token, server IDP code, profile and a logged-in flag that decides p_server_login_type.
 * p_instance stays null until Init_Kakao has run, so call that first. In the code shown, the
 * sign-in calls always report failure and never set either logged-in flag, and the list queries
 * answer with empty results. Logout resets every session field to its empty default.
 */
using System;
using System.Collections.Generic;
using Kakaogame.SDK;
using Kakaogame.SDK.Kakao;

public class fcKakao
{
	static fcKakao _instance;

	KGIdpProfile _idp_profile = new KGIdpProfile();
	string _user_id = string.Empty;
	string _access_token = string.Empty;
	string _server_idp_code = string.Empty;
	bool _is_logged_in;
	bool _is_logged_in_google_play_games;

	public static fcKakao p_instance
	{
		get { return _instance; }
	}

	public KGIdpProfile p_idp_profile { get { return _idp_profile; } }
	public string p_user_id { get { return _user_id; } }
	public string p_access_token { get { return _access_token; } }
	public string p_server_idp_code { get { return _server_idp_code; } }
	public bool isLoggedIn_GooglePlayGames { get { return _is_logged_in_google_play_games; } }

	public eLOGIN_TYPE p_server_login_type
	{
		// Gives Kakao while the flag is set and NONE otherwise; in this class only Logout_Kakao
		// writes the flag.
		get { return _is_logged_in ? eLOGIN_TYPE.Kakao : eLOGIN_TYPE.NONE; }
	}

	public static void Init_Kakao(Action success, Action<string> fail)
	{
		// Repeated calls keep the first instance, so session fields survive re-initialisation;
		// fail is never invoked here.
		if (_instance == null)
			_instance = new fcKakao();

		if (success != null)
			success();
	}

	public static bool isLoggedIn()
	{
		// Returns false rather than throwing before Init_Kakao has created the instance.
		return _instance != null && _instance._is_logged_in;
	}

	public void Login_Kakao(KGIdpCode idp_code, Action<string, string, string, string> success, Action<string> fail)
	{
		if (fail != null)
			fail(string.Format("{0} sign-in is not available", idp_code));
	}

	public void Logout_Kakao(Action callback = null)
	{
		_is_logged_in = false;
		_user_id = string.Empty;
		_access_token = string.Empty;
		_server_idp_code = string.Empty;
		// Replaced with a fresh profile, not null, so p_idp_profile never returns null after
		// logout.
		_idp_profile = new KGIdpProfile();

		if (callback != null)
			callback();
	}

	public void Login_GoogleGamePlay(Action success = null, Action fail = null)
	{
		_is_logged_in_google_play_games = false;
		if (fail != null)
			fail();
	}

	public void Logout_GoogleGamePlay(Action callback = null)
	{
		_is_logged_in_google_play_games = false;
		if (callback != null)
			callback();
	}

	public void ShowAllowMessageSettingView()
	{
	}

	public void GetInvitableList_Kakao(int limit_count, int start_offset, int page_count, Action<int, List<KGKakaoProfile>> callback)
	{
		// Always answers with a count of 0 and a new empty list, never null.
		if (callback != null)
			callback(0, new List<KGKakaoProfile>());
	}

	public void GetRecommendInvitableList_Kakao(int limit_count, int start_offset, int page_count, Action<int, List<KGKakaoProfile>> callback)
	{
		if (callback != null)
			callback(0, new List<KGKakaoProfile>());
	}

	public void SendInvitableMessage_Kakao(KGKakaoProfile profile, string template_id, Dictionary<string, object> parameters, Action<KGKakaoProfile> success)
	{
	}

	public void LoadInvitationEvents(Action<List<KGKakaoInvitationEvent>> callback)
	{
		if (callback != null)
			callback(new List<KGKakaoInvitationEvent>());
	}
}

/*
 * Handles Google Play Games sign-in on Android: Initialize must run first to configure and
 * activate the platform, after which Auth_GooglePlayGames signs the user in if needed.
 * UpdateAccountInfo then caches the display name, user id, ID token and server auth code in static
 * fields, exposed through read-only properties, and hands the ID token to the caller. On any other
 * platform the Initialize and Auth_GooglePlayGames calls do nothing, and the authentication
 * callbacks are not called.
 */
using UnityEngine;
using System;

using GooglePlayGames;
using GooglePlayGames.BasicApi;


public class fcGooglePlayGames
{
	private const string CLASS_NAME = "com.valrelio.angelstone.GooglePlayPlugin";

    /// <summary>
    /// Remain empty until a sign-in succeeds through UpdateAccountInfo.
    /// </summary>
    private static string _account_name = string.Empty;
    private static string _account_id   = string.Empty;
    private static string _auth_code    = string.Empty;

    private static string _auth_id_token= string.Empty;

    public static string p_account_name { get { return _account_name; } }
    public static string p_account_id   { get { return _account_id; } }
    public static string p_auth_code    { get { return _auth_code; } }
    public static string p_auth_id_token { get { return _auth_id_token; } }


    // init
    public static void Initialize()
    {
        if(Application.platform == RuntimePlatform.Android)
        { 
            // Build and assign the instance. We recommend you do this in you Main method
            // within your startup activity or such.
            PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
                .RequestServerAuthCode(false)
                .RequestIdToken()
                .Build();

            // Configures the platform to request a server auth code, without forcing a refresh,
            // and an ID token at sign-in.
            PlayGamesPlatform.InitializeInstance(config);

            // IMPORTANT: Be sure to call Activate(), as the PlayGamesPlatform.Instance
            // starts out as an object that fulfills the Social.Active API, but
            // isn't operational until Activate() is called.
            PlayGamesPlatform.DebugLogEnabled = false;
            PlayGamesPlatform.Activate();     
        }
    }

    // Query Server for Authentication code
    public static void Auth_GooglePlayGames(Action<string> access_callback, Action<string> error_callback)
    {
        if(Application.platform == RuntimePlatform.Android)
        {
            if( !PlayGamesPlatform.Instance.IsAuthenticated() )
            {
                // Goes through Social.localUser, which Activate in Initialize routed to Play
                // Games.
                Social.localUser.Authenticate((bool success) => {
                    if(success) {
                        UpdateAccountInfo( access_callback, error_callback );
                    } else {
                        // Fail
                        string signinfailed_txt = "GooglePlayGames Authentication failed";
                        if(null != error_callback) error_callback(signinfailed_txt);
                        // After a failed attempt the client is signed out, after the error
                        // callback has already been called.
                        DoSignOut();
                    }
                });
            } else {
                // An already signed-in user skips the prompt and has the cached account values
                // refreshed.
                UpdateAccountInfo( access_callback, error_callback );
            }
        }
    }

    static void UpdateAccountInfo(Action<string> access_callback, Action<string> error_callback)
    {
        if( PlayGamesPlatform.Instance.IsAuthenticated() )
        {
            _account_name = PlayGamesPlatform.Instance.GetUserDisplayName();
            _account_id   = PlayGamesPlatform.Instance.GetUserId();

            // ID 토큰
            _auth_id_token = PlayGamesPlatform.Instance.GetIdToken();

            _auth_code    = PlayGamesPlatform.Instance.GetServerAuthCode();
            // The access callback gets the ID token, not the server auth code, which is only
            // cached in p_auth_code.
            if(null != access_callback) access_callback(_auth_id_token);
        } else {
            if(null != error_callback) error_callback("Failed GooglePlayGame : GetAccessToken()");
        }
    }

    public static void DoSignOut() {
        PlayGamesPlatform.Instance.SignOut();
	}

    // 업적화면 보여주기
    public static void ShowAchievementsUI()
    {
        // Both UI calls are ignored silently while no user is signed in.
        if( PlayGamesPlatform.Instance.IsAuthenticated() ) {
            PlayGamesPlatform.Instance.ShowAchievementsUI();
        }
    }
    // 리더보드 화면 보여주기
    public static void ShowLeaderboardUI()
    {
        if( PlayGamesPlatform.Instance.IsAuthenticated() ) {
            PlayGamesPlatform.Instance.ShowLeaderboardUI();
        }
    }

    public delegate void GoogleDelegate(string result);
}

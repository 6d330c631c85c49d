/*
 * Wraps the Facebook Unity SDK behind a single persistent component: Initialize or Awake creates
 * the instance and starts FB.Init, and the login, friend request, screenshot post, locale and
 * Canvas payment methods all go through FB calls. Login_Auth builds on AuthFaceBook and, on
 * success, asks for the user's locale, which Callback_RequestLocale stores in a static field.
 * Payment results come back through CanvasPayCallback and are raised to listeners as the static
 * success and failure events.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using Facebook.Unity;
using Facebook.MiniJSON;


// -------------------------------------------------------------------------
//  Name     : fcFacebook.cs
// -------------------------------------------------------------------------
public class fcFacebook : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake, so every static and instance entry point works against that one
    /// object.
    /// </summary>
    private static fcFacebook _instance = null;

    /// <summary>
    /// Success listeners receive the request id and then the payment id taken from the pay
    /// response.
    /// </summary>
    public static event Action<string, string> SuccessPaymentCallback;
    public static event Action<string> FailedPaymentCallback;

    public static fcFacebook p_facebook {
        get { return _instance; }
    }
    public string p_access_token {
        get { return FB.IsLoggedIn ? AccessToken.CurrentAccessToken.TokenString : string.Empty; }
    }
    public static string p_user_id {
        get { return FB.IsLoggedIn ? AccessToken.CurrentAccessToken.UserId : string.Empty; }
    }

    /// <summary>
    /// Settings read by AppRequest_FriendSelector; an empty string for the max or exclude ids means
    /// that option is not sent.
    /// </summary>
    public string FriendSelectorTitle = string.Empty;
    public string FriendSelectorMessage = "Play new game!!";
    public string FriendSelectorFilters = "[\"app_users\"]";
    public string FriendSelectorData = "{}";
    public string FriendSelectorExcludeIds = string.Empty;
    public string FriendSelectorMax = string.Empty;

    public static string p_user_local {
        get { return _user_local; } 
    }
     // local
    private static string _user_local = null;

    /*  Initialize
     *  외부에서 페이스북 초기화를 요청받습니다.
     */
    public static void Initialize()
    {
        // AddComponent runs Awake at once, which already sets _instance, so this assignment stores
        // the same object.
        if (null == _instance)
        {
            GameObject fb_object = new GameObject("Facebook");
            _instance = fb_object.AddComponent<fcFacebook>();
        }
    }

    // Awake function from Unity's MonoBehavior
    void Awake ()
    {
        // A later fcFacebook does not replace the kept instance, and Init below is still called on
        // that kept one.
        if (null == _instance) {
            _instance = this;
            DontDestroyOnLoad(gameObject);
        }

        p_facebook.Init();
	}

    public void Init() {
        // Skipped when already initialized; SetInit runs once the SDK finishes starting.
        if (!FB.IsInitialized) { FB.Init(SetInit, OnHideUnity); }
 	}

    private void SetInit()
    {
        if (FB.IsInitialized) { FB.ActivateApp(); }
    }

    void OnHideUnity(bool pause_game)
    {
    }

    public void AuthFaceBook(FacebookDelegate<ILoginResult> callback)
    {
        // Before init finishes, this only starts initialization and the callback is never called,
        // so the caller must retry.
        if (!FB.IsInitialized) { Init(); return; }

        if (!FB.IsLoggedIn)
        {
            FB.LogInWithReadPermissions(new List<string>(){"public_profile", "email", "user_friends"}, callback);
        }
        else if (null != callback)
        {
            // An already logged-in user gets a null result, which Login_Auth treats as success.
            callback(null);
        }
    }

    // login with facebook
    public void Login_Auth(Action<string> access_callback, Action<string> error_callback)
    {
        AuthFaceBook((result) => {
            // A null result falls through to the success branch, reading the current token from
            // AccessToken.
            if(null != result && null != result.Error) {
                // fail login to facebook
                if(null != error_callback)
                    error_callback(result.Error);
            } else if(null != result && result.Cancelled) {
                // login cancelled by user
                if(null != error_callback)
                    error_callback("Cancelled Response");
            } else {
                // 언어
                p_facebook.RequestLocale();
                    
                if(null != access_callback)
                    access_callback(AccessToken.CurrentAccessToken.TokenString);
            }}
        );
    }
    

    public void Logout()
    {
        FB.LogOut();
    }

    public void AppRequest_FriendSelector()
    {
        // An unparsable max is swallowed and left null, so the request is sent without a recipient
        // limit.
        int? maxRecipients = null;
        if (FriendSelectorMax != String.Empty)
        {
            try {
                maxRecipients = Int32.Parse(FriendSelectorMax);
            }
            catch (Exception)
            {
            }
        }

        // A comma list such as "1,2" becomes two ids; an empty setting sends null.
        string[] excludeIds = (FriendSelectorExcludeIds == String.Empty) ? null : FriendSelectorExcludeIds.Split(',');

        List<object> filters = null;
        if (!string.IsNullOrEmpty(FriendSelectorFilters))
        {
            try
            {
                // The default filter text gives a list with one string; JSON that is not an array
                // becomes null through the cast.
                filters = Json.Deserialize(FriendSelectorFilters) as List<object>;
            }
            catch
            {
                throw new Exception("JSON Parse error");
            }
        }

        FB.AppRequest(
            FriendSelectorMessage,
            null,
            filters,
            excludeIds,
            maxRecipients,
            FriendSelectorData,
            FriendSelectorTitle,
            this.Callback
        );
    }

    public void PostScreenShot( string message = "ScreenShot" )
    {
        StartCoroutine(TakeScreenshot(message));
    }

    IEnumerator TakeScreenshot( string message )
    {
        // ReadPixels must run after the frame has finished rendering, otherwise the captured
        // screen may be incomplete.
        yield return new WaitForEndOfFrame ();
        
        var width = Screen.width;
        var height = Screen.height;
        var tex = new Texture2D (width, height, TextureFormat.RGB24, false);
        // Read screen contents into the texture
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        // Apply follows ReadPixels so the read pixels are committed to the texture before
        // encoding.
        tex.Apply();
        byte[] screenshot = tex.EncodeToPNG();

        var wwwForm = new WWWForm();
        wwwForm.AddBinaryData("image", screenshot, "screenshot.png");
        wwwForm.AddField("message", message);
        
        // Uploads the PNG and caption to the user's photos; the result goes to Callback, which
        // ignores it.
        FB.API("me/photos", HttpMethod.POST, this.Callback, wwwForm);
    }

    // 언어 request
    public void RequestLocale()
    {
        FB.API("me?fields=locale", HttpMethod.GET, Callback_RequestLocale);
    }

    public void Callback_RequestLocale(IResult result)
    {
        if (result == null){ return; }
            
        if(!string.IsNullOrEmpty(result.Error))
        {
            return;
        }

        if (!string.IsNullOrEmpty(result.RawResult))
        {
            var dict = Json.Deserialize(result.RawResult) as IDictionary;
            string userLocale = dict["locale"].ToString();
            // For "ko_KR" the underscore sits at index 2, so Substring(3, 2) gives "KR"; with no
            // underscore IndexOf is -1 and the first two characters are taken.
            _user_local = userLocale.Substring(userLocale.IndexOf('_')+1, 2);   //KR
        }
	}
    
    // purchage item
    public void PurchaseItem( string product_url, string strRequestID )
    {
        // Requests a quantity of 1, passing strRequestID as the request id that comes back in the
        // response.
        FB.Canvas.Pay(product_url, "purchaseitem", 1, null, null, strRequestID, null, null, CanvasPayCallback);
    }
    
    // Callback for purchasing an item to iOS FB.Canvas.Pay
    private void CanvasPayCallback( IResult result )
    {
        if (result == null) {
            return;
        }
        
        if(!string.IsNullOrEmpty(result.Error)) {
            FailedPaymentCallback(result.Error);
        }
        else if (result.Cancelled) {
            FailedPaymentCallback("Cancelled Response");
        }
        else if (!string.IsNullOrEmpty(result.RawResult)) {
            // Only a response holding a "response" object reaches the events; without that key
            // neither event is raised.
            IDictionary dict = (IDictionary)Json.Deserialize(result.RawResult);
            //{"request_id":"PACKAGE_TYPE_1_1_1400837177","payment_id":"374284152750050"}
            if(dict.Contains("response")) {
                IDictionary resp = (IDictionary)dict["response"];
                if(resp.Contains("request_id") && resp.Contains("payment_id")) {
                    SuccessPaymentCallback(resp["request_id"].ToString(), resp["payment_id"].ToString());
                } else {
                    FailedPaymentCallback("Error Response: Payment");
                }
            }
        }
    }

    /// <summary>
    /// Shared no-op handler for the friend request and the screenshot post.
    /// </summary>
    protected void Callback(IResult result)
    {
    }
}

/*
 * Builds auth, account-link, maintenance and world-list requests, subscribes to each one's
 * Responded and ExceptionOccurred events, and hands it to the WebApi singleton with show_loading
 * true. All five logins (id/password, Google, Facebook, Kakao and guest device id) pass successful
 * replies to WebAuth_Responded. On a Success result it stores account number, access key, last
 * world and login type on fcPlayerInfo and moves loginStep to WebServerList. The stored access key
 * is what authorized packets such as the Kakao delete later send as a bearer token. Results reach
 * callers only through the callbacks, after the reply arrives.
 */
using UnityEngine;

public class WebHandler_Auth : WebHandler
{
    /// <summary>
    /// The Status of maintenance/current: 0 means open (RemainSeconds is then absent).
    /// </summary>
    public enum fcE_MAINTENANCE_STATUS
    {
        NONE = 0,
        /// <summary>
        /// The later members take 1 and 2 by implicit numbering; reordering them changes those
        /// values.
        /// </summary>
        MAINTENANCE,
        DEVELOPER_INJECTION,
    }

    /// <summary>
    /// success is the flag Responded passes, while req.result is the server's auth verdict. Only
    /// Success stores the session. Block shows a notice and quits once the player presses OK. Any
    /// other result closes the waiting UI and calls error_callback. A false success shows the error
    /// code pair instead.
    /// </summary>
    void WebAuth_Responded(WebApiPacket_WebAuthBase req, bool success, eLOGIN_TYPE login_type, System.Action error_callback)
    {
        if (success)
        {
            switch( req.result )
            {
                case fcE_AUTH_RESULT.Success:
                    // These four writes form the session; the access key stored here becomes the
                    // bearer token of later authorized requests such as the Kakao account delete.
                    fcSingleton<fcPlayerInfo>.Instance.p_account_no = (ulong)req.accountNo;
                    fcSingleton<fcPlayerInfo>.Instance.p_access_key = req.accessKey;
                    fcSingleton<fcPlayerInfo>.Instance.p_game_server_info.p_last_world_no = req.lastLoginWorldNo;
                    fcSingleton<fcPlayerInfo>.Instance.p_login_type = login_type;
                    // Setting loginStep is the only progress signal on success; neither
                    // error_callback nor any other callback is called on this path.
                    fcGameManager.loginStep = fcGameManager.LoginStep.WebServerList;
                    break;

                case fcE_AUTH_RESULT.Block:
                    fcSingleton<fcUIManager>.Instance.CloseSystemMessageBox();
                    fcUI_WaitingMessageManager.instance.Close();

                    // The text key carries the server's reason, so reason 2 looks up
                    // SYSTEM_LoginError_Block_2; if reason is an enum, ToString gives its member
                    // name instead of the number.
                    string msg_key = fcSingleton<fcGameText>.Instance.GetText("SYSTEM_LoginError_Block_"+req.reason.ToString());

                    fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox(msg_key, fcE_MESSAGEBOX_TYPE.OK, delegate(fcE_MESSAGEBOX_CONFIRM_TYPE type)
                    {
                        if( type == fcE_MESSAGEBOX_CONFIRM_TYPE.OK )
                        {
                            // Only the OK confirm type quits; any other confirm type leaves the
                            // game running.
                            fcSingleton<fcGameManager>.Instance.Quit();
                        }
                    });
                    break;

                // Any other auth result skips storing the session, so fcPlayerInfo keeps its
                // previous values and loginStep stays where it was.
                default:
                    fcSingleton<fcUIManager>.Instance.CloseSystemMessageBox();
                    fcUI_WaitingMessageManager.instance.Close();

                    if (error_callback != null)
                    {
                        error_callback();
                    }
                    break;
            }
        }
        else
        {
            // Only the id/password login reaches this branch, since the social and guest logins
            // call this method only when success is true. loginStep goes back to Wait, and
            // error_callback is not called.
            fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox("ValrelioWebAuth Error : " + req.Error.Code.ToString() + ", " + req.Error.Subcode.ToString(), fcE_MESSAGEBOX_TYPE.OK);
            fcGameManager.loginStep = fcGameManager.LoginStep.Wait;
        }
    }

    public void WebPacket_HasProvider(eProviderType type, System.Action callback_haveit, System.Action callback_none)
    {
        var req = new WebApiPacket_HasProvider(type);
        // Any reply, success or failure, counts as having the provider; only an exception reports
        // none. Both callbacks are invoked without null checks, so callers must pass both.
        req.Responded += (success) =>
        {
            callback_haveit();
        };
        
        req.ExceptionOccurred += (msg) =>
        {
            callback_none();
        };

        fcSingleton<WebApi>.Instance.Request(req, true);
    }

    // WebApi 인증
    public void WebPacket_ValrelioWebAuth(string userId, string password, System.Action error_callback)
    {
        var req = new WebApiPacket_WebAuthLogin(userId, password);
        // Unlike the other logins, the raw success flag goes straight to WebAuth_Responded, which
        // handles false itself with an error box rather than error_callback.
        req.Responded += (success) =>
        {
            WebAuth_Responded(req, success, eLOGIN_TYPE.NONE, error_callback);
        };

        // An exception only shows a message; error_callback is not called, so the caller gets no
        // failure signal.
        req.ExceptionOccurred += (msg) =>
        {
            ExceptionMessage("ValrelioWebAuth", msg);
        };

        fcSingleton<WebApi>.Instance.Request(req, true);
    }


    // Google
    public void WebPacket_WebAuth_Google(string id_token, System.Action error_callback)
    {
        var req = new WebApiPacket_WebAuthLogin_Google(id_token);        
        req.Responded += (success) =>
        {
            // A failed response skips WebAuth_Responded and goes straight to error_callback, with
            // no message shown and loginStep untouched.
            if( success )
            {
                WebAuth_Responded(req, success, eLOGIN_TYPE.GooglePlayGames, error_callback);
            }
            else
            {
                if( error_callback != null )
                {
                    error_callback();
                }                
            }
        };
        
        // An exception shows the message, and error_callback runs only when the player confirms
        // with OK.
        req.ExceptionOccurred += (msg) =>
        {
            fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox("GoogleWebAuth Failed : " + msg, fcE_MESSAGEBOX_TYPE.OK,
                                             (fcE_MESSAGEBOX_CONFIRM_TYPE type) =>
                                             {
                                                 if (type == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
                                                 {
                                                     if (error_callback != null)
                                                     {
                                                         error_callback();
                                                     }
                                                 }
                                             });
        };

        fcSingleton<WebApi>.Instance.Request(req, true);
    }

    public void WebPacket_GetAccount_Google(string id_token, System.Action<ulong> callback_success)
    {
        var req = new WebApiPacket_AuthGetAccount_Google(id_token);        
        req.Responded += (success) =>
        {
            // callback_success receives the account number the server returns for the token; it is
            // called without a null check.
            if (success)
            {
                callback_success(req.AccountNo);
            }
            else
                ErrorCode("AuthGetGoogleAccount", req);
        };
        
        req.ExceptionOccurred += (msg) =>
        {
            ExceptionMessage("WebPacket_GetAccount_Google", msg);
        };

        fcSingleton<WebApi>.Instance.Request(req, true);
    }


    public void WebPacket_AccountAdd_Google(string id_token, System.Action callback_success)
    {
        var req = new WebApiPacket_AccountAdd_Google(id_token);
        req.Responded += (success) =>
        {
            // On success the caller's callback runs, then the SYSTEM_LINK_SUCCESS text is shown.
            // On failure only SYSTEM_LINK_FAIL is shown and callback_success is skipped.
            if (success)
            {
                callback_success();
                fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox(fcSingleton<fcGameText>.Instance.GetText("SYSTEM_LINK_SUCCESS"), fcE_MESSAGEBOX_TYPE.OK);
            }
            else
            {
                fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox(fcSingleton<fcGameText>.Instance.GetText("SYSTEM_LINK_FAIL"), fcE_MESSAGEBOX_TYPE.OK);
            }
        };
        
        req.ExceptionOccurred += (msg) =>
        {
            ExceptionMessage("WebApiPacket_AccountAdd_Google", msg);
        };
        
        fcSingleton<WebApi>.Instance.Request(req, true);
    }
    
    public void WebPacket_AccountDelete_Google(System.Action<eLOGIN_TYPE> callback_success)
    {
        var req = new WebApiPacket_AccountDelete_Google();
        req.Responded += (success) =>
        {
            // Only success calls back, passing GooglePlayGames as the login type whose link was
            // removed. A failed response shows nothing and calls nothing. The Facebook and Kakao
            // deletes follow the same shape with their own types.
            if (success)
            {
                if (callback_success != null)
                {
                    callback_success(eLOGIN_TYPE.GooglePlayGames);
                }
            }
        };
        
        req.ExceptionOccurred += (msg) =>
        {
            ExceptionMessage("WebPacket_AccountDelete_Google", msg);
        };
        
        fcSingleton<WebApi>.Instance.Request(req, true);
    }


    // Facebook
    public void WebPacket_WebAuth_Facebook(string token, System.Action error_callback)
    {
        var req = new WebApiPacket_WebAuthLogin_Facebook(token);
        req.Responded += (success) =>
        {
            // Same flow as the Google login: failure goes to error_callback, and success goes to
            // WebAuth_Responded with the Facebook login type.
            if (success)
            {
                WebAuth_Responded(req, success, eLOGIN_TYPE.Facebook, error_callback);
            }
            else
            {
                if( error_callback != null )
                {
                    error_callback();
                }
            }
        };
        
        req.ExceptionOccurred += (msg) =>
        {
            fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox("FacebookWebAuth Failed : " + msg, fcE_MESSAGEBOX_TYPE.OK,
                                             (fcE_MESSAGEBOX_CONFIRM_TYPE type) =>
                                             {
                                                 if (type == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
                                                 {
                                                     if (error_callback != null)
                                                     {
                                                         error_callback();
                                                     }
                                                 }
                                             });
        };
        
        fcSingleton<WebApi>.Instance.Request(req, true);
    }
    
    public void WebPacket_GetAccount_Facebook(string token, System.Action<ulong> callback_success)
    {
        var req = new WebApiPacket_AuthGetAccount_Facebook(token);        
        // On failure ErrorCode builds its key from the name AuthGetGoogleAccount, the same name
        // the Google and Kakao lookups pass, so all three share error texts.
        req.Responded += (success) =>
        {
            if (success)
            {
                callback_success(req.AccountNo);
            }
            else
                ErrorCode("AuthGetGoogleAccount", req);
        };
        
        req.ExceptionOccurred += (msg) =>
        {
            ExceptionMessage("WebPacket_GetAccount_Facebook", msg);
        };

        fcSingleton<WebApi>.Instance.Request(req, true);
    }
    

    public void WebPacket_AccountAdd_Facebook(string token, System.Action callback_success)
    {
        var req = new WebApiPacket_AccountAdd_Facebook(token);
        req.Responded += (success) =>
        {
            if (success)
            {             
                callback_success();
                fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox(fcSingleton<fcGameText>.Instance.GetText("SYSTEM_LINK_SUCCESS"), fcE_MESSAGEBOX_TYPE.OK);
            }
            else
            {
                fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox(fcSingleton<fcGameText>.Instance.GetText("SYSTEM_LINK_FAIL"), fcE_MESSAGEBOX_TYPE.OK);
            }
        };
        
        req.ExceptionOccurred += (msg) =>
        {
            ExceptionMessage("WebPacket_AccountAdd_Facebook", msg);
        };
        
        fcSingleton<WebApi>.Instance.Request(req, true);
    }
    
    public void WebPacket_AccountDelete_Facebook(System.Action<eLOGIN_TYPE> callback_success)
    {
        var req = new WebApiPacket_AccountDelete_Facebook();
        req.Responded += (success) =>
        {
            if (success)
            {
                if (callback_success != null)
                {
                    callback_success(eLOGIN_TYPE.Facebook);
                }
            }
        };
        
        req.ExceptionOccurred += (msg) =>
        {
            ExceptionMessage("WebPacket_AccountDelete_Facebook", msg);
        };
        
        fcSingleton<WebApi>.Instance.Request(req, true);
    }

    // Kakao
    public void WebPacket_WebAuth_Kakao(string player_id, string token, string idp_code, string idp_id, System.Action error_callback)
    {
        // Kakao login, account lookup and account add all send player id, token, idp code and idp
        // id; the Kakao delete sends only player id and token.
        var req = new WebApiPacket_WebAuthLogin_Kakao(player_id, token, idp_code, idp_id);
        req.Responded += (success) =>
        {
            if (success)
            {
                WebAuth_Responded(req, success, eLOGIN_TYPE.Kakao, error_callback);
            }
            else
            {
                if( error_callback != null )
                {
                    error_callback();
                }
            }
        };
        
        req.ExceptionOccurred += (msg) =>
        {
			// Same OK-gated error_callback as the Google and Facebook logins.
			fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox("KakaoWebAuth Failed : " + msg, fcE_MESSAGEBOX_TYPE.OK,
			                                                       (fcE_MESSAGEBOX_CONFIRM_TYPE type) =>
			                                                       {
				if (type == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
				{
					if (error_callback != null)
					{
						error_callback();
					}
				}
			});
        };
        
        fcSingleton<WebApi>.Instance.Request(req, true);
    }
    
    public void WebPacket_GetAccount_Kakao(string player_id, string token, string idp_code, string idp_id, System.Action<ulong> callback_success)
    {
        var req = new WebApiPacket_AuthGetAccount_Kakao(player_id, token, idp_code, idp_id);        
        req.Responded += (success) =>
        {
            if (success)
            {
                callback_success(req.AccountNo);
            }
            else
                ErrorCode("AuthGetGoogleAccount", req);
        };
        
        req.ExceptionOccurred += (msg) =>
        {
            ExceptionMessage("WebPacket_GetAccount_Kakao", msg);
        };

        fcSingleton<WebApi>.Instance.Request(req, true);
    }
    
    
    public void WebPacket_AccountAdd_Kakao(string player_id, string token, string idp_code, string idp_id, System.Action callback_success)
    {
        var req = new WebApiPacket_AccountAdd_Kakao(player_id, token, idp_code, idp_id);
        req.Responded += (success) =>
        {
            // Same link result handling as Google and Facebook, with the Kakao packet.
            if (success)
            {
                callback_success();
                fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox(fcSingleton<fcGameText>.Instance.GetText("SYSTEM_LINK_SUCCESS"), fcE_MESSAGEBOX_TYPE.OK);
            }
            else
            {
                fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox(fcSingleton<fcGameText>.Instance.GetText("SYSTEM_LINK_FAIL"), fcE_MESSAGEBOX_TYPE.OK);
            }
        };
        
        req.ExceptionOccurred += (msg) =>
        {
            ExceptionMessage("WebPacket_AccountAdd_Kakao", msg);
        };
        
        fcSingleton<WebApi>.Instance.Request(req, true);
    }
    
    public void WebPacket_AccountDelete_Kakao(string player_id, string token, System.Action<eLOGIN_TYPE> callback_success)
    {
        var req = new WebApiPacket_AccountDelete_Kakao(player_id, token);
        // Success passes the Kakao login type; a failed response is silent.
        req.Responded += (success) =>
        {
            if (success)
            {
                if (callback_success != null)
                {
                    callback_success(eLOGIN_TYPE.Kakao);
                }
            }
        };
        
        req.ExceptionOccurred += (msg) =>
        {
            ExceptionMessage("WebPacket_AccountDelete_Kakao", msg);
        };
        
        fcSingleton<WebApi>.Instance.Request(req, true);
    }
    

    // 점검
    public delegate void Callback_Maintenance(int status, int remaining_time);
    public void WebPacket_Maintenance(Callback_Maintenance call_back)
    {
        // fcVersionInfo.s_input_text becomes the SecretCode query value of the maintenance
        // request.
        var req = new WebApiPacket_Maintenance(fcVersionInfo.s_input_text);
        req.Responded += (success) =>
        {
            if (success)
            {
                if (call_back != null)
                {
                    // remaining_time is 0 whenever status is 0, because the packet reads
                    // RemainSeconds only for a nonzero Status.
                    call_back(req._status, req._remaining_time);
                }
            }
            else
            {
                fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox("WebApiPacket_Maintenance Error : " + req.Error.Code.ToString() + ", " + req.Error.Subcode.ToString(), fcE_MESSAGEBOX_TYPE.OK);
            }
        };

        req.ExceptionOccurred += (msg) =>
        {
            ExceptionMessage("WebApiPacket_Maintenance", msg);
        };

        fcSingleton<WebApi>.Instance.Request(req, true);
    }

    // 월드 점검
    public delegate void Callback_MaintenanceWorld(WebApiPacket_WorldList.WorldInfo world_info);
    public void WebPacket_MaintenanceWorld(int no, Callback_MaintenanceWorld call_back)
    {
        var req = new WebApiPacket_MaintenanceWorld(no, fcVersionInfo.s_input_text);
        req.Responded += (success) =>
        {
            if (success)
            {
                if (call_back != null)
                {
                    call_back(req._world_info);
                }
            }
            else
            {
                // The handler ignores confirm_type, so any way of closing this error box quits the
                // game, unlike the Block notice, which checks for OK.
                fcE_MESSAGEBOX_TYPE messagebox_type = fcE_MESSAGEBOX_TYPE.OK;
                fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox("WebApiPacket_MaintenanceWorld Error : " + req.Error.Code.ToString() + ", " + req.Error.Subcode.ToString(), messagebox_type, 
				(fcE_MESSAGEBOX_CONFIRM_TYPE confirm_type) =>
				{
					fcSingleton<fcGameManager>.Instance.Quit();
				});
            }
        };

        req.ExceptionOccurred += (msg) =>
        {
            // An exception shows no message; it closes the network connection with the
            // MaintenanceWorldException reason.
            fcSingleton<fcNetManager>.Instance.NetClose(fcE_NetCloseReason.MaintenanceWorldException);
        };
        
        fcSingleton<WebApi>.Instance.Request(req, true);
    }
	
	        
    // 월드 리스트
    public void WebPacket_WorldList()
    {
        var req = new WebApiPacket_WorldList(fcVersionInfo.s_input_text);
        req.Responded += (success) =>
        {
            // The waiting indicator is closed first on every response, success or failure; the
            // exception handler doesn't close it.
            fcUI_WaitingMessageManager.instance.Close();

            if (success)
            {
                // The new world list is handed to fcNetManager before any login UI is opened.
                fcSingleton<fcNetManager>.Instance.SetServerList(req._world_list);

                var ui_login_server 		= fcSingleton<fcUIManager>.Instance.GetUI<fcUIBase>(fcE_UI_Type.Panel_Login_Server);
                // If the server panel is already showing, only the list popup opens over it.
                // Otherwise the login panel is closed and the server panel opens in SelectServer
                // state.
                if (ui_login_server != null && ui_login_server.IsActiveSelf)
                {
                    fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Login_ServerList, null);
                }
                else
                {
					fcSingleton<fcUIManager>.Instance.CloseWindow(fcE_UI_Type.Panel_Login_UI);
                    fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Panel_Login_Server, fcUI_Server.fcE_State_Type.SelectServer);
                }
                // Message 0 goes to the server panel in both branches.
                fcUIManager.SendUIMessage(fcE_UI_Type.Panel_Login_Server, 0);
            }
            else
            {
                fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox("WebApiPacket_WorldList Error : " + req.Error.Code.ToString() + ", " + req.Error.Subcode.ToString(), fcE_MESSAGEBOX_TYPE.OK);
            }
        };
        
        req.ExceptionOccurred += (msg) =>
        {
            ExceptionMessage("WebApiPacket_WorldList", msg);
		};

        fcSingleton<WebApi>.Instance.Request(req, true);
        // The waiting indicator opens after the request is handed off, with 10.0 passed as its
        // duration; the response handler closes it.
        fcUI_WaitingMessageManager.instance.Show(10.0f);
    }

    // 기기코드로 로그인하는 방식.
    public void AuthLogin_GUEST(System.Action error_callback)
    {
        WebApiPacket_WebAuthBase req;

        // Only Android and iOS build a request; any other platform returns at once without calling
        // error_callback, so the caller gets no signal.
        if (Application.platform == RuntimePlatform.Android)
        {
            req = new AndroidDeviceAuthLogin(fcGetPhoneStatus.GetUUID());
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            req = new iOSDeviceAuthLogin(fcGetPhoneStatus.GetUUID());
        }
        else
        {
            return;
        }

        req.Responded += (success) =>
        {
            // A failed response hands control back to the caller through error_callback.
            if (success)
            {
                WebAuth_Responded(req, success, eLOGIN_TYPE.GUEST, error_callback);
            }
            else
            {
                if( error_callback != null )
                {
                    error_callback();
                }
            }
        };

        req.ExceptionOccurred += (msg) =>
        {
            // An exception shows a message tagged GuestWebAuth and doesn't call error_callback.
            ExceptionMessage("GuestWebAuth", msg);
        };

        fcSingleton<WebApi>.Instance.Request(req, true);
    }
}

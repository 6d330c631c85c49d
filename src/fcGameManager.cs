/*
 * Drives the login sequence and scene changes from one singleton. Update reads the static
 * _loginStep. Each action step waits until _loginDelay runs out, switches to its Wait counterpart,
 * then sends a request or opens a connection. Wait steps are not handled in the switch, so moving
 * past them is left to callers that set loginStep. Scene changes happen in two phases: ChangeScene
 * records the target, _CheckChangeScene clears preloads and starts loading, and _PostChangeScene
 * polls until the active build index matches before notifying the sound manager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

//-------------------------------------------------------------------------------------------------
public class fcGameManager : fcSingleton<fcGameManager>
{
    /// <summary>
    /// Counts down after every assignment through loginStep, so that step's work starts about 0.1 s
    /// later; it is reduced by fixedDeltaTime each frame. Writes to _loginStep inside Update bypass
    /// the property and add no delay.
    /// </summary>
    static float		_loginDelay = 0.0f;
    static LoginStep	_loginStep = LoginStep.Wait;
    public static LoginStep loginStep
    {
        get { return _loginStep; }
        set
        {
            _loginStep = value;
            _loginDelay = 0.1f;
        }
    }

    public bool _init_plugin;

    public void Update()
    {
        if (0.0f < _loginDelay)
            _loginDelay -= Time.fixedDeltaTime;

        switch (_loginStep)
        {
            case LoginStep.Wait:
                break;

            case LoginStep.WebServerList:
                {
                    if (0.0f < _loginDelay)
                        break;

                    // Closes any message box and the waiting indicator before asking the web API
                    // for the world list.
                    fcSingleton<fcUIManager>.Instance.CloseSystemMessageBox();
                    fcUI_WaitingMessageManager.instance.Close();

                    fcSingleton<fcNetManager>.Instance._webHandler_Auth.WebPacket_WorldList();
                    _loginStep = LoginStep.WaitWebServerList;
                    break;
                }

            case LoginStep.ConnectLoadBalancer:
                {
                    if (0.0f < _loginDelay)
                        break;

                    // The step moves to its Wait state before the request so that later frames do
                    // not send it again. The callback then either shows the maintenance box or
                    // connects to the load balancer.
                    _loginStep = LoginStep.WaitConnectLoadBalancer;
                    fcGameServerInfo game_server_info = fcSingleton<fcPlayerInfo>.Instance.p_game_server_info;
                    fcSingleton<fcNetManager>.Instance._webHandler_Auth.WebPacket_MaintenanceWorld(game_server_info.p_load_balancer_check_world_no,
                        delegate (WebApiPacket_WorldList.WorldInfo world_info)
                    {
                        switch (world_info._status)
                        {
                            // Hidden and Maintenance worlds both stop login with the maintenance
                            // message, whose OK button quits the app.
                            case WebApiPacket_WorldList.Status.Hidden:
                            case WebApiPacket_WorldList.Status.Maintenance:
                                ShowMaintenanceMessage();
                                break;

                            default:
                                fcUI_WaitingMessageManager.instance.Show();
                                // 채널링으로 받은 로드밸런서 주소
                                fcSingleton<fcNetManager>.Instance.Connect(game_server_info.p_load_balancer_address, game_server_info.p_load_balancer_port, false);
                                break;
                        }                        
                    });
                    break;
                }

            case LoginStep.Login:
                {
                    if (0.0f < _loginDelay)
                        break;

                    // Same pattern: mark as waiting, show the indicator, then send the login
                    // request.
                    _loginStep = LoginStep.WaitLogin;
                    fcUI_WaitingMessageManager.instance.Show();
                    fcSingleton<fcNetManager>.Instance.m_packetHandler_Auth.Packet_LoginReq();

                    break;
                }

            case LoginStep.CheckPlayer:
                {
                    if (0.0f < _loginDelay)
                        break;

                    _loginStep = LoginStep.WaitCheckPlayer;

                    // The last played player for this account and world, taken from user config.
                    // It is reset to 0 when the server's player list no longer contains that
                    // number.
                    ulong player_no = fcSingleton<fcUserConfig>.Instance.GetLastPlayer(fcSingleton<fcPlayerInfo>.Instance.p_account_no, fcSingleton<fcPlayerInfo>.Instance.p_game_server_info.p_last_world_no);
                    if (player_no != 0)
                    {
                        LoginPlayerInfo login_player_info = fcSingleton<fcPlayerInfo>.Instance.p_game_server_info._lstLoginPlayerInfo.Find(
                            delegate (LoginPlayerInfo item)
                        {
                            return item._player_no == player_no;
                        });

                        if (login_player_info == null)
                            player_no = 0;
                    }

                    // With no players, player 0 is selected and login goes to GetGameplay. With
                    // one player, the remembered one is used, or else the only one. With two or
                    // more, the remembered player is preselected; on the login scene the server
                    // panel opens in SelectPlayer state and the step stays at WaitCheckPlayer,
                    // while on any other scene login goes on to GetGameplay.
                    switch (fcSingleton<fcPlayerInfo>.Instance.p_game_server_info._lstLoginPlayerInfo.Count)
                    {
                        case 0:
                            fcSingleton<fcPlayerInfo>.Instance.p_game_server_info._select_player_no = 0;
                            _loginStep = LoginStep.GetGameplay;
                            break;

                        case 1:
                            if (player_no == 0)
                                player_no = fcSingleton<fcPlayerInfo>.Instance.p_game_server_info._lstLoginPlayerInfo[0]._player_no;
                            
                            fcSingleton<fcPlayerInfo>.Instance.p_game_server_info._select_player_no = player_no;
                            _loginStep = LoginStep.GetGameplay;
                            break;

                        default:
                            fcSingleton<fcPlayerInfo>.Instance.p_game_server_info._select_player_no = player_no;

                            if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.LoginScene)
                            {
                                fcUI_WaitingMessageManager.instance.Close();
                                fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Panel_Login_Server, fcUI_Server.fcE_State_Type.SelectPlayer);
                            }
                            else
                            {
                                _loginStep = LoginStep.GetGameplay;
                            }
                            break;
                    }
                    break;
                }

            case LoginStep.GetGameplay:
                {
                    if (0.0f < _loginDelay)
                        break;

                    _loginStep = LoginStep.WaitGetGameplay;
                    fcUI_WaitingMessageManager.instance.Show();
                    fcSingleton<fcNetManager>.Instance.m_packetHandler_Auth.Packet_GetGameplayReq();

                    break;
                }

            case LoginStep.ConnectGameServer:
                {
                    if (0.0f < _loginDelay)
                        break;

                    // Unlike the load balancer connect, this connect passes true as its last
                    // argument.
                    _loginStep = LoginStep.WaitConnectGameServer;
                    fcUI_WaitingMessageManager.instance.Show();
                    fcGameServerInfo game_server_info = fcSingleton<fcPlayerInfo>.Instance.p_game_server_info;
                    fcSingleton<fcNetManager>.Instance.Connect(game_server_info.gameServerIp, game_server_info.gameServerPort, true);                    break;
                }

            case LoginStep.CheckLogin:
                {
                    if (0.0f < _loginDelay)
                        break;

                    _loginStep = LoginStep.WaitCheckLogin;
                    fcUI_WaitingMessageManager.instance.Show();
                    fcSingleton<fcNetManager>.Instance.m_packetHandler_Auth.Packet_CheckLoginReq();

                    break;
                }
            case LoginStep.ChangeScene:
                {
                    if (0.0f < _loginDelay)
                        break;

                    // Done ends the sequence. The scene change is skipped if the main scene is
                    // already current.
                    _loginStep = LoginStep.Done;

                    if (_currentGameScene != fcE_GAME_SCENE_TYPE.MainScene)
                        ChangeScene(fcE_GAME_SCENE_TYPE.MainScene);
                    break;
                }
        }

        // Runs every frame after the login switch. It picks up a change deferred by ChangeScene
        // when leaving the battle scene, and keeps polling until the new scene is active.
        _CheckChangeScene();
        _PostChangeScene();
    }
        //-------------------------------------------------------------------------------------------------
        fcE_GAME_SCENE_TYPE _prevGameScene;
    //-------------------------------------------------------------------------------------------------
    public fcE_GAME_SCENE_TYPE p_ePrevGameSceneType
    {
        get { return _prevGameScene; }
        set { _prevGameScene = value; }
    }

    //-------------------------------------------------------------------------------------------------
    fcE_GAME_SCENE_TYPE		_currentGameScene;
    /// <summary>
    /// Set by ChangeScene and cleared by _CheckChangeScene once loading has started.
    /// </summary>
    bool					_isChangeScene = false;
    fcE_GAME_SCENE_TYPE		_changeSceneType = fcE_GAME_SCENE_TYPE.LoginScene;
    /// <summary>
    /// Set when loading starts. It stays true until _PostChangeScene sees the target scene active.
    /// </summary>
    bool					_isPostChangeSCene = false;

    public fcE_GAME_SCENE_TYPE p_eCurrentGameSceneType
    { get { return _currentGameScene; } }

    //-------------------------------------------------------------------------------------------------
    void _ShowMessageBox(string message, fcE_MESSAGEBOX_TYPE messageType = fcE_MESSAGEBOX_TYPE.OK)
    {
        fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox(message, messageType);
    }

    //-------------------------------------------------------------------------------------------------
    void _CheckChangeScene()
    {
        if (!_isChangeScene)
            return;

        // The previous and current scene are updated before loading finishes, so
        // p_eCurrentGameSceneType already reports the target while the loading scene runs.
        _prevGameScene = _currentGameScene;
        _currentGameScene = _changeSceneType;

        if (fcSingleton<fcUIManager>.Instance != null)
            fcSingleton<fcUIManager>.Instance.EndSceneUI();

        //fcUIManager management 쪽에서 Preload clear 되도록 조정
        //하긴했지만 혹시 몰라 테스트용으로 미리 세팅
        fcResourceManager.ClearPreload(fcE_Preload_Type.None);
        // Each listed preload group and the pending async loads are cleared, then frame data, so
        // the next scene starts without them.
        fcResourceManager.ClearPreload(fcE_Preload_Type.Battle1);
        fcResourceManager.ClearPreload(fcE_Preload_Type.Battle2);
        fcResourceManager.ClearPreload(fcE_Preload_Type.Battle3);
        fcResourceManager.ClearPreload(fcE_Preload_Type.Sector);
        fcResourceManager.ClearAsyncList();

        fcSingleton<fcFrameDataManager>.Instance.Clear();

        fcUI_LoadingSceneManager.instance.ChangeScene(_changeSceneType);
        _isChangeScene = false;
        _isPostChangeSCene = true;
    }

    //-------------------------------------------------------------------------------------------------
    public void ChangeScene(fcE_GAME_SCENE_TYPE changeSceneType)
    {
        // Resets timeScale so that a paused or sped-up time does not carry into the next scene.
        Time.timeScale = 1.0f;
        if (changeSceneType == fcE_GAME_SCENE_TYPE.BattleScene)
            fcSingleton<fcGameMessageManager>.Instance.p_is_battle_loading = true;

        _changeSceneType = changeSceneType;
        _isChangeScene = true;

        fcSingleton<fcSoundManager>.Instance.RetrunSoundObject();

        fcSingleton<fcUIManager>.Instance.CloseWindow(fcE_UI_Type.Popup_Common_Chatting);

        // Leaving the battle scene clears battle data and leaves _CheckChangeScene to the next
        // Update. From any other scene, the change starts at once.
        switch (_currentGameScene)
        {
            case fcE_GAME_SCENE_TYPE.BattleScene:
                ClearBattleData();
                break;

            default:
                _CheckChangeScene();
                break;
        }
    }

    //-------------------------------------------------------------------------------------------------
    public void _PostChangeScene()
    {
        if (!_isPostChangeSCene)
            return;

        // Relies on the enum value equalling the scene's build index. The battle scene is also
        // accepted when the active index is at or above its value; for example, if BattleScene
        // were 3, an active index of 4 would also count.
        if ((int)_currentGameScene == SceneManager.GetActiveScene().buildIndex ||
			(_currentGameScene == fcE_GAME_SCENE_TYPE.BattleScene && (int)(_currentGameScene) <= SceneManager.GetActiveScene().buildIndex) )
        {
            fcSingleton<fcSoundManager>.Instance.ChangeScene(_currentGameScene);
            _isPostChangeSCene = false;
        }

    }
    //-------------------------------------------------------------------------------------------------
    public void GameEnd()
    {
        // Saves the game config. Leaving the battle scene is the only case where the stored
        // brightness is reapplied.
        fcGameConfig.Save();

        if (_currentGameScene == fcE_GAME_SCENE_TYPE.BattleScene)
        {
            fcGetPhoneStatus.SetBrightness(fcGetPhoneStatus.brightness);
        }
    }

    //-------------------------------------------------------------------------------------------------
    public void Quit()
    {
        GameEnd();
        Application.Quit();
    }

    public void LogoutPlatform()
    {	
        if (fcKakao.p_instance != null)
            fcKakao.p_instance.Logout_Kakao();
    }
    //-------------------------------------------------------------------------------------------------
    public void LogOut(bool logout_platform = false)
    {
        GameEnd();

        // Platform logout also clears the login type, access key and account number and resets the
        // Clause and NightPush options. Without it, those stay for the next login.
        if (logout_platform)
        {
            LogoutPlatform();

            fcSingleton<fcPlayerInfo>.Instance.p_login_type = eLOGIN_TYPE.NONE;
            fcSingleton<fcPlayerInfo>.Instance.p_access_key = string.Empty;
            fcSingleton<fcPlayerInfo>.Instance.p_account_no = 0;

            fcGameConfig.Set("Clause", false);
            fcGameConfig.Set("NightPush", false);
        }

        // Closes the network first, then returns to the login scene unless it is already current.
        fcSingleton<fcNetManager>.Instance.NetClose(fcE_NetCloseReason.None);

        if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType != fcE_GAME_SCENE_TYPE.LoginScene)
        {
            fcSingleton<fcGameManager>.Instance.ChangeScene(fcE_GAME_SCENE_TYPE.LoginScene);
        }
    }

    //-------------------------------------------------------------------------------------------------
    // 바로 테스트하게 Update를 뺌 - 외부에서 호출해서 테스트하게
    public bool StartStage(fcE_GAME_SCENE_TYPE sceneType = fcE_GAME_SCENE_TYPE.BattleScene)
    {
        //fcStage.NextStage() 쪽에서 빠져 있으니 다시 넣어줌
        fcSingleton<fcStageManager>.Instance.CreateStageObjects();
        // Sets the current scene directly, without the loading path that ChangeScene uses.
        _currentGameScene = sceneType;
        
        return true;
    }

    //-------------------------------------------------------------------------------------------------
    public void CollectPreloadAsset()
    {
        // Each manager queues its own battle assets for preloading.
        fcSingleton<fcStageManager>.Instance.CollectPreloadAsset();
        fcSingleton<fcSkillGuideLine>.Instance.CollectPreloadAsset();
        fcSingleton<fcBattleManager>.Instance.CollectPreloadAsset();
        fcSingleton<fcSoundManager>.Instance.CollectPreloadAsset();
        fcSingleton<fcEffectManager>.Instance.CollectPreloadAsset_Battle();
    }

    //-------------------------------------------------------------------------------------------------
    public void ClearBattleData()
    {
        // Destroys stage objects, clears battle and cutscene state, closes the nickname window,
        // returns sound objects and saves the camera zoom.
        fcSingleton<fcStageManager>.Instance.Destroy();
        fcSingleton<fcBattleManager>.Instance.Clear();
        fcSingleton<fcCutsceneManager>.Instance.Clear();
        fcSingleton<fcUIManager>.Instance.CloseNickNameWindow();
        fcSingleton<fcSoundManager>.Instance.RetrunSoundObject();
        fcSingleton<fcUserConfig>.Instance.SaveUserCamZoom();
    }

    //-------------------------------------------------------------------------------------------------
    public void ClearStoryData()
    {
        //아비수라에서 쓰는 전투 관련 데이터도 배틀매니저만 Clear하면 돼서 애매해져서 배틀씬에서 처리
        fcSingleton<fcBattleManager>.Instance.Clear();
        fcSingleton<fcCutsceneManager>.Instance.Clear();
        fcSingleton<fcSoundManager>.Instance.RetrunSoundObject();
    }

    //-------------------------------------------------------------------------------------------------
    public enum Alarm
    {
        /// <summary>
        /// Values index _alarm_check and, through ToString, serve as the fcGameConfig keys for
        /// stored alarm times.
        /// </summary>
        Alarm_StarGate,
        Alarm_WorldBoss,
        Alarm_Stamina_Normal,
        Alarm_Stamina_Outpost,
        Alarm_Stamina_Arena,
        Count
    }

    //-------------------------------------------------------------------------------------------------
    /// <summary>
    /// 로그인의 단계
    /// 
    /// 1. 로딩
    /// 2. 웹-인증
    /// 3. 웹-서버목록
    /// 4. 게임서버 접속
    /// 5. 로그인
    /// 6. 플레이어 정보 목록
    /// 7. 게임서버 전투 목록 받기
    /// 8. 메인으로 이동
    /// </summary>
    public enum LoginStep
    {
        /// <summary>
        /// Update acts only on the non-Wait steps in its switch. Wait, WaitWebAuth and every Wait
        /// step do nothing there, and Done ends the sequence.
        /// </summary>
        Wait,

        WaitWebAuth,
        WebServerList,
        WaitWebServerList,

        ConnectLoadBalancer,
        WaitConnectLoadBalancer,

        Login, 
        WaitLogin,

        CheckPlayer,
        WaitCheckPlayer,

        GetGameplay,
        WaitGetGameplay,

        ConnectGameServer,
        WaitConnectGameServer,

        CheckLogin,
        WaitCheckLogin,

        ChangeScene,
        Done
    }

    //-------------------------------------------------------------------------------------------------
    public void SetAlarm()
    {
        // Clears alarms through fcGCM, reloads the per-alarm check flags, then schedules each
        // alarm type in turn.
        fcGCM.ClearAlarm();

        fcSingleton<fcUserConfig>.Instance.LoadAlarmCheck();

        _SetAlarm(Alarm.Alarm_StarGate, "GT_Alarm_StarGate_Start");
        _SetAlarm(Alarm.Alarm_WorldBoss, "GT_Alarm_WorldBoss_Start");

        _SetAlarm(Alarm.Alarm_Stamina_Normal, "GT_Alarm_Stamina_Normal");
        _SetAlarm(Alarm.Alarm_Stamina_Outpost, "GT_Alarm_Stamina_Outpost");
        _SetAlarm(Alarm.Alarm_Stamina_Arena, "GT_Alarm_Stamina_Arena");
    }

    //-------------------------------------------------------------------------------------------------
    void _SetAlarm(fcGameManager.Alarm alarm_type, string game_text_key)
    {
        // Count marks the end of the enum and is never scheduled.
        if (fcGameManager.Alarm.Count == alarm_type)
            return;

        //체크가 꺼져있으면 알림 해지
        if (fcSingleton<fcUserConfig>.Instance._optionInfo._alarm_check[(int)alarm_type] == false)
            return;

        long bin = 0;
        // The alarm time is stored under the enum name as DateTime.ToBinary. With no stored value,
        // no alarm is set.
        if (fcGameConfig.Get(alarm_type.ToString(), ref bin) == true)
        {
            System.DateTime day = System.DateTime.FromBinary(bin);

            bool is_able = true;

            if (fcSingleton<fcPlayerInfo>.Instance.Is_Korea_ForKakao)
            {
                bool night_push = false;
                fcGameConfig.Get("NightPush", ref night_push);

                // 심야 푸시 동의를 하지 않은 경우에는 오후 9시~ 오전 8시 사이에는 예약을 걸지 않는다.
                if (night_push == false)
                {
                    // Night hours are judged on the alarm's own time. Example: an alarm due at
                    // 22:30 is dropped, while one at 08:00 is kept.
                    if (day.Hour >= 21 || day.Hour < 8)
                    {
                        is_able = false;
                    }
                }
            }

            if (is_able)
            {
                // Time from now until the alarm. Past times are not scheduled. Example: 1 h 30 min
                // ahead gives 5400 seconds, cut to a whole number.
                System.TimeSpan term = (day - System.DateTime.Now);
                if (0 < term.TotalSeconds)
                {
                    _SetAlarm((int)term.TotalSeconds, fcSingleton<fcGameText>.Instance.GetText(game_text_key));
                }
            }
        }
    }

    //-------------------------------------------------------------------------------------------------
    void _SetAlarm(int time, string contents)
    {
        // The game name text is passed in both the third and fourth arguments.
        fcGCM.SetAlarm(time, contents, fcSingleton<fcGameText>.Instance.GetText("GT_GameName"), fcSingleton<fcGameText>.Instance.GetText("GT_GameName"));
    }

    //-------------------------------------------------------------------------------------------------
    public void ResetGame()
    {
        // Closes the network before clearing battle, story, player, download and resource data.
        fcSingleton<fcNetManager>.Instance.NetClose(fcE_NetCloseReason.None);

        ClearBattleData();
        ClearStoryData();
        GameEnd();

        fcSingleton<fcPlayerInfo>.Instance.Clear();
        fcDownloadManager.Instance.Clear();
        fcResourceManager.Clear();
    }

    public void ShowMaintenanceMessage()
    {
        //Panel_MessageBox_System 에는 OK, NO 옵션이 없어서 OK 타입으로 적용
        fcE_MESSAGEBOX_TYPE messageType = fcE_MESSAGEBOX_TYPE.OK;
       
        // Pressing OK quits the application.
        fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox(fcSingleton<fcGameText>.Instance.GetText("SYSTEM_InGame_Maintenance"), messageType, delegate (fcE_MESSAGEBOX_CONFIRM_TYPE type)
        {
            if (type == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
            {
                Application.Quit();
            }
        });
    }
}
//-------------------------------------------------------------------------------------------------

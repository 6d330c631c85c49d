using System;
using System.Text;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Kakaogame.SDK;

public class fcStartSceneObject : MonoBehaviour {

    enum Step : int {
        None = 0,
        CheckPermission_Agree,
        CheckPermission,
        CheckVersion,
        CheckStartText,
        DownloadStartText,
        Logo,
        CheckSupportDevice,
        InitializePlugin,
        KakaoLogo,
        CheckMaintenance,
        DownloadOBB,
        DownloadData,
        CheckSoundDownload,
        LoadStartBundle,
        StartCachingBundles,
        End
    }

    public static string		s_code_name = "KAKAO_USER_COUNTRY";
    

            Step				_step;
            Step				_pre_step;

            float				_obb_check_time = 1f;
            float				_splash_image_time		= 2f;
            string				PERMISSION_AGREE		= "PERMISSION_AGREE";
            float				_cancel_agree_time		= 1f;
    [SerializeField]
            fcUI_StartScene_MessageBox  _message_box;
    [SerializeField]
            fcUI_StartScene_MessageBox  _message_box_PermissionAgree;
    [SerializeField]
            fcUI_MaintenanceInput		_maintenance_input;
    [SerializeField]
            Canvas						_start_canvas;
    [SerializeField]
            fcUI_SelectSound			_select_sound;

            GameObject					_background_obejct;
            Animator					_valrelio_logo;
            AudioSource					_valrelio_audio;
            bool						_is_valrelio_audio_play;
            bool						_change_bgColor_KaKao;
            RawImage					_splash_image;
            Image                       _cover_image;
            bool						_cancel_agree;

    void			Awake() {
        _background_obejct = GameObject.Find(AssetName.Prefab.START_BACKGROUND);
        if (_background_obejct) {
            _background_obejct.SetActive(false);
        }

        Canvas temp_canvas = _background_obejct.transform.root.GetComponent<Canvas>();
        temp_canvas.sortingOrder    = (int)fcE_Canvas_SortOrder.Background;
        temp_canvas.worldCamera     = fcSingleton<fcUIManager>.Instance.uiCamera;
    }

    void			Start() {
        if (_start_canvas != null && fcGlobalObject.p_GlobalObject != null) {
            Camera find_camera = fcGlobalObject.p_GlobalObject.GetComponentInChildren<Camera>();
            if (find_camera != null) {
                _start_canvas.worldCamera = find_camera;
            }
        }

        fcSingleton<fcGameManager>.Instance.p_ePrevGameSceneType = fcE_GAME_SCENE_TYPE.StartScene;
        fcUtil.ScreenRotation();

        QualitySettings.SetQualityLevel(0);
        Application.runInBackground = true;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;


        fcDownloadManager.Init(Environment.GetEnvironmentVariable("GAME_CDN_URL") ?? "http://127.0.0.1:18080/");

        fcVersionInfo.s_web_api_url = "https://beta-api.game-studio.example/";
        fcVersionInfo.s_web_auth_url = "https://beta-api.game-studio.example/";
        fcDownloadManager.SetUrlType("real/");

        fcGetPhoneStatus.ClearCache();
        fcGetPhoneStatus.Init("PhoneStatusReceiver");

        #region Player Info Init.
        fcSingleton<fcPlayerInfo>.Instance._user_country	= fcGetPhoneStatus.GetLocalCountry();
        fcSingleton<fcPlayerInfo>.Instance._user_language	= Application.systemLanguage;

        fcGameServiceType.LANGUAGE_TYPE = fcGameServiceType.ConvertToGameLanguage(fcSingleton<fcPlayerInfo>.Instance._user_language);
        fcGameServiceType.VOICE_TYPE	= fcResourceUtil.ConvertToVoice(fcGameServiceType.LANGUAGE_TYPE);
        #endregion

        fcVersionInfo.Init();
        fcSingleton<fcUserConfig>.Instance.LoadOption();
        fcSingleton<fcUserConfig>.Instance.UpdateSoundOption();

        fcUI_LoadingSceneManager.instance.CloseLoadingScene();

        fcResourceManager.Init();
        fcSingleton<fcSoundManager>.Instance.RemoveAll(true);

        string err = string.Empty;
        if (false == fcSingleton<fcGameText>.Instance.LoadStartText(ref err)) {
        }

        GameObject temp_object = GameObject.Find("ValrelioLogo");   
        if (temp_object != null) {
            _valrelio_logo  = temp_object.GetComponent<Animator>();
            _valrelio_audio = temp_object.GetComponent<AudioSource>();
        }

        fcKakao.Init_Kakao(() => {
            Facebook.Unity.FB.Init();

            if (fcGameConfig.Get(s_code_name, ref fcSingleton<fcPlayerInfo>.Instance._user_country) == false) {
                fcSingleton<fcPlayerInfo>.Instance._user_country = KGSystem.countryCode.ToUpper();

                fcGameConfig.Set(s_code_name, fcSingleton<fcPlayerInfo>.Instance._user_country);
                fcGameConfig.Save();
            }

            if (fcSingleton<fcPlayerInfo>.Instance.Is_Korea_ForKakao) {
                GLink.sharedInstance().setChannelCode("ko");
            }

            _ChangeStep(Step.CheckVersion);
            return;
        }, (string message) => {
            _message_box.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("GT_Not_Found_Network") + "\n(Init Check)", fcE_MESSAGEBOX_TYPE.OK, (type) => {
                if (type == fcE_MESSAGEBOX_CONFIRM_TYPE.OK) {
                    fcSingleton<fcGameManager>.Instance.Quit();
                }
            });
            return;
        });
    }

    void			_ChangeStep(Step step) {
        _step = step;

        switch (_step) {
            case Step.CheckPermission_Agree: {
                    if (fcSingleton<fcPlayerInfo>.Instance.Is_Korea_ForKakao) {
                        long version = fcGetPhoneStatus.GetOSVersion();
                        if (version >= 23) {
                            bool agree = false;
                            fcGameConfig.Get(PERMISSION_AGREE, ref agree);

                            if (agree == false) {
                                _message_box_PermissionAgree.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("GT_Permission_Android"), fcE_MESSAGEBOX_TYPE.OK, (type) => {
                                    if (type == fcE_MESSAGEBOX_CONFIRM_TYPE.OK) {
                                        fcGameConfig.Set(PERMISSION_AGREE, true);
                                        fcGameConfig.Save();
                                        _ChangeStep(Step.CheckPermission);
                                    }
                                });
                            } else {
                                _ChangeStep(Step.CheckPermission);
                            }
                        } else {
                            _ChangeStep(Step.CheckPermission);
                        }
                    } else {
                        _ChangeStep(Step.CheckPermission);
                    }
                }
                break;
            case Step.CheckPermission: {
                    if (fcGetPhoneStatus.CheckPermission(fcGetPhoneStatus.Permission_Start) == false) {
                        fcGetPhoneStatus.RequestPermissions((bool is_granted) => {
                            if (is_granted) {
                                _ChangeStep(Step.InitializePlugin);
                            } else {
                                _message_box.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("GT_Permission_Start"), fcE_MESSAGEBOX_TYPE.OKCANCEL, (type) => {
                                    if (type == fcE_MESSAGEBOX_CONFIRM_TYPE.OK) {
                                        _ChangeStep(Step.CheckPermission);
                                    } else {
                                        fcGameConfig.Set(PERMISSION_AGREE, false);
                                        fcGameConfig.Save();

                                        _cancel_agree       = true;
                                        _cancel_agree_time  = 1f;
                                    }
                                });
                            }
                        }, 1988, fcGetPhoneStatus.Permission_Start);
                    }
                    else {
                        _ChangeStep(Step.InitializePlugin);
                    }
                }
                break;
            case Step.CheckVersion: {
                    if (Application.internetReachability == NetworkReachability.NotReachable) {
                        fcE_MESSAGEBOX_TYPE type = fcE_MESSAGEBOX_TYPE.OK;
                        _message_box.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("GT_Not_Found_Network"), type, (type1) => { fcSingleton<fcGameManager>.Instance.Quit(); });
                        return;
                    }

                    fcDownloadManager.Instance.AddDown(new fcDownInfo("ver.txt", fcDownloadManager.WEB_URL, this._SetPreloadVersionInfo));
                } break;
            case Step.CheckStartText: {
                    this._CheckLanguage();
                    
                    fcDownloadManager.Instance.AddDown(new fcDownInfo(AssetName.GameData.GAME_DATA_NAME + ".txt", fcVersionInfo.s_data_cdn, (fcDownInfo downInfo, bool bError) => {
                        if (bError) {
                            this._ShowError("GT_Web_Down_Error_GameData");
                            return;
                        }

                        try {
                            fcVersionInfo.s_data_version = Int32.Parse(downInfo._down.text);
                        }
                        catch {
                            this._ShowError("GT_Web_Down_Error_GameData");
                        }
                    }));

                    fcDownloadManager.Instance.AddDown(new fcDownInfo(AssetName.GameText.GAME_TEXT_NAME + ".txt", fcVersionInfo.s_data_cdn, (fcDownInfo downInfo, bool bError) => {
                        if (bError) {
                            this._ShowError("GT_Web_Down_Error_GameText");
                            return;
                        }

                        try {
                            fcVersionInfo.s_data_text_version = Int32.Parse(downInfo._down.text);
                        }
                        catch {
                            this._ShowError("GT_Web_Down_Error_GameText");
                        }
                    }));
                    fcDownloadManager.Instance.AddDown(new fcDownInfo(AssetName.GameText.GAME_START_TEXT_NAME + ".txt", fcVersionInfo.s_data_cdn, (fcDownInfo downInfo, bool bError) => {
                        if (bError) {
                            this._ShowError("GT_Web_Down_Error_GameText");
                            return;
                        }

                        try {
                            fcVersionInfo.s_start_text_version = Int32.Parse(downInfo._down.text);

                            this._ChangeStep(Step.DownloadStartText);
                        }
                        catch {
                            this._ShowError("GT_Web_Down_Error_GameText");
                        }
                    }));

                }
                break;
            case Step.DownloadStartText: {
                    fcVersionInfo.Info_StartGameTextDown((fcDownInfo down, bool err) => {
                        string load_error = string.Empty;
                        if (fcSingleton<fcGameText>.Instance.LoadStartText(ref load_error) == false) {
                        }
                        this._ChangeStep(Step.Logo);
                    });
                } break;
            case Step.Logo: {
                } break;
            case Step.KakaoLogo: {
                    if (fcSingleton<fcPlayerInfo>.Instance.Is_Korea_ForKakao) {
                        GameObject canvas_object    = GameObject.Find("StartScene_Canvas");
                        if (canvas_object != null) {
                            fcUIUtil.FindComponent(canvas_object, "CoverImage", ref _cover_image);
                            fcUIUtil.FindComponent(canvas_object, "KakaoSplash", ref _splash_image);
                        }

                        if (_splash_image != null && _cover_image != null) {
                            _splash_image.gameObject.SetActive(true);
                            _valrelio_logo.gameObject.SetActive(false);
                        }
                        else {
                            _ChangeStep(Step.CheckMaintenance);
                        }
                    }
                    else {
                        _ChangeStep(Step.CheckMaintenance);
                    }
                } break;
            case Step.CheckSupportDevice: {

                    _ChangeStep(Step.CheckPermission_Agree);

                } break;
            case Step.InitializePlugin: {
                    if (fcSingleton<fcGameManager>.Instance._init_plugin == false) {
                        fcSingleton<fcGameManager>.Instance._init_plugin = true;

                        //============================================================
                        //HTTP 통신 초기화
                        //============================================================
                        fcSingleton<WebApi>.Instance.Initialize();

                        //============================================================
                        //AppsFlyer 초기화
                        //============================================================
                        AppsFlyer.setIsDebug(false);
                        AppsFlyer.init("YOUR_APPSFLYER_DEV_KEY");
                        AppsFlyer.setAppID("YOUR_APP_ID");
                        AppsFlyer.loadConversionData("StartUp");

                        //============================================================
                        //VasUnion Widget 초기화
                        //============================================================
                        GLink.sharedInstance().startWidget();
                        GLink.sharedInstance().setWidgetStartPosition(true, 50);
                    }

                    _ChangeStep(Step.KakaoLogo);
                } break;
            case Step.CheckMaintenance: {
                    if (_maintenance_input != null) {
                        _maintenance_input.gameObject.SetActive(false);
                    }

                    Canvas bg_canvas = _background_obejct.transform.root.GetComponent<Canvas>();
                    if (bg_canvas != null) {
                        GameObject app_version = fcUIUtil.FindChild(bg_canvas.gameObject, AssetName.Prefab.UI_APP_VERSION);
                        if (app_version != null) {
                            app_version.SetActive(true);
                            fcUI_AppVersion app_version_ui = app_version.GetComponent<fcUI_AppVersion>();
                            if (app_version_ui != null) {
                                app_version_ui.SetVersion();
                            }
                        }
                    }

                    _background_obejct.SetActive(true);

                    bool is_east_asia = fcSingleton<fcPlayerInfo>.Instance.p_is_east_asia;

                    GameObject _logo = fcUIUtil.FindChild(_background_obejct, "Titleillust_Logo");
                    if (_logo) {
                        _logo.SetActive(false);
                    }

                    GameObject _logo_kakao = fcUIUtil.FindChild(_background_obejct, "Titleillust_Logo_forkakao");
                    if (_logo_kakao) {
                        _logo_kakao.SetActive(false);
                    }

                    GameObject _logo_china = fcUIUtil.FindChild(_background_obejct, "Titleillust_Logo_CHN");
                    if (_logo_china) {
                        _logo_china.SetActive(false);
                    }

                    if (is_east_asia) {
                        if (_logo_china) {
                            _logo_china.SetActive(true);
                        }
                    }
                    else {
                        if (_logo) {
                            _logo.SetActive(true);
                        }
                    }
                    GameObject bgm_object = fcUIUtil.FindChild(gameObject, AssetName.Prefab.START_BACKGROUND_SOUND);
                    if (bgm_object != null) {
                        AudioSource audio_source = bgm_object.GetComponent<AudioSource>();
                        if (audio_source != null) {
                            fcSingleton<fcSoundManager>.Instance.PlaySound(audio_source.clip, false, 1f, false, fcE_SOUND_MIXER_GROUP.BGM, 60);
                        }
                    }

                    fcUI_LoadingSceneManager.instance.StartLoadingScene();

                    //============================================================
                    //서버 점검 상태 체크한다.
                    //============================================================
                    fcSingleton<fcNetManager>.Instance._webHandler_Auth.WebPacket_Maintenance((int status, int remaining_time) => {
                        WebHandler_Auth.fcE_MAINTENANCE_STATUS maintenance_status = (WebHandler_Auth.fcE_MAINTENANCE_STATUS)status;
                        switch (maintenance_status) {
                            //점검 중이지 않다.
                            case WebHandler_Auth.fcE_MAINTENANCE_STATUS.NONE:
                                break;
                            //점검 중
                            case WebHandler_Auth.fcE_MAINTENANCE_STATUS.MAINTENANCE:
                                {
                                    int remaining_hour = remaining_time / 60 / 60;
                                    int remaining_minute = remaining_time / 60 % 60;

                                    string maintenance_message = fcSingleton<fcGameText>.Instance.GetText("GT_Maintenance");
                                    maintenance_message = maintenance_message.Replace("{Hour}", remaining_hour.ToString());
                                    maintenance_message = maintenance_message.Replace("{Minute}", remaining_minute.ToString());

                                    fcE_MESSAGEBOX_TYPE type = fcE_MESSAGEBOX_TYPE.OK;
                                    this._message_box.ShowMessageBox(maintenance_message, type, (type1) => {
                                        if (type1 == fcE_MESSAGEBOX_CONFIRM_TYPE.OK) {
                                            Application.Quit();
                                        }
                                    });
                                }
                                return;
                            //개발자는 무시한다.
                            case WebHandler_Auth.fcE_MAINTENANCE_STATUS.DEVELOPER_INJECTION:
                                fcSingleton<fcPlayerInfo>.Instance._is_developer = true;
                                break;
                        }

                        //============================================================
                        //서버 점검 상태가 아니면, 차단된 국가인지 체크한다.
                        //============================================================
                        if (fcSingleton<fcPlayerInfo>.Instance._is_developer == false && fcVersionInfo.s_block_country.Count > 0) {
                            bool is_block_country = false;

                            if (fcVersionInfo.s_block_country[0] == "ALL") is_block_country = true;

                            //============================================================
                            //전체 차단 국가가 아니라면 다시 체크한다.
                            //============================================================
                            if (is_block_country == false) {
                                string my_country = fcSingleton<fcPlayerInfo>.Instance._user_country.ToUpper();
                                for (int i = 0; i < fcVersionInfo.s_block_country.Count; ++i) {
                                    if (string.Equals(my_country, fcVersionInfo.s_block_country[i], StringComparison.OrdinalIgnoreCase)) {
                                        is_block_country = true;
                                        break;
                                    }
                                }
                            }

                            if (is_block_country) {
                                fcE_MESSAGEBOX_TYPE type = fcE_MESSAGEBOX_TYPE.OK;
                                this._message_box.ShowMessageBox(fcVersionInfo.s_block_country_message, type, (type1) => {
                                    fcSingleton<fcGameManager>.Instance.Quit();
                                });
                                return;
                            }
                        }

                        this._CheckClientUpdate();
                    });
                } break;
            case Step.DownloadOBB: {
                    if (GooglePlayDownloader.RunningOnAndroid() == false) {
                        _ShowError("GT_GoogleDownloader_Error_Device");
                        return;
                    }

                    string expansionFilePath = GooglePlayDownloader.GetExpansionFilePath();
                    if (expansionFilePath == null) {
                        _ShowError("GT_GoogleDownloader_Error_Storage");
                        return;
                    }

                    string mainPath = GooglePlayDownloader.GetMainOBBPath(expansionFilePath);
                    if (mainPath == null) {
                        if (fcVersionInfo.s_use_store_obb) {
                            GooglePlayDownloader.FetchOBB();
                        }
                        else {
                            string obb_name = string.Format("expansion_{0}.bytes", GooglePlayDownloader.obb_version);
                            fcDownloadManager.Instance.AddDown(new fcDownInfo(obb_name, fcVersionInfo.s_data_cdn, (downInfo, bError) => {
                                if (bError) {
                                    return;
                                }

                                string fileName	= string.Format("main.{0}.{1}.obb", GooglePlayDownloader.obb_version, GooglePlayDownloader.obb_package);
                                string path		= expansionFilePath.Replace(GooglePlayDownloader.obb_package, string.Empty);

                                if (System.IO.Directory.Exists(path) == false) {
                                    System.IO.Directory.CreateDirectory(path);
                                }

                                if (System.IO.Directory.Exists(expansionFilePath) == false) {
                                    System.IO.Directory.CreateDirectory(expansionFilePath);
                                }

                                System.IO.File.WriteAllBytes(expansionFilePath + "/" + fileName, downInfo._down.bytes);

                                _ChangeStep(Step.CheckSoundDownload);
                            }));
                        }
                    }
                    else {
                        _ChangeStep(Step.CheckSoundDownload);
                    }
                } break;
            case Step.DownloadData: {

                    fcUI_LoadingSceneManager.instance.SetGameTextFromKey("GT_DownLoad_Message_0");
                    fcVersionInfo.Info_LoadGameData();

                } break;
            case Step.CheckSoundDownload: {

                    _ChangeStep(Step.LoadStartBundle);

                } break;
            case Step.LoadStartBundle: {
                    fcUI_LoadingSceneManager.instance.SetGameTextFromKey("GT_DownLoad_Message_1");
                    fcResourceManager.LoadStartBundles();
                } break;
            case Step.StartCachingBundles: { 

                    if (fcResourceManager._is_download) {
                        if (TapjoyUnity.Tapjoy.IsConnected) {
                            TapjoyUnity.Tapjoy.TrackEvent("SceneFollow", "StartScene", "BundleDownStart");
                        }
                    }

                    if (fcResourceManager._is_first_caching) {
                        if (TapjoyUnity.Tapjoy.IsConnected) {
                            TapjoyUnity.Tapjoy.TrackEvent("SceneFollow", "StartScene", "FirstCachingStart");
                        }
                    }

                    fcResourceManager.StartCachingBundles();
                } break;
            default:
            break;
        }
    }

    void			Update() {
        if (_pre_step != _step) {
            if (TapjoyUnity.Tapjoy.IsConnected) {
                TapjoyUnity.Tapjoy.TrackEvent("SceneFollow", "StartScene", _step.ToString());
            }

            _pre_step = _step;
        }

        #region 로고 사운드처리.
        if (_is_valrelio_audio_play == false) {
            if( _valrelio_logo != null && _valrelio_audio != null && _valrelio_logo.isActiveAndEnabled && _valrelio_logo.enabled ) {
                if( _valrelio_logo.GetCurrentAnimatorStateInfo( 0 ).normalizedTime > 0.1f ) {
                    _is_valrelio_audio_play			= true;

                    fcSoundManager.fcSoundInfo sound = fcSingleton<fcSoundManager>.Instance.PlaySound(_valrelio_audio.clip, false, 1f, false, fcE_SOUND_MIXER_GROUP.BGM, 0f);
                    if (sound != null && sound.m_BGSound != null) {
                        sound.m_BGSound.loop = false;
                    }
                }
            }
        }
        #endregion

        switch (_step) {
            case Step.CheckPermission: {
                    if (_cancel_agree) {
                        _cancel_agree_time -= Time.deltaTime;
                        if (_cancel_agree_time <= 0f) {
                            _cancel_agree = false;

                            _ChangeStep(Step.CheckPermission_Agree);
                        }
                    }
                } break;
            case Step.Logo: {

                    if (_maintenance_input != null && _maintenance_input.gameObject.activeSelf == true) break;

                    if (_valrelio_logo.GetCurrentAnimatorStateInfo(0).IsName("IntroEnd") == true) {
                        _ChangeStep(Step.CheckSupportDevice);
                    }

                } break;
            case Step.KakaoLogo: {
                    if (_splash_image != null) {
                        _splash_image_time -= Time.deltaTime;
                        if (_splash_image_time <= 0f) {
                            _cover_image.color = Color.black;
                            _ChangeStep(Step.CheckMaintenance);
                        }
                    }
                } break;
            case Step.DownloadOBB: {
                    if (fcVersionInfo.s_use_store_obb) {
                        _obb_check_time -= Time.deltaTime;
                        if (_obb_check_time < 0f) {
                            _obb_check_time = 1f;
                            string expansionFilePath = GooglePlayDownloader.GetExpansionFilePath();
                            string mainPath = GooglePlayDownloader.GetMainOBBPath(expansionFilePath);
                            if (mainPath != null) {
                                _ChangeStep(Step.CheckSoundDownload);
                            }
                        }
                    }
                    else {
                        fcUI_LoadingSceneManager.instance.CurrentProgress = fcDownloadManager.Instance.p_progress;
                    }
                } break;
            case Step.DownloadData: {
                    fcUI_LoadingSceneManager.instance.CurrentProgress = fcDownloadManager.Instance.p_progress;
                    if (fcDownloadManager.Instance.p_state != fcE_Down_State.Idle || fcDownloadManager.Instance.p_count > 0) {
                        if (fcDownloadManager.Instance._error_key.Length > 0) {
                            _ShowError(fcDownloadManager.Instance._error_key);
                        }
                    }
                    else {
                        if (fcDownloadManager.Instance._error_key.Length > 0) {
                            _ShowError(fcDownloadManager.Instance._error_key);
                        }
                        else {

                            _ChangeStep(Step.DownloadOBB);

                        }
                    }
                } break;
            case Step.CheckSoundDownload: {
                    if( _select_sound != null && _select_sound.gameObject.activeSelf == false) {

                        _ChangeStep(Step.LoadStartBundle);

                    }
                } break;
            case Step.LoadStartBundle: {

                    if (fcResourceManager._error_key.Length > 0) {
                        _ShowError(fcResourceManager._error_key);
                        break;
                    }

                    fcUI_LoadingSceneManager.instance.CurrentProgress = fcResourceManager._progress;
                    if( fcResourceManager.IsCompleteLoadStartBundles() == false ) break;

                    _ChangeStep(Step.None);

                    if( fcResourceManager._is_download ) {
                        string warning  = fcSingleton<fcGameText>.Instance.GetText("GT_Warning_Download");
                        warning += "\n(" + _GetFileSize(fcResourceManager._total_download_size) + ")";
                        _message_box.ShowMessageBox(warning, fcE_MESSAGEBOX_TYPE.OKCANCEL, (type) =>
                            {
                                if( type == fcE_MESSAGEBOX_CONFIRM_TYPE.OK ) {
                                    this._ChangeStep(Step.StartCachingBundles);
                                }
                                else if( type == fcE_MESSAGEBOX_CONFIRM_TYPE.CANCEL ) {
                                    #if UNITY_EDITOR
                                    UnityEditor.EditorApplication.isPlaying		= false;
                                    #else
                                    Application.Quit();
                                    #endif
                                }
                            });
                    }
                    else {
                        _ChangeStep(Step.StartCachingBundles);
                    }

                } break;
            case Step.StartCachingBundles: {

                    if (fcResourceManager._error_key.Length > 0) {
                        _ShowError(fcResourceManager._error_key);
                        break;
                    }

                    fcUI_LoadingSceneManager.instance.CurrentProgress = fcResourceManager._progress;

                    #region 로딩씬 캐시작업 텍스트처리.
                    string loading_text = fcSingleton<fcGameText>.Instance.GetText("GT_DownLoad_Message_1");
                    if (fcResourceManager._total_download_size > 0) {
                        loading_text += string.Format("({0}/{1})....{2}/{3}", _GetFileSize(fcResourceManager._current_download_size), _GetFileSize(fcResourceManager._total_download_size), fcResourceManager._progress_complete_count, fcResourceManager._progress_total_count);
                    } else {
                        loading_text += string.Format("....{0}/{1}", fcResourceManager._progress_complete_count, fcResourceManager._progress_total_count);
                    }

                    fcUI_LoadingSceneManager.instance.SetText(loading_text);
                    #endregion

                    if( fcResourceManager.IsBundleLoadComplete() == false ) break;

                    if(fcSingleton<fcDataManager>.Instance.LoadData() == false) {
                        _ShowError("GT_DownLoad_Message_IOS_2");
                        break;
                    }

                    _CheckLanguage();

                    string err = string.Empty;
                    if( fcSingleton<fcEffectManager>.Instance.LoadDataEffectList(ref err) == false ) {
                                // 에러.
                    }

                    if( fcSingleton<fcSoundManager>.Instance.LoadDataSoundList() == false ) {
                                // 에러.
                    }

                    if (fcBattleCamera.LoadCameraValues() == false) {
                        // 에러.
                    }

                    fcSingleton<fcPlayerInfo>.Instance.Initialization();
                    fcSingleton<fcPurchaseManager>.Instance.Init();

                    fcSingleton<fcUIManager>.Instance.Init();

                    fcVersionInfo.Info_GameTextDown(_StartLanguageCallback);
                    _ChangeStep(Step.End);

                    if (fcResourceManager._is_download) {
                        if (TapjoyUnity.Tapjoy.IsConnected) {
                            TapjoyUnity.Tapjoy.TrackEvent("SceneFollow", "StartScene", "BundleDownEnd");
                        }
                    }

                    if (fcResourceManager._is_first_caching) {
                        if (TapjoyUnity.Tapjoy.IsConnected) {
                            TapjoyUnity.Tapjoy.TrackEvent("SceneFollow", "StartScene", "FirstCachingEnd");
                        }
                    }
                } break;

            default:
            break;
        }
    }

    string			_GetFileSize(long byteCount)
    {
        string size = "0 Bytes";
        if (byteCount >= 1073741824.0)
            size = string.Format("{0:##.##}", byteCount / 1073741824.0) + " GB";
        else if (byteCount >= 1048576.0)
            size = string.Format("{0:##.##}", byteCount / 1048576.0) + " MB";
        else if (byteCount >= 1024.0)
            size = string.Format("{0:##.##}", byteCount / 1024.0) + " KB";
        else if (byteCount > 0 && byteCount < 1024.0)
            size = byteCount.ToString() + " Bytes";

        return size;
    }

    void			_SetPreloadVersionInfo(fcDownInfo downInfo, bool bError) {
        if (bError) {
            _ShowError("GT_Not_Found_Network");
            return;
        }

        System.Text.Encoding contents_encoding = fcResourceUtil.GetEncodingType(downInfo._down.bytes);
        string contents = contents_encoding.GetString(downInfo._down.bytes);

        fcVersionInfo.LoadInfo(contents);
        if (fcVersionInfo.s_next_ver_name.Length > 0) {
            fcDownloadManager.Instance.AddDown(new fcDownInfo(fcVersionInfo.s_next_ver_name, fcDownloadManager.WEB_URL, _SetPreloadVersionInfo));
            fcVersionInfo.s_next_ver_name = string.Empty;
        } else {
            _ChangeStep(Step.CheckStartText);
        }
    }

    void			_CheckClientUpdate() {
        switch (fcVersionInfo.p_client_update_type) {
            case fcVersionInfo.fcE_Client_Update_Type.None: {
                    _ChangeStep(Step.DownloadData);
                } break;
            case fcVersionInfo.fcE_Client_Update_Type.Necessary: {
                    _message_box.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("GT_Client_Update_Necessary"), fcE_MESSAGEBOX_TYPE.OK, (type) => {
                        if (type == fcE_MESSAGEBOX_CONFIRM_TYPE.OK) {
                            WebViewObject.OpenURL(fcVersionInfo.s_store_link);
                            Application.Quit();
                        }
                    });
                } break;
            case fcVersionInfo.fcE_Client_Update_Type.Advice: {
                    _message_box.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("GT_Client_Update_Advice"), fcE_MESSAGEBOX_TYPE.OKCANCEL, (type) => {
                        if (type == fcE_MESSAGEBOX_CONFIRM_TYPE.OK) {
                            WebViewObject.OpenURL(fcVersionInfo.s_store_link);
                            Application.Quit();
                        } else if (type == fcE_MESSAGEBOX_CONFIRM_TYPE.CANCEL) {
                            _ChangeStep(Step.DownloadData);
                        }
                    });
                } break;
        }
    }

    void			_SetLanguage() {
        string err = string.Empty;
        if( fcSingleton<fcGameText>.Instance.ReloadText(ref err) == false ) {
            _message_box.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("GT_TextDownFailed"), fcE_MESSAGEBOX_TYPE.OK);
            return;
        }
        if( fcSingleton<fcDataManager>.Instance.LoadGameDataText() == false ) {
            _message_box.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("GT_TextDownFailed"), fcE_MESSAGEBOX_TYPE.OK);
            return;
        }

        fcResourceManager.Refresh();
    }

    void			_ShowError(string message, bool is_text_key = true) {

        _ChangeStep(Step.None);

        fcE_MESSAGEBOX_TYPE type = fcE_MESSAGEBOX_TYPE.OK;
        this._message_box.ShowMessageBox(is_text_key ? fcSingleton<fcGameText>.Instance.GetText(message) : message, type, (type1) => {
            if (type1 == fcE_MESSAGEBOX_CONFIRM_TYPE.OK) {
                Application.Quit();
            }
        });
    }

    void			_StartLanguageCallback(fcDownInfo downInfo, bool bError) {
        _SetLanguage();

        fcSingleton<fcGameManager>.Instance.ChangeScene( fcE_GAME_SCENE_TYPE.LoginScene );
    }

    public void		ShowInput() {
        if (_step > Step.Logo) return;

        if (_maintenance_input != null) {
            _maintenance_input.gameObject.SetActive(true);
        }
    }
    public void		CloseInput() {
        if (_maintenance_input != null) {
            fcVersionInfo.s_input_text = _maintenance_input.p_input_text;
            _maintenance_input.gameObject.SetActive(false);
        }
    }

    void			_CheckLanguage() {
        if (fcVersionInfo.s_language_list.Contains(fcGameServiceType.LANGUAGE_TYPE) == false) {
            if (fcGameServiceType.LANGUAGE_TYPE != fcE_LANGUAGE_TYPE.KOR || fcGameServiceType.IS_LOAD_LANGUAGE == false) {
                fcGameServiceType.LANGUAGE_TYPE = fcE_LANGUAGE_TYPE.ENG;
            }
        }
    }
}

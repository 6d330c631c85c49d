/*
 * Runs a single-instance loading screen that fades in and out, shows a tip, a title and an
 * optional tip prefab, and tracks scene-load progress. ChangeScene opens the screen through
 * StartLoadingScene, then a coroutine loads the target scene by build index and writes scaled
 * progress into _currentProgress. AdditiveStageScene is separate: it loads a stage scene
 * additively with its own progress value and done flag. One coroutine, _Progress_Loading_Co, runs
 * every frame while the screen is open or closing. It moves the shared _alpha toward 1 or 0
 * according to _isCloseUI, copies CurrentProgress to the slider, and fades the effect renderers.
 * CloseLoadingScene restarts that coroutine to fade out and is the only shown path that returns
 * _state to None.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class fcUI_LoadingSceneManager : fcMono
{
    /// <summary>
    /// SceneLoading covers a full scene load started by ChangeScene, AdditiveSceneLoading covers
    /// the additive stage load, and Loading covers the rest of the time the screen is in use; None
    /// is the state before the first open and after CloseLoadingScene.
    /// </summary>
    public enum State
    {
        None = 0,
        SceneLoading,
        Loading,
        AdditiveSceneLoading,
    }

    /// <summary>
    /// The first instance to run Awake is kept; any later copy destroys its own GameObject and
    /// skips its setup.
    /// </summary>
    private static fcUI_LoadingSceneManager _instance = null;
    public static fcUI_LoadingSceneManager instance
    {
        get { return _instance; }
    }

    private State _state = State.None;
    public State p_state
    {
        get { return _state; }
    }

    /// <summary>
    /// Share of the progress bar given to the scene load itself, for example an async progress of
    /// 0.5 shows as 0.1; callers fill the rest through CurrentProgress.
    /// </summary>
    private static float _change_Scene_Progress = 0.2f;
    
    private float _currentProgress = 0f;
    public float CurrentProgress
    {
        get { return _currentProgress; }
        // Only this setter triggers the effects; the coroutines write _currentProgress directly.
        // While the handle is shown, reaching 0.877 creates the dust effect once, shows the broken
        // door, plays the break sound and hides the handle, so that branch runs at most once per
        // open. After that, while the door is shown, reaching 0.95 creates the light effect once.
        // Setting 0.96 in one step runs both branches in the same call, because the door is
        // activated first. When StartLoadingScene hides the handle for the start scene, neither
        // effect appears.
        set 
        { 
            _currentProgress = value;
                                   
            if (_handle_object.activeSelf == true)
            {
                if( _currentProgress >= _show_dust_progress)
                {
                    if (_eff_dust == null)
                    {
                        _eff_dust = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.LoadingDust, _house_object, 5);
                        _eff_dust_renderers = _eff_dust.gameObject.GetComponentsInChildren<Renderer>();
                    }

                    if (_house_door_object.activeSelf == false)
                    {
                        _house_door_object.SetActive(true);
                    }

                    fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.LOADING_BREAK_HOUSE, true, 1.0f, false);

                    _handle_object.SetActive(false);
                }
            }

            {
                if (_house_door_object.activeSelf == true)
                {
                    if (_currentProgress >= _show_light_progress )
                    {
                        if (_eff_light == null)
                        {
                            _eff_light = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.LoadingLight, _house_object, 5);
                            _eff_light_renderers = _eff_light.gameObject.GetComponentsInChildren<Renderer>();
                        }
                    }
                }
            }

        }
    }

    private CanvasGroup _canvasGroup = null;
    private CanvasGroup _canvasGroup_Cover = null;
    /// <summary>
    /// Current fade value shared by the coroutine, both canvas groups and the effect materials.
    /// </summary>
    private float _alpha = 0f;

    private AsyncOperation _async = null;
    private AsyncOperation _asyncStage = null;

    public float p_Change_Scene_Progress
    {
        get { return _change_Scene_Progress; }
    }

    public float p_Battle_stageLoadProgress
    {
        get { return _battle_stageLoadProgress; }
    }

    public CanvasGroup canvasGroup
    {
        get { return _canvasGroup; }
    }

    /// <summary>
    /// Progress of the additive stage scene from 0 to 1, kept apart from CurrentProgress.
    /// </summary>
    private float _battle_stageLoadProgress = 0f;

    public bool isDoneChangeScene
    {
        // ChangeScene's coroutine ends in Loading, not None, so this stays false after a scene
        // change until CloseLoadingScene is called.
        get { return _state == State.None; }
    }

    private bool _isDoneLoadingStageScene = false;
    /// <summary>
    /// 각 페이즈가 준비중인 상황에서도 로딩 UI는 사라지므로 먼저 로딩해선안됨
    /// </summary>
    public bool isDoneLoadingStageScene
    {
        get
        {
            // Set false by AdditiveStageScene and true only after the stage scene finishes
            // loading; the failure path in StartBattleStageScene leaves it false.
            return _isDoneLoadingStageScene;
        }
    }

    //진행도 이펙트 보여주는 타이밍!
    private const float _show_dust_progress = 0.877f;

    public const float _show_light_progress = 0.95f;

    /// <summary>
    /// Extra scale for battle scenes, so a finished battle scene load shows 0.2 × 0.75 = 0.15.
    /// </summary>
    public const float _show_progress = 0.75f;

    public const float _show_time = 1f;

    private Slider _slider = null;
    private Text _txt = null;


    private GameObject _progress_object = null;

    private GameObject _background_object = null;

    private GameObject _cover_object = null;

    private GameObject _ui_prefab_position = null;

    private Text _desc = null;

    private Text _title = null;

    //손잡이
    private GameObject _handle_object = null;

    private GameObject _house_object = null;
    private GameObject _house_door_object = null;

    private fcEffectObject _eff_dust = null;
    private Renderer[] _eff_dust_renderers = null;

    private fcEffectObject _eff_light = null;
    private Renderer[] _eff_light_renderers = null;

    private GameObject _ui_prefab_object = null;

    /// <summary>
    /// True makes the fade target 0 and false makes it 1; it starts true, so the screen starts
    /// closed.
    /// </summary>
    private bool _isCloseUI = true;

    public bool IsCloseUI { get => _isCloseUI; }

    /// <summary>
    /// _fade_time is the total fade duration and _fade_value counts the remaining time down to 0;
    /// their ratio is the lerp weight.
    /// </summary>
    private float _fade_time = 0.5f;

    private float _fade_value = 0.5f;

    private Coroutine _coProgressLoading = null;
    

    /// <summary>
    /// Children are looked up by name; the description, title, house, door, handle, cover and
    /// LoadingScene_V objects are used without null checks, so they must exist. A CanvasGroup added
    /// here gets raycast blocking off, while an existing one keeps its own setting. The view alpha
    /// starts at 0, so the screen is invisible until opened.
    /// </summary>
    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        else
        {
            UnityEngine.GameObject.Destroy(gameObject);
            return;
        }
        fcUIUtil.FindComponent<Slider>(gameObject, "Slider", ref _slider, false);
        fcUIUtil.FindComponent<Text>(gameObject, "ProgressText", ref _txt, false);

        _progress_object = fcUIUtil.FindChild(gameObject, "Progress");
        fcUIUtil.SetActive(_progress_object, false);

        _background_object = fcUIUtil.FindChild(gameObject, "BackGround");
        fcUIUtil.SetActive(_background_object, false);

        _cover_object = fcUIUtil.FindChild(gameObject, "Cover");
        fcUIUtil.SetActive(_cover_object, false);

        _ui_prefab_position = fcUIUtil.FindChild(gameObject, "LoadingTip_Position");

        fcUIUtil.FindComponent<Text>(gameObject, "LoadingTip_Description", ref _desc, false);
        _desc.text = string.Empty;

        fcUIUtil.FindComponent<Text>(gameObject, "TitleText", ref _title, false);
        _title.text = string.Empty;
        _house_object = fcUIUtil.FindChild(gameObject, "MushroomHouse");
        _house_door_object = fcUIUtil.FindChild(_house_object, "BrokenDoor");
        _house_door_object.SetActive(false);

        _handle_object = fcUIUtil.FindChild(gameObject, "Handle");
        _handle_object.SetActive(false);

        GameObject go = fcUIUtil.FindChild(gameObject, "LoadingScene_V");
        _canvasGroup = go.GetComponent<CanvasGroup>();
        if (_canvasGroup == null)
        {
            _canvasGroup = go.AddComponent<CanvasGroup>();
            _canvasGroup.blocksRaycasts = false;
        }

        _canvasGroup_Cover = _cover_object.GetComponent<CanvasGroup>();
        if (_canvasGroup_Cover == null)
        {
            _canvasGroup_Cover = _cover_object.AddComponent<CanvasGroup>();
            _canvasGroup_Cover.blocksRaycasts = false;
        }

        _canvasGroup.alpha = 0f;
    }

    private void Start()
    {
        Canvas parentCanvas = fcUIUtil.FindParentComponent<Canvas>(transform);

        // A sorting order of 2000 draws this canvas over canvases with lower orders.
        parentCanvas.sortingOrder = 2000;

        // An empty string also hides the progress text object.
        SetText(string.Empty);
    }

    /// <summary>
    /// Clears any previous tip prefab and effects, resets progress and alpha, and fades in over
    /// fade_time. When is_start_scene is true, the background, handle and cover stay hidden.
    /// </summary>
    public void StartLoadingScene(float fade_time = 1f, bool is_start_scene = false)
    {
        _DestroyUIObject();

        _alpha = 0f;

        _fade_time = fade_time;
        _fade_value = fade_time;
        _isCloseUI = false;
        _currentProgress = 0f;

        _state = State.Loading;

        SetText(string.Empty);

        _canvasGroup_Cover.alpha = 1f;
        fcUIUtil.SetActive(_house_door_object, false);
        fcUIUtil.SetActive(_background_object, is_start_scene == false);
        fcUIUtil.SetActive(_handle_object, is_start_scene == false);
        SetActiveCover(is_start_scene == false);

        // StartCoroutine needs an active GameObject, so the object is activated before the
        // coroutine starts.
        if (gameObject.activeInHierarchy == false)
        {
            gameObject.SetActive(true);
        }        

        // Stops any running fade so only one coroutine writes _alpha.
        if(_coProgressLoading != null)
        {
            StopCoroutine(_coProgressLoading);
        }
        _coProgressLoading = StartCoroutine(_Progress_Loading_Co());
    }

    /// <summary>
    /// _alpha is not reset here, so the fade-out starts from whatever alpha the screen has now.
    /// </summary>
    public void CloseLoadingScene(float fade_time = 1f)
    {
        _fade_time = fade_time;
        _fade_value = fade_time;

        _isCloseUI = true;

        _state = State.None;

        if (_coProgressLoading != null)
        {
            StopCoroutine(_coProgressLoading);
        }
        _coProgressLoading = StartCoroutine(_Progress_Loading_Co());
    }
    
    private IEnumerator _Progress_Loading_Co()
    {
        while (true)
        {
            bool isMainSceneLoadComplete = true;
            // In the main scene, a closing fade waits until the main slide panel reports its load
            // complete; until then _fade_value does not count down and alpha holds.
            if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.MainScene)//최초 접속 &  로그인 이후 테이블데이터 완료>메인씬 로딩>스타트 버튼 클릭>"메인씬 UI가 마저 다 로딩 완료되고 메인씬UI FadeOut"
            {
                if(_isCloseUI == true)
                    isMainSceneLoadComplete = fcUI_MainSlidePanelView.instance.IsLoadComplete();
            }

            if (isMainSceneLoadComplete == true)
            {
                // The lerp weight falls from 1 to 0, and each frame feeds back the previous
                // _alpha, so alpha eases toward the target and equals it once _fade_value reaches
                // 0. With a fade time of 1 and a frame time of 0.1, opening from 0 gives 1 + (0 −
                // 1) × 0.9 = 0.1, then 1 + (0.1 − 1) × 0.8 = 0.28.
                _fade_value = Mathf.Max(0f, _fade_value - fcGlobalObject.p_GlobalObject.p_delta_time);
                
                if (_isCloseUI == true)
                {
                    _alpha = Mathf.Lerp(0f, _alpha, (_fade_value / _fade_time) );
                }
                else
                {
                    _alpha = Mathf.Lerp(1f, _alpha, (_fade_value / _fade_time) );
                }
            }

            _canvasGroup.alpha = _alpha;

            // Input is blocked only while alpha is above 0.1, so a nearly faded screen lets
            // touches through.
            _canvasGroup.blocksRaycasts = (_canvasGroup.alpha > 0.1f);

            // While open, the cover stays fully opaque; it fades only during a close.
            if (_isCloseUI == true)
                _canvasGroup_Cover.alpha = _alpha;
            else
                _canvasGroup_Cover.alpha = 1f;

            // Effect materials take the same alpha so the effects fade with the screen;
            // Renderer.material gives each renderer its own material instance.
            if (_eff_dust != null)
            {
                for (int i = 0; i < _eff_dust_renderers.Length; i++)
                {
                    if (_eff_dust_renderers[i].material != null)
                    {
                        Color c = _eff_dust_renderers[i].material.color;
                        c.a = _alpha;
                        _eff_dust_renderers[i].material.color = c;
                    }
                }
            }

            if (_eff_light != null)
            {
                for (int i = 0; i < _eff_light_renderers.Length; i++)
                {
                    if (_eff_light_renderers[i].material != null)
                    {
                        Color c = _eff_light_renderers[i].material.color;
                        c.a = _alpha;
                        _eff_light_renderers[i].material.color = c;
                    }
                }
            }

            // At alpha 0 the tip prefab and effects are destroyed and the cover is hidden;
            // otherwise the cover is shown unless the previous scene type was the start scene.
            if (_alpha <= 0f)
            {
                _DestroyUIObject();

                SetActiveCover(false);
            }
            else
            {
                if (fcSingleton<fcGameManager>.Instance.p_ePrevGameSceneType != fcE_GAME_SCENE_TYPE.StartScene)
                {
                    SetActiveCover(true);
                }
            }

            _slider.value = CurrentProgress;

            // The loop ends only when the slider shows at least 1, the screen is closing and it is
            // fully faded; until then the coroutine keeps running every frame.
            if (_slider.value >= 1d )
            {
                if (_isCloseUI == true && _alpha <= 0f)
                {
                    break;
                }
            }

            yield return null;
        }

        _coProgressLoading = null;

        // Leaves the view non-blocking once the coroutine has ended.
        _canvasGroup.blocksRaycasts = false;
    }
    

    

    /// <summary>
    /// Opens the screen (start-scene mode when coming from StartScene), sets SceneLoading over the
    /// Loading state set by StartLoadingScene, then fills the tip text, title key and prefab key
    /// through GetGameTip. Tutorial battles use StageType.Count, the same as non-battle scenes,
    /// while other battles use the selected stage type.
    /// </summary>
    public void ChangeScene( fcE_GAME_SCENE_TYPE scene_type )
    {
        //startScene에서오면 무조건 true
        StartLoadingScene(1f, fcSingleton<fcGameManager>.Instance.p_ePrevGameSceneType == fcE_GAME_SCENE_TYPE.StartScene);

        _state = State.SceneLoading;
        string tip_str = string.Empty;
        string key = string.Empty;
        string title_key = string.Empty;
        switch ( scene_type )
        {
            case fcE_GAME_SCENE_TYPE.StartScene:
            case fcE_GAME_SCENE_TYPE.LoginScene:
                {
                    fcSingleton<fcDataManager>.Instance._other_data.GetGameTip(fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.level, StageType.Count, ref tip_str, ref key, ref title_key);
                }
                break;
            case fcE_GAME_SCENE_TYPE.MainScene:
                {
                    fcSingleton<fcDataManager>.Instance._other_data.GetGameTip(fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.level, StageType.Count, ref tip_str, ref key, ref title_key);
                }
                break;
            case fcE_GAME_SCENE_TYPE.StoryScene:
                {
                    fcSingleton<fcDataManager>.Instance._other_data.GetGameTip(fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.level, StageType.Count, ref tip_str, ref key, ref title_key);
                }
                break;
            case fcE_GAME_SCENE_TYPE.BattleScene:
                {
                    if (fcSingleton<fcBattleManager>.Instance.selectStageData._stageType == StageType.Tutorial)
                        fcSingleton<fcDataManager>.Instance._other_data.GetGameTip(fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.level, StageType.Count, ref tip_str, ref key, ref title_key);
                    else
                        fcSingleton<fcDataManager>.Instance._other_data.GetGameTip(fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.level, fcSingleton<fcBattleManager>.Instance.selectStageData._stageType, ref tip_str, ref key, ref title_key);
                }
                break;
        }

        // Any key that comes back empty leaves its text blank or skips the prefab.
        _desc.text = string.Empty;
        if (tip_str.Length > 0)
        {
            _desc.text = fcSingleton<fcGameText>.Instance.GetText(tip_str, true);
        }

        _title.text = string.Empty;
        if (title_key.Length > 0)
        {
            _title.text = fcSingleton<fcGameText>.Instance.GetText(title_key, true);
        }

        if (key.Length > 0)
        {
            GameObject ui_prefab_prefab = fcResourceManager.LoadPrefab(key, fcE_Preload_Type.None, true);
            if (ui_prefab_prefab != null)
            {
                // The tip prefab is parented under LoadingTip_Position and destroyed by
                // _DestroyUIObject at the next open or when the fade reaches 0.
                _ui_prefab_object = GameObject.Instantiate(ui_prefab_prefab, _ui_prefab_position.transform);
            }
        }

        // This coroutine handle is not stored, so CloseLoadingScene does not stop it.
        StartCoroutine(StartChangeScene(scene_type));
    }

    private IEnumerator StartChangeScene(fcE_GAME_SCENE_TYPE scene_type)
    {
        yield return null;
        Application.backgroundLoadingPriority = ThreadPriority.High;

        // The enum value is used as the build index of the scene.
        _async = SceneManager.LoadSceneAsync((int)scene_type);

        // A failed start is retried once per second: one call before the loop plus four in it,
        // five attempts in all with three one-second waits, before giving up.
        int check_count = 0;
        while (_async == null)
        {
            check_count++;
            _async = SceneManager.LoadSceneAsync((int)scene_type);
            if(_async == null)
            {
                if(check_count > 3)
                {
                    break;
                }
            }
            yield return new WaitForSeconds(1f);
        }

        yield return null;

        // With no load operation, a message box with only OK is shown, and OK quits the game.
        if (_async == null)
        {
            //데이터 다운로드 경고창
            fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox(
                  fcSingleton<fcGameText>.Instance.GetText("GT_DownLoad_Message_IOS_2", true),
                  fcE_MESSAGEBOX_TYPE.OK,
                  (fcE_MESSAGEBOX_CONFIRM_TYPE type) =>
                  {
                      fcSingleton<fcGameManager>.Instance.Quit();
                  }, 0f);

            yield break;
        }

        while (!_async.isDone)
        {
            // Progress is written without the setter, so no effects are triggered here; for a
            // battle scene at async progress 0.9 the value is 0.9 × 0.2 × 0.75 = 0.135.
            _currentProgress = _async.progress * _change_Scene_Progress;

            if (scene_type == fcE_GAME_SCENE_TYPE.BattleScene)
                _currentProgress *= _show_progress;


            yield return null;
        }

        _currentProgress = _change_Scene_Progress;
        if (scene_type == fcE_GAME_SCENE_TYPE.BattleScene)
            _currentProgress *= _show_progress;

        // A forced garbage collection runs after the new scene has loaded.
        System.GC.Collect();

        yield return null;

        Application.backgroundLoadingPriority = ThreadPriority.Normal;

        _async = null;

        // Returns to Loading rather than None, leaving the close to CloseLoadingScene.
        _state = State.Loading;
    }

    public void AdditiveStageScene(string sceneName)
    {
        _isDoneLoadingStageScene = false;
        _state = State.AdditiveSceneLoading;
        // Started by name, so this coroutine can be stopped by name, unlike StartChangeScene.
        StartCoroutine(nameof(StartBattleStageScene), sceneName);
    }

    private IEnumerator StartBattleStageScene(string sceneName)
    {
        _battle_stageLoadProgress = 0f;
        yield return null;

        Application.backgroundLoadingPriority = ThreadPriority.High;

        // Uses the same five-attempt retry as StartChangeScene, but on failure it restores the
        // priority and state itself before showing the message box.
        _asyncStage = SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Additive);
        int check_count = 0;
        while (_asyncStage == null)
        {
            check_count++;
            _asyncStage = SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Additive);
            if (_asyncStage == null)
            {
                if (check_count > 3)
                {
                    // After repeated failure the priority and state are restored, and a message box
                    // offers only OK, which quits the game.
                    Application.backgroundLoadingPriority = ThreadPriority.Normal;
                    _state = State.Loading;
                    fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox(
                          fcSingleton<fcGameText>.Instance.GetText("GT_DownLoad_Message_IOS_2", true),
                          fcE_MESSAGEBOX_TYPE.OK,
                          (fcE_MESSAGEBOX_CONFIRM_TYPE type) =>
                          {
                              fcSingleton<fcGameManager>.Instance.Quit();
                          }, 0f);
                    yield break;
                }
            }
            yield return new WaitForSeconds(1f);
        }

        while (!_asyncStage.isDone)
        {
            // Raw async progress is used here with no scaling, and it is set to 1 once the load is
            // done.
            _battle_stageLoadProgress = _asyncStage.progress;
            yield return null;
        }
        _battle_stageLoadProgress = 1f;
        System.GC.Collect();

        yield return null;

        Application.backgroundLoadingPriority = ThreadPriority.Normal;

        _asyncStage = null;

        _isDoneLoadingStageScene = true;

        _state = State.Loading;
    }

    public void SetText( string info_text )
    {
        if( _progress_object != null )
        {
            // info_text must not be null; the progress object is shown only for non-empty text.
            _progress_object.SetActive(info_text.Length > 0);
        }

        if ( _txt != null )
        {
            _txt.text = info_text;
        }
    }

    public void SetGameTextFromKey( string text_key )
    {
        SetText(fcSingleton<fcGameText>.Instance.GetText(text_key, true));
    }

    /// <summary>
    /// Nulling the renderer arrays with their effects lets the coroutine skip the alpha loops and
    /// lets the CurrentProgress setter create the effects again on the next open.
    /// </summary>
    private void _DestroyUIObject()
    {
        if (_ui_prefab_object != null)
        {
            GameObject.Destroy(_ui_prefab_object);
            _ui_prefab_object = null;
        }

        if (_eff_dust != null)
        {
            fcSingleton<fcEffectManager>.Instance.DestroyEffect(_eff_dust);
            _eff_dust = null;
            _eff_dust_renderers = null;
        }

        if (_eff_light != null)
        {
            fcSingleton<fcEffectManager>.Instance.DestroyEffect(_eff_light);
            _eff_light = null;
            _eff_light_renderers = null;
        }
    }

    private void SetActiveCover( bool active )
    {
        fcUIUtil.SetActive(_cover_object, active);
    }
}

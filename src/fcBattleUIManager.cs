/*
 * Runs the battle screen's HUD as a singleton panel. It builds the HP bars, speech boxes, damage
 * text, buff icons, chat lines and stage-specific widgets, and switches the shared canvases on and
 * off. _OnAwake caches child references and adds CanvasGroups to the canvases. Start then chooses
 * widgets by fcBattleManager.currentStageType, and StartBattle resets the per-battle state once
 * the fight begins. Update hides or shows every canvas group according to
 * fcCutsceneManager.isStop. It also fades the loading cover, sweeps expired buff icons and handles
 * the power-saving dimming. Other systems send fcE_Sub_Type messages that _BindFunction routes to
 * wave-count, next-hero, record, reconnect and sleep-mode handlers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public class fcBattleUIManager : fcUIBase
{
    /// <summary>
    /// Set in _OnAwake and cleared in _OnDestroy, so the static instance accessor returns null
    /// before the panel wakes and after it is destroyed.
    /// </summary>
    private static fcBattleUIManager _instance = null;
    /// <summary>
    /// Health bar objects registered by AddSortHealthBarGameObject; _SortHealthBarGameobject orders
    /// them by world height and separates the ones that overlap.
    /// </summary>
    List<GameObject> _lstSortHealthBarObject = new List<GameObject>();    

    /// <summary>
    /// Assigned in the inspector and may be left empty; every use below checks it for null first.
    /// </summary>
    [SerializeField]
    GameObject _wave_count_object;

    /// <summary>
    /// Chosen per stage in Start; when false the wave label stays hidden, even when ShowBattleUI
    /// asks to show the rest of the HUD.
    /// </summary>
    bool _use_wave_count;

    /// <summary>
    /// The "Count" text under the wave object, written only by _RefreshWaveCount.
    /// </summary>
    Text _wave_text;

    #region UI Get & Set

    /// <summary>
    /// Backing value for IsShowBattleUI; it starts true, and only the setter pushes it to the
    /// canvases.
    /// </summary>
    bool _isShowBattleUI = true;

    // 3D UI
    CanvasGroup _canvasGroupUI3D;
    // 2D UI
    CanvasGroup _canvasGroupUI2D;
    // Popup UI
    CanvasGroup _canvasGroupUIPopup;
    //MainTop
    CanvasGroup _canvasGroupUIMainTop;

    /// <summary>
    /// Child of the Battle3D canvas found in _InitCanvas; damage logs and damage-type texts are
    /// reparented under it.
    /// </summary>
    GameObject _goDamageDisplayPanel;    
    /// <summary>
    /// Lazily loaded prefab cache, filled on the first CreateUI_LevelUpActionBar call.
    /// </summary>
    GameObject _goLevelUpBarPrefab;
    /// <summary>
    /// Lazily loaded prefab cache, filled on the first CreateUI_DamageTypeText call.
    /// </summary>
    GameObject _goDamageTypeTextPrefab;    
    /// <summary>
    /// Fade tween on this panel's own GameObject, driven by SetActiveBattleUI.
    /// </summary>
    fcTweenCanvasGroupFade _tweenFadeBattleUI;
    
    /// <summary>
    /// Tells the UI manager which panel type this is.
    /// </summary>
    public override fcE_UI_Type p_ui_type { get { return fcE_UI_Type.Panel_Battle_UI; } }
    public static fcBattleUIManager instance { get { return _instance; } }

    /// <summary>
    /// Write-only; another component hands in the timer, and StartBattle shows it only when it has
    /// been set.
    /// </summary>
    public fcBattleUI_BattleTimer _BattleTimerUI
    {
        set { _battleTimerUI = value; }
    }

    /// <summary>
    /// Write-only; StartBattle calls SetData on it when set, and ShowResultUI hides it.
    /// </summary>
    public fcBattleUI_StageName stageNameUi
    {
        set { _stageNameUi = value; }
    }

    /// <summary>
    /// BattleGamePause and CloseGamePause open and close this menu; BattleGamePause also reads its
    /// exit-request flag.
    /// </summary>
    public fcBattleUI_BattleMenu scBattleMenu
    {
        get { return _scBattleMenu; }
        set { _scBattleMenu = value; }
    }

    #region UI 모음
    /// <summary>
    /// Parent of every HP bar; SendMessageDamageAction broadcasts to all of its descendants.
    /// </summary>
    GameObject _goHpBarParent;
    /// <summary>
    /// Parent for the level-up bars created after a battle.
    /// </summary>
    GameObject _goBattleResultInfoParent;
    /// <summary>
    /// Template object found by name; the three side-specific parents below are cloned from it and
    /// parented under it.
    /// </summary>
    GameObject _goSkillSpeechBox;
    #region [ 말풍선 3개로 출력된다 ]
    /// <summary>
    /// CreateUI_SkillSpeechBox picks one of these three parents by team and by whether the skill is
    /// special.
    /// </summary>
    GameObject _goSkillSpeechBox_Enemy;
    GameObject _goSkillSpeechBox_Our;
    GameObject _goSkillSpeechBox_Our_Special;
    #endregion [ 말풍선 3개로 출력된다 ]
    /// <summary>
    /// Parent for emoticon instances.
    /// </summary>
    GameObject _goEmoticon;
    GameObject _goTeamHpBar;
    /// <summary>
    /// Toggled by ShowBattleUI; on training stages Start repoints it to the timer inside the
    /// training prefab.
    /// </summary>
    GameObject _goBattleTimer;
    /// <summary>
    /// Created once by CreateUI_BattleStart for arena, buddy and guild battles; the null check
    /// there prevents a duplicate.
    /// </summary>
    GameObject _goArenaStartPanel;
    /// <summary>
    /// Start banner for non-arena stages; DestroyUI_BattleStart destroys it and nulls it, so a
    /// later CreateUI_BattleStart can build it again.
    /// </summary>
    GameObject _goBattleStart;
    fcBattleUI_BattleMenu _scBattleMenu;

    /// <summary>
    /// Loaded in Start only for stages that set defaultUseRepeatPopup; it stays null on every other
    /// stage.
    /// </summary>
    fcBattleUI_RepeatPopup _repeat_popup;
    /// <summary>
    /// Anchor for the "next hero" preview; hidden in _OnAwake and re-shown by the spawn coroutine
    /// when a queued hero exists.
    /// </summary>
    GameObject _goNextSpawnHeroAnchor;
    GameObject _goNextSpawnEffectAnchor;
    Text _txtNextSpawnHeroAnchor;
    /// <summary>
    /// Exists only on Arena, Buddy and GuildBattle stages; each arena helper method below checks it
    /// before forwarding.
    /// </summary>
    fcBattleUI_Arena _battleArena;

    GameObject _goOutpostRewardAnchor;
    /// <summary>
    /// Exists only on Outpost stages; ShowOutpostStep checks it before playing its animation.
    /// </summary>
    fcBattleUI_OutpostReward _battleOutpostReward;

    GameObject _goEventDungeonAnchor;

    fcBattleUI_OutpostStep _outpostStep;
    fcBattleUI_EventDungeon _eventDungeon;
    fcBattleUI_BattleTimer _battleTimerUI;
    fcBattleUI_StageName _stageNameUi;
    fcBattleUI_WorldBoss _worldBossUi;

    #endregion

    public fcBattleUI_RepeatPopup p_repeat_popup { get { return _repeat_popup; } }
    bool _isBattleFinish = false;    
    /// <summary>
    /// Set by ShowResultUI and cleared by StartBattle; it blocks BattleGamePause and keeps
    /// sleep-mode touch handling running after the fight ends.
    /// </summary>
    public bool IsBattleFinish { get { return _isBattleFinish; } set { _isBattleFinish = value; } }
    /// <summary>
    /// Shows or hides the team HP bar, the per-character HP bars and the timer together; the wave
    /// label follows is_show only when the stage uses wave counting.
    /// </summary>
    public void ShowBattleUI(bool is_show)
    {
        _goTeamHpBar.SetActive(is_show);
        _goHpBarParent.SetActive(is_show);
        _goBattleTimer.SetActive(is_show);

        if (_wave_count_object != null)
        {
            // Forced off on stages without wave counting, so showing the HUD can't reveal a wave
            // label that Start hid.
            _wave_count_object.SetActive(_use_wave_count ? is_show : false);
        }
    }

    /// <summary>
    /// Set by StartBattle; Update fades the loading cover and tracks sleep-mode touches only after
    /// it is true.
    /// </summary>
    bool _isStartBattle = false;
    public bool IsStartBattle { get { return _isStartBattle; } }

    GameObject _goLoadingCover;
    public GameObject _LoadingCover { get { return _goLoadingCover; } set { _goLoadingCover = value; } }

    /// <summary>
    /// Unlike SetActiveBattleUI, which fades this panel, this property turns the Battle3D, BaseUI
    /// and Popup canvases fully on or off through the UI manager.
    /// </summary>
    public bool IsShowBattleUI
    {
        get
        {
            return _isShowBattleUI;
        }

        set
        {
            _isShowBattleUI = value;

            fcSingleton<fcUIManager>.Instance.SetActiveCanvas(fcE_Canvas_SortOrder.Battle3D, _isShowBattleUI);
            fcSingleton<fcUIManager>.Instance.SetActiveCanvas(fcE_Canvas_SortOrder.BaseUI, _isShowBattleUI);
            fcSingleton<fcUIManager>.Instance.SetActiveCanvas(fcE_Canvas_SortOrder.Popup, _isShowBattleUI);
        }
    }

    #endregion

    /// <summary>
    /// Runs once when the panel wakes: it registers the singleton, prepares the canvases, caches
    /// child objects by name and wires the chat and sleep-mode buttons. Later code depends on these
    /// references, so the order here matters.
    /// </summary>
    protected override void _OnAwake()
    {
        _instance = this;

        // Runs before the child lookups so that the canvas groups and the damage panel exist
        // before anything uses them.
        _InitCanvas();

        _tweenFadeBattleUI = gameObject.GetComponent<fcTweenCanvasGroupFade>();

        // UI 패널 레퍼런스        
        _goHpBarParent = fcUIUtil.FindChild(this.gameObject, "UIB_BattleHpBar");
        _goBattleResultInfoParent = fcUIUtil.FindChild(this.gameObject, "UIB_BattleResultInfo");        
        _goLoadingCover = fcUIUtil.FindChild(this.gameObject, "LoadingCover");

        _goSkillSpeechBox = fcUIUtil.FindChild(this.gameObject, "UIB_SkillSpeechBox");
        // 아군, 적군, 아군 스페셜 말풍선을 각각 만든다
        _goSkillSpeechBox_Enemy = GameObject.Instantiate(_goSkillSpeechBox);
        // The enemy clone is parented under the template with worldPositionStays false, so it
        // keeps its local layout.
        _goSkillSpeechBox_Enemy.name = "SkillSpeechBox_Enemy";
        _goSkillSpeechBox_Enemy.transform.SetParent(_goSkillSpeechBox.transform, false);
        // The own-team and special clones are copies of the enemy clone, made after it was renamed
        // and parented, so all three parents start from the same object.
        _goSkillSpeechBox_Our = GameObject.Instantiate(_goSkillSpeechBox_Enemy);
        _goSkillSpeechBox_Our.name = "SkillSpeechBox_Our";
        _goSkillSpeechBox_Our.transform.SetParent(_goSkillSpeechBox.transform, false);
        _goSkillSpeechBox_Our_Special = GameObject.Instantiate(_goSkillSpeechBox_Enemy);
        _goSkillSpeechBox_Our_Special.name = "SkillSpeechBox_OurSpecial";
        _goSkillSpeechBox_Our_Special.transform.SetParent(_goSkillSpeechBox.transform, false);

        _goEmoticon = fcUIUtil.FindChild(this.gameObject, "UIB_Emoticon");
        _goTeamHpBar = fcUIUtil.FindChild(this.gameObject, "TeamHpBar");        
        _goBattleTimer = fcUIUtil.FindChild(this.gameObject, "UIB_BattleTimer");        
        _goNextSpawnHeroAnchor = fcUIUtil.FindChild(this.gameObject, "NextSpawnHero");
        _goNextSpawnEffectAnchor = fcUIUtil.FindChild(this.gameObject, "NextSpawnEffectAnchor");
        _goOutpostRewardAnchor = fcUIUtil.FindChild(this.gameObject, "OutpostRewardAnchor");
        _goEventDungeonAnchor = fcUIUtil.FindChild(this.gameObject, "EventDungeonAnchor");

        #region 버프 아이콘
        _player_buff_object = fcUIUtil.FindChild(this.gameObject, "PlayerBuffPosition");
        _btnSleepMode = fcUIUtil.FindComponent<fcUIButton>(this.gameObject, "UIB_SleepModeButton");

        // The buff position holder is optional; without it the slot array keeps null entries.
        if (_player_buff_object != null)
        {
            // Fills the four slots from children named IconPosition_1 to IconPosition_4; the
            // suffix is the slot index plus one.
            for (int cnt = 0; cnt < _player_buff_position.Length; ++cnt)
            {
                GameObject icon = fcUIUtil.FindChild(_player_buff_object, "IconPosition_" + (cnt + 1));

                _player_buff_position[cnt] = icon.GetComponent<RectTransform>();
            }
        }

        // Same slot lookup for the enemy side, again using the array length of four.
        _enemy_buff_object = fcUIUtil.FindChild(this.gameObject, "EnemyBuffPosition");
        if (_enemy_buff_object != null)
        {
            for (int cnt = 0; cnt < _enemy_buff_position.Length; ++cnt)
            {
                GameObject icon = fcUIUtil.FindChild(_enemy_buff_object, "IconPosition_" + (cnt + 1));

                _enemy_buff_position[cnt] = icon.GetComponent<RectTransform>();
            }
        }

        // Tooltip anchors that _AddAbnormalIcon and _AddPlayerBuffIcon hand to icons according to
        // their side.
        _player_buff_tooltip_position = fcUIUtil.FindChild(this.gameObject, "PlayerToolTipPosition");
        _enemy_buff_tooltip_position = fcUIUtil.FindChild(this.gameObject, "EnemyTooltipPosition");
        #endregion

        #region 채팅 UI
        // All chat wiring is skipped when UIB_Chatting is absent, and ShowSimpleMessage checks the
        // same object.
        _battle_chat_object = fcUIUtil.FindChild(this.gameObject, "UIB_Chatting");
        if (_battle_chat_object != null)
        {
            _battle_chat_areaShow = fcUIUtil.FindComponent<fcBattleUI_ChatAreaShow>(_battle_chat_object, "ChattingArea");

            _chatShowArea = _battle_chat_areaShow.GetComponent<RectTransform>();
            // The area's starting size is stored so ShowSimpleMessage can grow the area for long
            // lines and shrink it back later.
            _battle_chatAreaSize_Origin = _chatShowArea.sizeDelta;

            // Caches Text1 to Text3 and clears them, so stale prefab text never shows before the
            // first message.
            for (int cnt = 0; cnt < _battle_chat_count; cnt++)
            {
                _battle_chat[cnt] = fcUIUtil.FindComponent<Text>(_battle_chat_object, "Text" + (cnt + 1));
                _battle_chat[cnt].text = string.Empty;
            }
            if (_battle_chat[0] != null)
            {
                // The first line's starting size is the base height that ShowSimpleMessage
                // compares against and doubles for long messages.
                _battle_chatItemSize_Origin = _battle_chat[0].rectTransform.sizeDelta;
            }
            _chat_btn = fcUIUtil.FindComponent<fcUIButton>(_battle_chat_object, "Btn_ChattingWindow");
            // The chat button toggles the chat window: it closes the window when it is open;
            // otherwise it opens channel input when the current channel is the default one, or
            // opens the chat popup.
            _chat_btn.onClick.AddListener(() =>
            {
                fcUI_ChatWindow chat_window = fcSingleton<fcUIManager>.Instance.GetUI<fcUI_ChatWindow>(fcE_UI_Type.Popup_Common_Chatting);
                if (chat_window != null)
                {
                    // Only the branch where the window object exists but is inactive opens the
                    // chat on the Popup sort order; when no window exists yet, the Chatting order
                    // is used.
                    if (chat_window.gameObject.activeInHierarchy)
                        fcSingleton<fcUIManager>.Instance.CloseWindow(fcE_UI_Type.Popup_Common_Chatting);
                    else
                    {
                        if (fcSingleton<fcChatManager2>.Instance.IsCurrentDefaultChannel())
                        {
                            fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Common_Channel_Input,
                                                                     fcUI_ChannelInputWindow.fcE_Input_Type.ChannelFirst,
                                                                     fcE_Canvas_SortOrder.Chatting);
                        }
                        else
                        {
                            fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Common_Chatting, null, fcE_Canvas_SortOrder.Popup);
                        }
                    }
                }
                else
                {
                    if (fcSingleton<fcChatManager2>.Instance.IsCurrentDefaultChannel())
                    {
                        fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Common_Channel_Input,
                                                                 fcUI_ChannelInputWindow.fcE_Input_Type.ChannelFirst,
                                                                 fcE_Canvas_SortOrder.Chatting);
                    }
                    else
                    {
                        fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Common_Chatting, null, fcE_Canvas_SortOrder.Chatting);
                    }
                }                
            });
            _simpleChatOnOff = fcUIUtil.FindComponent<fcUIToggle>(_battle_chat_object, "Toggle_SimpleChat");
            _simpleChatOnOff.isOn = fcSingleton<fcUserConfig>.Instance._showBattleSimpleChat;
            // Turning the toggle on resets the area's alpha only outside the pregame; turning it
            // off hides the area. In both cases the choice is stored in the user config.
            _simpleChatOnOff.onValueChanged.AddListener((bool isOn) =>
            {
                if (isOn)
                {
                    if (fcSingleton<fcTutorialManager>.Instance.CheckPregame() == 0)
                    {
                        _battle_chat_areaShow.ResetAlpha(isOn);
                    }
                }
                else
                {
                    _battle_chat_areaShow.gameObject.SetActive(false);
                }

                fcSingleton<fcUserConfig>.Instance._showBattleSimpleChat = isOn;
            });

            _btn_plug = fcUIUtil.FindComponent<fcUIButton>(_battle_chat_object, "Btn_Plug");
            if (_btn_plug)
            {
                _btn_plug.onClick.AddListener(() =>
                {
                    GLink.sharedInstance().executeHome();
                });
            }

            // A non-zero CheckPregame result hides every chat control, matching the checks in the
            // toggle listener and in ShowSimpleMessage.
            if (fcSingleton<fcTutorialManager>.Instance.CheckPregame() != 0)
            {
                _chat_btn.SetActive(false);
                if (_btn_plug)
                {
                    _btn_plug.SetActive(false);
                }
                _battle_chat_areaShow.gameObject.SetActive(false);
                _simpleChatOnOff.gameObject.SetActive(false);
            }
        }
        #endregion


        if (_goNextSpawnHeroAnchor)
        {
            GameObject anchor = null;
            // The label under the next-hero anchor is optional; the spawn coroutine checks
            // _txtNextSpawnHeroAnchor before writing to it.
            anchor = fcUIUtil.FindChild(_goNextSpawnHeroAnchor, "Text");
            if (anchor != null)
            {
                _txtNextSpawnHeroAnchor = anchor.GetComponent<Text>();
            }
            // Starts hidden; PlayNextSpawnHeroEffect_Co shows it only when a queued hero exists.
            _goNextSpawnHeroAnchor.SetActive(false);
        }

        // BattleMenu 먼저 로드
        fcSingleton<fcUIManager>.Instance.LoadUI("UIB_BattleMenu", fcE_Canvas_SortOrder.Chatting, false, false);

        if (_wave_count_object != null)
        {
            // The wave label text is looked up only when the inspector field is set.
            _wave_text = fcUIUtil.FindComponent<Text>(_wave_count_object, "Count");
        }

        // Records the current screen brightness so that _OnDestroy and SetSleepMode have a value
        // to restore, even when sleep mode turns on later.
        fcGetPhoneStatus.brightness = fcGetPhoneStatus.GetBrightness();
        if (_btnSleepMode)
        {
            _tweenFadeSleepMode = fcUIUtil.FindComponent<fcTweenCanvasGroupFade>(_btnSleepMode.gameObject, "SleepModeOn");
            // _OnHandle_EnableSleepMode flips the current state and saves it; the 0.5-second skip
            // interval guards against fast repeated taps.
            _btnSleepMode.onClick.AddListener(_OnHandle_EnableSleepMode);
            _btnSleepMode.p_inputSkipInterval = 0.5f;
        }

        // Sleep mode always starts off; _SetActiveSleepMode decides later whether the saved
        // setting turns it back on.
        _isSleepMode = false;
        _sleepModeElapsedTime = 0f;
    }

    /// <summary>
    /// Subscribes to the mission player-buff removal event; Inner_UnBind removes the same handler,
    /// so the two calls stay paired.
    /// </summary>
    protected override void Inner_Bind()
    {
        base.Inner_Bind();

        Bind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Battle_Mission_Remove_Player_Buff, _RemovePlayerBuffIcon);
    }

    protected override void Inner_UnBind()
    {
        base.Inner_UnBind();

        UnBind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Battle_Mission_Remove_Player_Buff, _RemovePlayerBuffIcon);
    }

    /// <summary>
    /// Chooses the stage-specific widgets once per scene, then sets up wave counting and the top HP
    /// bar. It runs after _OnAwake, so the anchors it uses already exist.
    /// </summary>
    void Start()
    {
        // 혹시나 해서 설정해놓음
        fcSingleton<fcUserConfig>.Instance._isEnableAutoBattle = true;

        // Reset first; only the Normal, Adventure and Tutorial cases turn it back on.
        _use_wave_count = false;

        bool defaultUseRepeatPopup = false;
        // Each case decides whether the skill bar shows, which extra UI is loaded, and whether the
        // repeat popup and wave counter are used.
        switch (fcSingleton<fcBattleManager>.Instance.currentStageType)
        {
            case StageType.Arena: //전투 -> 아레나
            case StageType.Buddy: //전투 -> 절친아레나
            {
                // Arena and buddy battles hide the skill bar and load the arena overlay with the
                // arena deck.
                fcSingleton<fcUIManager>.Instance._BattleUISkillManager.gameObject.SetActive(false);
                
                GameObject go = fcResourceManager.LoadPrefab("UIB_ArenaIngame");
                GameObject instanceGo = null;
                fcUIUtil.CreateUIInstanceObject(out instanceGo, go, this.gameObject);
                _battleArena = instanceGo.GetComponent<fcBattleUI_Arena>();
                if(_battleArena)
                {
                    _battleArena.SetData(fcSingleton<fcPlayerInfo>.Instance.deckInfo[(int)HeroDeckType.Arena]);
                }
            }
            break;

            case StageType.GuildBattle: //전투 -> 길드전
            {
                // Guild battles reuse the arena overlay but feed it the guild battle deck.
                fcSingleton<fcUIManager>.Instance._BattleUISkillManager.gameObject.SetActive(false);

                GameObject go = fcResourceManager.LoadPrefab("UIB_ArenaIngame");
                GameObject instanceGo = null;
                fcUIUtil.CreateUIInstanceObject(out instanceGo, go, this.gameObject);
                _battleArena = instanceGo.GetComponent<fcBattleUI_Arena>();
                if (_battleArena)
                {
                    _battleArena.SetData(fcSingleton<fcPlayerInfo>.Instance.deckInfo[(int)HeroDeckType.GuildBattle]);
                }
            }
            break;

            case StageType.WorldBoss: //전투 -> 월드보스 (친구의 영웅 빌리기 & 스킬 사용 가능)
            {
                fcSingleton<fcUIManager>.Instance._BattleUISkillManager.gameObject.SetActive(true);
                // The world boss panel goes on the BaseUI canvas, and ResetWorldBossUi activates
                // it and resets its state.
                _worldBossUi = fcSingleton<fcUIManager>.Instance.LoadUI<fcBattleUI_WorldBoss>("UIB_WorldbossIngame", fcE_Canvas_SortOrder.BaseUI, false, false, false);
                ResetWorldBossUi();
            }
            break;

            case StageType.Outpost: //전투 -> 전초기지 (친구의 영웅 빌리기 & 스킬 사용 가능)
            {
                fcSingleton<fcUIManager>.Instance._BattleUISkillManager.gameObject.SetActive(true);
                // The outpost step widget is loaded on BaseUI, and the reward widget is created
                // under the outpost reward anchor.
                _outpostStep = fcSingleton<fcUIManager>.Instance.LoadUI<fcBattleUI_OutpostStep>(AssetName.Ui_Battle.OUTPUT_STEP,fcE_Canvas_SortOrder.BaseUI, true, false, false);

                GameObject go = fcResourceManager.LoadPrefab("UIB_OutpostReward");
                GameObject instanceGo = null;
                fcUIUtil.CreateUIInstanceObject(out instanceGo, go, _goOutpostRewardAnchor);
                _battleOutpostReward = instanceGo.GetComponent<fcBattleUI_OutpostReward>();
            }
            break;

            case StageType.Normal: //전투 -> 일반 모험        
                {
                    fcSingleton<fcUIManager>.Instance._BattleUISkillManager.gameObject.SetActive(true);
                    defaultUseRepeatPopup = true;
                    _use_wave_count = true;
                }
                break;

            // Adventure leaves the skill bar's active state unchanged, unlike the other cases.
            case StageType.Adventure: //전투 -> 탐색                     
                    defaultUseRepeatPopup = true;
                    _use_wave_count = true;
                    break;

            case StageType.EventDungeon_Normal: // Event Dungeon          
                {
                    // The guard prevents a second copy if the event dungeon UI already exists.
                    if (_eventDungeon == null)
                    {
                        GameObject go = fcResourceManager.LoadPrefab("UIB_EventDungeonIngame");
                        GameObject instanceGo = null;
                        fcUIUtil.CreateUIInstanceObject(out instanceGo, go, _goEventDungeonAnchor);
                        _eventDungeon = instanceGo.GetComponent<fcBattleUI_EventDungeon>();
                    }

                    defaultUseRepeatPopup = true;
                }
                break;
            case StageType.Tutorial: //튜토리얼
                {
                    // The tutorial turns auto battle off again, undoing the default set at the top
                    // of Start.
                    fcSingleton<fcUserConfig>.Instance._isEnableAutoBattle = false;
                    fcSingleton<fcUIManager>.Instance._BattleUISkillManager.gameObject.SetActive(true);
                    _use_wave_count = true;
                }
                break;

            // Any stage type not listed above only shows the skill bar.
            default:
                fcSingleton<fcUIManager>.Instance._BattleUISkillManager.gameObject.SetActive(true);                
                break;
        }

        if (_wave_count_object != null)
        {
            // Makes the wave object's visibility match the stage choice before any count is
            // written.
            _wave_count_object.gameObject.SetActive(_use_wave_count);
        }

        if (defaultUseRepeatPopup)
        {
            _repeat_popup = fcSingleton<fcUIManager>.Instance.LoadUI<fcBattleUI_RepeatPopup>(fcE_UI_Type.Popup_Battle_Repeat, fcE_Canvas_SortOrder.Popup, false, false, false);
        }        

        // The list holds the wave groups still to clear; _wave_max stays the original total, so
        // the label can show progress.
        _wave_group_index_list.Clear();
        _wave_group_index_list.AddRange(fcSingleton<fcStageManager>.Instance.GetStageEnemyWaveCount());
        _wave_max = _wave_group_index_list.Count;

        if (_use_wave_count)
        {
            // 스테이지 진행중 새로 접속할 경우 클리어되었던 기록이 있는지 검색한다
            if (fcSingleton<fcStageManager>.Instance.p_current_wave != 0)
            {
                // When a player rejoins mid-stage, groups below p_current_wave count as cleared.
                // For example, with groups 0, 1, 2 and 3 and current wave 2, groups 0 and 1 are
                // removed, two groups remain and the label reads 3/4.
                for (int cnt = 0; cnt < fcSingleton<fcStageManager>.Instance.p_current_wave; cnt++)
                {
                    if (_wave_group_index_list.Contains(cnt))
                    {
                        _wave_group_index_list.Remove(cnt);
                    }
                }
            }

            _RefreshWaveCount(_wave_group_index_list.Count, _wave_max);
        }

        // Training stages replace the normal timer: the old one is hidden and _goBattleTimer is
        // repointed to the timer inside the training prefab, so ShowBattleUI then toggles the new
        // one.
        if (fcSingleton<fcBattleManager>.Instance.currentStageType == StageType.Training)
        {
            _goBattleTimer.SetActive(false);
            GameObject go = fcResourceManager.LoadPrefab("UIB_TrainningeStageIngame");
            GameObject instanceGo = GameObject.Instantiate(go);
            instanceGo.transform.SetParent(_goTeamHpBar.transform, false);
            _trainningStageIngame = instanceGo.GetComponent<fcBattleUI_TrainningStageInGame>();
            _goBattleTimer = fcUIUtil.FindChild(instanceGo, "BattleTimer");

        }
        else
        {
            // All other stages get the top HP bar prefab under the team HP bar, and only if the
            // prefab loads.
            GameObject go = fcResourceManager.LoadPrefab("UIB_TopHpbar");
            if (go)
            {
                GameObject instanceGo = null;
                fcUIUtil.CreateUIInstanceObject(out instanceGo, go, _goTeamHpBar);
            }
        }
        
    }

    /// <summary>
    /// Adds a CanvasGroup to each shared canvas so that Update can fade them and block input
    /// without deactivating them. Each canvas is optional.
    /// </summary>
    void _InitCanvas()
    {
        Canvas canvas = fcSingleton<fcUIManager>.Instance.GetCanvas(fcE_Canvas_SortOrder.Battle3D);
        if (canvas != null)
        {
            _canvasGroupUI3D = fcUIUtil.CreateComponent<CanvasGroup>(canvas.gameObject);

            _canvasGroupUI3D.blocksRaycasts = true;
            _canvasGroupUI3D.alpha = 1;

            // The damage display panel lives on the Battle3D canvas, so damage texts stay unset
            // when that canvas is missing.
            _goDamageDisplayPanel = fcUIUtil.FindChild(canvas.gameObject, "DamageDisplayPanel");
        }

        canvas = fcSingleton<fcUIManager>.Instance.GetCanvas(fcE_Canvas_SortOrder.BaseUI);
        if (canvas != null)
        {
            _canvasGroupUI2D = fcUIUtil.CreateComponent<CanvasGroup>(canvas.gameObject);

            _canvasGroupUI2D.blocksRaycasts = true;
            _canvasGroupUI2D.alpha = 1;
        }

        canvas = fcSingleton<fcUIManager>.Instance.GetCanvas(fcE_Canvas_SortOrder.Popup);
        if (canvas != null)
        {
            _canvasGroupUIPopup = fcUIUtil.CreateComponent<CanvasGroup>(canvas.gameObject);

            _canvasGroupUIPopup.blocksRaycasts = true;
            _canvasGroupUIPopup.alpha = 1;
        }

        // The TopUI canvas is looked up only after CreateBattleSceneCanvas runs.
        fcSingleton<fcUIManager>.Instance.CreateBattleSceneCanvas();

        canvas = fcSingleton<fcUIManager>.Instance.GetCanvas(fcE_Canvas_SortOrder.TopUI);
        if (canvas != null)
        {
            _canvasGroupUIMainTop = fcUIUtil.CreateComponent<CanvasGroup>(canvas.gameObject);

            _canvasGroupUIMainTop.blocksRaycasts = true;
            _canvasGroupUIMainTop.alpha = 1;
        }

        // Snaps the panel's fade target to fully visible with no animation.
        SetActiveBattleUI(true, true);
    }

    /// <summary>
    /// Teardown for leaving the battle: it restores the configured frame rate and, when sleep mode
    /// was on, the saved brightness, so the dimmed state doesn't carry into other scenes.
    /// </summary>
    protected override void _OnDestroy()
    {
        if (Application.targetFrameRate != fcSingleton<fcUserConfig>.Instance._optionInfo._target_fps)
        {
            Application.targetFrameRate = fcSingleton<fcUserConfig>.Instance._optionInfo._target_fps;
        }
        if (_isSleepMode)
        {
            fcGetPhoneStatus.SetBrightness(fcGetPhoneStatus.brightness);
        }
        _sleepModeElapsedTime = 0f;

        // Clearing the static reference makes instance return null for anything that outlives this
        // panel.
        _instance = null;

        // Also runs the outpost step logic when a start banner is still up at destroy time.
        DestroyUI_BattleStart();
    }

    /// <summary>
    /// Runs every frame. While fcCutsceneManager.isStop is false it hides all four canvas groups
    /// and returns, so the cover fade, the buff sweep, the shop update and the sleep-mode handling
    /// below all wait until isStop is true.
    /// </summary>
    void Update()
    {
        // Hiding works through alpha 0 and blocksRaycasts false, so the canvases stay active and
        // their contents keep updating.
        if (!fcSingleton<fcCutsceneManager>.Instance.isStop)
        {
            if (_canvasGroupUI2D)
            {
                _canvasGroupUI2D.alpha = 0f;
                _canvasGroupUI2D.blocksRaycasts = false;
            }

            if (_canvasGroupUI3D)
            {
                _canvasGroupUI3D.alpha = 0f;
                _canvasGroupUI3D.blocksRaycasts = false;
            }

            if (_canvasGroupUIPopup)
            {
                _canvasGroupUIPopup.alpha = 0f;
                _canvasGroupUIPopup.blocksRaycasts = false;
            }

            if (_canvasGroupUIMainTop)
            {
                _canvasGroupUIMainTop.alpha = 0f;
                _canvasGroupUIMainTop.blocksRaycasts = false;
            }
            return;
        }
        else
        {
            if (_canvasGroupUI2D)
            {
                _canvasGroupUI2D.alpha = 1f;
                _canvasGroupUI2D.blocksRaycasts = true;
            }

            if (_canvasGroupUI3D)
            {
                _canvasGroupUI3D.alpha = 1f;
                _canvasGroupUI3D.blocksRaycasts = true;
            }

            if (_canvasGroupUIPopup)
            {
                _canvasGroupUIPopup.alpha = 1f;
                _canvasGroupUIPopup.blocksRaycasts = true;
            }

            if (_canvasGroupUIMainTop)
            {
                _canvasGroupUIMainTop.alpha = 1f;
                _canvasGroupUIMainTop.blocksRaycasts = true;
            }
        }

        // Fades the loading cover only after StartBattle. It loses 1.5 alpha per second, so a
        // cover at 1 reaches 0 in about 0.67 seconds.
        if (_isStartBattle && _goLoadingCover != null)
        {
            CanvasGroup curUI = _goLoadingCover.GetComponent<CanvasGroup>();
            curUI.alpha = Mathf.Max(0f, curUI.alpha - Time.deltaTime * 1.5f);

            // The cover stops blocking input on the first frame its alpha drops below 1, before it
            // has fully faded.
            if (curUI.alpha != 1f)
            {
                curUI.blocksRaycasts = false;
            }
        }        

        #region UI 버프 아이콘 처리
        // Sweeps icons whose effect has finished and re-sorts a side only when something was
        // removed, so unchanged rows aren't laid out again each frame.
        if (_player_abnormal_icon.Count > 0)
        {
            bool isReposition = _RemoveAbnormalIcon(_player_abnormal_icon);

            if (isReposition)
            {
                _AbnormalIconSort(_player_abn_buff_rectTransform, _player_buff_position);
            } 
        }
        if (_enemy_abnormal_icon.Count > 0)
        {
            bool isReposition = _RemoveAbnormalIcon(_enemy_abnormal_icon);

            if (isReposition)
            {
                _AbnormalIconSort(_enemy_abnormal_rectTransform, _enemy_buff_position);
            }
        }
        #endregion

        // Advances shop product timing every frame while the battle panel exists.
        fcSingleton<fcPlayerInfo>.Instance.UpdateDeltaShopProductInfo();

        // While the application is in the background, the touch timer is zeroed, so the next touch
        // restores brightness at once.
        if (fcGlobalObject.p_GlobalObject.isOutApplication)
        {
            _sleepModeElapsedTime = 0f;
        }
        else
        {
            // Touch handling is active during the battle and on the result screen.
            // _sleepModeElapsedTime is 0 when the screen is dim and idle, and above 0 while it is
            // lit and counting.
            if (_isStartBattle || _isBattleFinish)
            {
                // 화면을 터치하면 밝기 설정
                if (Input.GetMouseButton(0) && _btnSleepMode && _isSleepMode)
                {
                    // Only the first frame of a touch restores brightness; setting the timer to
                    // 0.001 keeps later frames of the same touch from restoring it again.
                    if (_sleepModeElapsedTime == 0f)
                    {
                        _SetBrightness(true);
                    }
                    _sleepModeElapsedTime = 0.001f;
                }
                // 터치하면서 밝아졌다가 떼면 다시 어둡게
                else if (_btnSleepMode && _isSleepMode && _sleepModeElapsedTime > 0f)
                {
                    // After the touch ends, the timer accumulates frame time. Once it reaches 6
                    // seconds the screen dims again and the timer returns to 0. A new touch before
                    // then resets the timer to 0.001 and restarts the count.
                    float maxSleepModeTime = 6f;
                    _sleepModeElapsedTime += fcGlobalObject.p_GlobalObject.p_delta_time;

                    float elapsedTime = Mathf.Min(maxSleepModeTime, _sleepModeElapsedTime);
                    if (elapsedTime >= maxSleepModeTime)
                    {
                        _sleepModeElapsedTime = 0f;
                        _SetBrightness(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Creates one HP bar under _goHpBarParent, named after the prefab plus the character's
    /// ObjectIDAndName, and binds it to the character. goTarget is null when the prefab fails to
    /// load, so callers must check it.
    /// </summary>
    public void CreateUI_HPBar(fcCharacter battleCharacter, out GameObject goTarget)
    {
        GameObject go = fcResourceManager.LoadPrefab("UIB_HPbar");
        if (go == false)
        {
            goTarget = null;
            return;
        }

        fcUIUtil.CreateUIInstanceObject(out goTarget, go, _goHpBarParent, go.name + "_" + battleCharacter.ObjectIDAndName);
        fcBattleUI_HeroStatusBar scHeroBarItem = goTarget.GetComponent<fcBattleUI_HeroStatusBar>();
        scHeroBarItem.SetData(battleCharacter);
    }
    /// <summary>
    /// Like CreateUI_HPBar, but the prefab is cached after the first load and the bar goes under
    /// the battle result info parent.
    /// </summary>
    public void CreateUI_LevelUpActionBar(fcCharacter battleCharacter, out GameObject goTarget)
    {
        if (_goLevelUpBarPrefab == null)
        {
            _goLevelUpBarPrefab = fcResourceManager.LoadPrefab("UIB_LevelUpBar");
        }

        if (_goLevelUpBarPrefab == null)
        {
            goTarget = null;
            return;
        }

        fcUIUtil.CreateUIInstanceObject(out goTarget, _goLevelUpBarPrefab, _goBattleResultInfoParent, _goLevelUpBarPrefab.name + "_" + battleCharacter.ObjectIDAndName);
        fcBattleUI_HeroLevelUpBar scHeroBarItem = goTarget.GetComponent<fcBattleUI_HeroLevelUpBar>();
        scHeroBarItem.SetData(battleCharacter);
    }

    /// <summary>
    /// Does nothing when the player has turned damage text off in the options. Each call creates a
    /// fresh damage log under the damage display panel.
    /// </summary>
    public void CreateUI_BattleLog(fcCharacter battleCharacter, AttackInfo attackInfo)
    {
        if (fcSingleton<fcUserConfig>.Instance._optionInfo._use_damageText == false)
        {
            return;
        }

        GameObject go = fcResourceManager.LoadPrefab("UIB_DamageDisplay");
        if (go == false)
        {
            return;
        }

        GameObject instanceGo = GameObject.Instantiate(go);
        fcUIUtil.ChangeParent(instanceGo, _goDamageDisplayPanel);

        fcBattleUI_BattleLog scBattleLog = instanceGo.GetComponent<fcBattleUI_BattleLog>();
        if (scBattleLog != null)
        {
            scBattleLog.SetData(battleCharacter, attackInfo);
        }
    }


    /// <summary>
    /// The skill description is loaded through the UI manager on BaseUI, and data is set only when
    /// the load returns a component.
    /// </summary>
    public void CreateUI_SkillDescription(fcCharacter attacker, fcDataInfoSkill skillData)
    {
        fcBattleUI_SkillDescription scSkillDesc = fcSingleton<fcUIManager>.Instance.LoadUI<fcBattleUI_SkillDescription>("UIB_SkillDesc", fcE_Canvas_SortOrder.BaseUI, true, true, false);

        if (scSkillDesc != null)
        {
            scSkillDesc.SetData(attacker, skillData);            
        }
    }

    /// <summary>
    /// The prefab is loaded once and reused. The instance goes under the damage panel, then shows
    /// the damage type at the character's position and plays its font action with the round action
    /// turned on.
    /// </summary>
    public void CreateUI_DamageTypeText(fcCharacter battleCharacter, AttackInfo attackInfo)
    {
        if (_goDamageTypeTextPrefab == null)
        {
            _goDamageTypeTextPrefab = fcResourceManager.LoadPrefab("UIB_DamageTypeText");
        }

        GameObject goInstance = GameObject.Instantiate(_goDamageTypeTextPrefab);

        fcUIUtil.ChangeParent(goInstance, _goDamageDisplayPanel);

        fcBattleUI_DamageTypeText scDamageTypeText = goInstance.GetComponent<fcBattleUI_DamageTypeText>();

        if (scDamageTypeText != null)
        {
            scDamageTypeText.SetData(battleCharacter.p_position, (DamageType)attackInfo.damage_type);
        }

        fcUI_Damage_FontAction1 scFontAction = goInstance.GetComponent<fcUI_Damage_FontAction1>();

        if (scFontAction != null)
        {
            scFontAction._addRoundAction = true;
            scFontAction.SetData(goInstance.transform, battleCharacter);
        }
    }

    /// <summary>
    /// Shows the battle start banner for the current stage type. The null guards make repeated
    /// calls reuse the existing object instead of loading another.
    /// </summary>
    public void CreateUI_BattleStart()
    {
        // 현재는 전투 정보단순 소비 팝업이기 때문에 ui개별로 쓰지는 않을 것 같다.
        switch(fcSingleton<fcBattleManager>.Instance.currentStageType)
        {
            case StageType.Arena:
            case StageType.Buddy:
            case StageType.GuildBattle:
                // Arena-type stages use _goArenaStartPanel, not _goBattleStart, so the start sound
                // at the end of this method plays for them only when _goBattleStart was already
                // set.
                if ( null == _goArenaStartPanel )
                {
                    _goArenaStartPanel = fcSingleton<fcUIManager>.Instance.LoadUI("UIA_ArenaStart", fcE_Canvas_SortOrder.Battle3D, true, true);
                }
                break;

            case StageType.Outpost:
                if (_goBattleStart == null)
                {
                    _goBattleStart = fcSingleton<fcUIManager>.Instance.LoadUI("UIB_BattleStart", fcE_Canvas_SortOrder.Battle3D, true, false);
                    // The outpost banner takes its name from the outpost data for the current
                    // weekday at step 1.
                    fcDataInfoOutpost outpostData = fcSingleton<fcDataManager>.Instance.GetOutpostData(fcSingleton<fcPlayerInfo>.Instance.outpostInfo.wday, 1);
                    if (outpostData != null)
                    {
                        fcUIUtil.SetTextToChild(_goBattleStart, "StageName", outpostData._name);
                    }

                    GameObject titleObject = fcUIUtil.FindChild(_goBattleStart, "Ribbon");
                    if (titleObject)
                    {
                        fcUIUtil.SetGameTextToChild(titleObject, "Text", "UI_Battle_Start");
                    }
                }
                break;

            case StageType.WorldBoss:
                if (_goBattleStart == null)
                {
                    _goBattleStart = fcSingleton<fcUIManager>.Instance.LoadUI("UIA_WorldBossStart", fcE_Canvas_SortOrder.Battle3D, true, false);
                    // The world boss banner shows the stage name as its description and the boss
                    // monster's name, found through the world boss data's monster key; best fit is
                    // enabled for long names.
                    fcDataInfoStage xlsStageInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoStage>(fcSingleton<fcBattleManager>.Instance.SelectStageKey, fcE_DATAINFO_TYPE.Stage);
                    if (xlsStageInfo != null)
                    {
                        fcUIUtil.SetTextToChild(_goBattleStart, "BossDesc", xlsStageInfo._stageName);
                    }

                    fcDataInfoWorldBossData xlsWorldBossData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoWorldBossData>(fcSingleton<fcBattleManager>.Instance.worldBossInfo._boss_key, fcE_DATAINFO_TYPE.WorldBossData);
                    if (xlsWorldBossData != null)
                    {
                        var xlsMonsterInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoMonster>(xlsWorldBossData._monsterKey, fcE_DATAINFO_TYPE.Monster);
                        if (xlsMonsterInfo != null)
                        {
                            Text textBossName = fcUIUtil.FindComponent<Text>(_goBattleStart, "BossName");
                            if (null != textBossName)
                            {
                                textBossName.text = xlsMonsterInfo._name;
                                textBossName.resizeTextForBestFit = true;
                            }
                        }
                    }
                }
                break;

            default:
                // All other stages show the selected stage's name and the localized start title on
                // the ribbon.
                if (_goBattleStart == null)
                {
                    _goBattleStart = fcSingleton<fcUIManager>.Instance.LoadUI("UIB_BattleStart", fcE_Canvas_SortOrder.Battle3D, true, false);
                    fcDataInfoStage xlsStageInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoStage>(fcSingleton<fcBattleManager>.Instance.SelectStageKey, fcE_DATAINFO_TYPE.Stage);
                    if (xlsStageInfo != null)
                    {
                        fcUIUtil.SetTextToChild(_goBattleStart, "StageName", xlsStageInfo._stageName);
                    }

                    GameObject titleObject = fcUIUtil.FindChild(_goBattleStart, "Ribbon");
                    if (titleObject)
                    {
                        fcUIUtil.SetGameTextToChild(titleObject, "Text", "UI_Battle_Start");
                    }
                }
                break;
        }

        // The start sound plays whenever a start banner object exists after the switch, including
        // one left from an earlier call.
        if (_goBattleStart != null)
        {
            //BGM타입
            fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.BATTLE_BATTLEMAP_START, true);
        }
    }

    public void CreateUI_SkillSpeechBox(fcCharacter battleCharacter, out GameObject goTarget, bool isSpecialSkill = false)
    {
        GameObject go = fcResourceManager.LoadPrefab("UIB_SkillSpeechBox");
        if (go == false)
        {
            goTarget = null;
            return;
        }
        GameObject parent = battleCharacter.isOurTeam ? (isSpecialSkill ? _goSkillSpeechBox_Our_Special : _goSkillSpeechBox_Our) : _goSkillSpeechBox_Enemy;
        fcUIUtil.CreateUIInstanceObject(out goTarget, go, parent, go.name + "_" + battleCharacter.ObjectIDAndName);
    }    

    public void CreateUI_Emoticon(out GameObject goTarget)
    {
        GameObject go = fcResourceManager.LoadPrefab("UIB_Emoticon");
        if (go == false)
        {
            goTarget = null;
            return;
        }
        fcUIUtil.CreateUIInstanceObject(out goTarget, go, _goEmoticon, go.name);
    }
    

    /// <summary>
    /// Destroys the start banner and clears the reference. On Outpost stages it then reveals the
    /// reward anchor and shows the first goal step; all of this happens only when a banner existed.
    /// </summary>
    public void DestroyUI_BattleStart()
    {
        if (_goBattleStart != null)
        {
            GameObject.Destroy(_goBattleStart);
            _goBattleStart = null;

            switch (fcSingleton<fcBattleManager>.Instance.currentStageType)
            {
                case StageType.Outpost:
                    {
                        fcUIUtil.SetActive(_goOutpostRewardAnchor, true);

                        // Defaults to step 1. When the run continues and the cleared step's data
                        // has a positive stageSkipStep, that skip step is used instead;
                        // StartBattle applies the same rule with a default of 0.
                        int firstGoalStep = 1;
                        if (fcSingleton<fcPlayerInfo>.Instance.outpostInfo.is_continued == true)
                        {
                            fcDataInfoOutpost currentOutpostData = fcSingleton<fcDataManager>.Instance.GetOutpostData(fcSingleton<fcPlayerInfo>.Instance.outpostInfo.wday, fcSingleton<fcPlayerInfo>.Instance.outpostInfo.clear_step);
                            if ((currentOutpostData != null) && (currentOutpostData.stageSkipStep > 0))
                            {
                                firstGoalStep = currentOutpostData.stageSkipStep;
                            }
                        }
                        ShowOutpostStep(firstGoalStep, fcSingleton<fcPlayerInfo>.Instance.outpostInfo.is_continued);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Has an effect only on training stages, where Start created the training widget.
    /// </summary>
    public void ShowTraining_BattleUI(bool is_show)
    {
        if (_trainningStageIngame != null)
        {
            _trainningStageIngame.gameObject.SetActive(is_show);
        }
    }

    /// <summary>
    /// World boss stages get their own berserk banner; every other stage uses the default one.
    /// </summary>
    public void CreateBerserkUI()
    {
        switch (fcSingleton<fcBattleManager>.Instance.currentStageType)
        {
            case StageType.WorldBoss:
                fcSingleton<fcUIManager>.Instance.LoadUI("UIB_Berserk2", fcE_Canvas_SortOrder.Battle3D, true, false);
                break;

            default:
                fcSingleton<fcUIManager>.Instance.LoadUI("UIB_Berserk", fcE_Canvas_SortOrder.Battle3D, true, false);
                break;
        }
    }

    public void CreateCriticalHitUI()
    {
        fcSingleton<fcUIManager>.Instance.LoadUI("UIB_CriticalHit", fcE_Canvas_SortOrder.Battle3D, true, false);
    }

    #region UI 버프 아이콘
    /// <summary>
    /// First broadcasts the add event to sync listeners, then updates the icon row on the target's
    /// side. When the target UID matches no character, only the broadcast happens.
    /// </summary>
    public void SendMessageAddAbnromalStatus(fcBattleUIMessage_AddAbnormal messageAddAbnormal)
    {
        fcSyncSendInfo_Basic send_info = new fcSyncSendInfo_Basic(fcE_SyncSpecific.Battle_UI_AddAbnormalInfo);
        send_info._data_object = messageAddAbnormal;
        fcSyncSendInfoExtend.Notify(send_info);

        fcCharacter target = fcSingleton<fcBattleManager>.Instance.GetCharacter((ushort)messageAddAbnormal._targetUID);
        if (target == null)
        {
            return;
        }

        if (target.isOurTeam)
        {
            // Each add re-lays the whole row so that the new icon takes its slot.
            _AddAbnormalIcon(_player_abnormal_icon, _player_buff_object, messageAddAbnormal);

            _AbnormalIconSort(_player_abn_buff_rectTransform, _player_buff_position);
        }
        else
        {
            _AddAbnormalIcon(_enemy_abnormal_icon, _enemy_buff_object, messageAddAbnormal);

            _AbnormalIconSort(_enemy_abnormal_rectTransform, _enemy_buff_position);
        }
    }

    /// <summary>
    /// Rebuilds the player buff icons at battle start. Buff icons show only on Normal stages, and
    /// region-limited buffs show only when both the continent group and the region match the
    /// selected stage.
    /// </summary>
    void _AddPlayerBuffIcon()
    {
        // Only the icon list is cleared here; StartBattle clears the shared rect list before
        // calling, so the old rects don't linger.
        _player_buff_icon.Clear();

        fcDataInfoStage xlsStageData = fcSingleton<fcBattleManager>.Instance.selectStageData;
        if (xlsStageData == null)
        {
            return;
        }

        if (xlsStageData._stageType != StageType.Normal)
        {
            return;
        }

        for (int cnt = 0; cnt < fcSingleton<fcPlayerInfo>.Instance.p_player_buff.Count; ++cnt)
        {
            PlayerBuffInfo curPlayerBuffInfo = fcSingleton<fcPlayerInfo>.Instance.p_player_buff[cnt];

            // Buffs without data are skipped instead of drawn blank.
            fcDataInfoPlayerBuff xlsData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoPlayerBuff>(curPlayerBuffInfo._key, fcE_DATAINFO_TYPE.PlayerBuff);
            if (xlsData == null)
            {
                continue;
            }

            if (xlsData.IsRegion() == true)
            {
                if (xlsData._continent_group_key != xlsStageData._continentGroupKey)
                {
                    continue;
                }

                if (xlsData._region_key != xlsStageData._regionGroupKey)
                {
                    continue;
                }
            }

            GameObject prefab = fcResourceManager.LoadPrefab("UI_PlayerBuffIcon");
            GameObject instancePrefab = GameObject.Instantiate(prefab);
            fcUI_PlayerBuffIcon scUIPlayerBuffIcon = instancePrefab.GetComponent<fcUI_PlayerBuffIcon>();

            fcUIUtil.ChangeParent(instancePrefab, _player_buff_object);
            fcUIUtil.SetLayerRecursively(instancePrefab, fcLayer.p_ui);

            scUIPlayerBuffIcon.p_rect_transform.localScale = Vector3.one;
            // Each icon is sized to match the holder, so it fills a slot the same way the abnormal
            // icons do.
            scUIPlayerBuffIcon.p_rect_transform.sizeDelta = _player_buff_object.GetComponent<RectTransform>().sizeDelta;

            scUIPlayerBuffIcon.SetData(xlsData, curPlayerBuffInfo._remain_dateTime, curPlayerBuffInfo._is_enhance);
            scUIPlayerBuffIcon.SetTooltipTarget(_player_buff_tooltip_position);
            _player_buff_icon.Add(scUIPlayerBuffIcon);

            // Player buff rects join the same list as the player abnormal icons, so both kinds
            // share one row layout.
            _player_abn_buff_rectTransform.Add(scUIPlayerBuffIcon.p_rect_transform);

            if (_player_buff_icon.Count > 0)
            {
                fcUIUtil.SetActive(_player_buff_object, true);
            }
        }

        // Lays out the shared player row once all buffs have been added.
        _AbnormalIconSort(_player_abn_buff_rectTransform, _player_buff_position);
    }

    /// <summary>
    /// Icons are unique per abnormal data key on each side. A repeat of a known key refreshes the
    /// existing icon only when its apply time is newer, and an unknown key creates an icon sized to
    /// the parent and pointed at that side's tooltip anchor.
    /// </summary>
    void _AddAbnormalIcon(List<fcBattleUI_AbnormalIcon> icon_list, GameObject parent, fcBattleUIMessage_AddAbnormal messageAddAbnormal)
    {
        fcBattleUI_AbnormalIcon new_abn = icon_list.Find(delegate (fcBattleUI_AbnormalIcon item)
        {
            return item.p_anormal_key.Equals(messageAddAbnormal._abnormalData._key);
        });

        if (new_abn != null)
        {
            if (new_abn.p_apply_time < messageAddAbnormal._apply_time)
            {
                new_abn.SetData(messageAddAbnormal._abnormalData, messageAddAbnormal._abnormalUID,
                    messageAddAbnormal._attacker, messageAddAbnormal._target, messageAddAbnormal._apply_time, true, true);
            }
        }
        else
        {
            GameObject prefab = fcResourceManager.LoadPrefab("UI_AbnormalBuffIcon");
            GameObject instancePrefab = GameObject.Instantiate(prefab);
            new_abn = instancePrefab.GetComponent<fcBattleUI_AbnormalIcon>();
            fcUIUtil.ChangeParent(instancePrefab, parent);
            fcUIUtil.SetLayerRecursively(instancePrefab, fcLayer.p_ui);
            new_abn.rectTransform.localPosition = Vector3.zero;
            new_abn.rectTransform.localScale = Vector3.one;
            new_abn.rectTransform.sizeDelta = parent.GetComponent<RectTransform>().sizeDelta;

            new_abn.SetData(messageAddAbnormal._abnormalData, messageAddAbnormal._abnormalUID,
                messageAddAbnormal._attacker, messageAddAbnormal._target, messageAddAbnormal._apply_time, true, true);
            new_abn.SetTooltipTarget((parent == _player_buff_object) ? _player_buff_tooltip_position : _enemy_buff_tooltip_position);

            icon_list.Add(new_abn);

            // The side is chosen by comparing the parent with the player holder, and the Contains
            // checks keep the rect lists free of duplicates.
            if (parent == _player_buff_object)
            {
                if (_player_abn_buff_rectTransform.Contains(new_abn.rectTransform) == false)
                {
                    _player_abn_buff_rectTransform.Add(new_abn.rectTransform);
                }
            }
            else
            {
                if (_enemy_abnormal_rectTransform.Contains(new_abn.rectTransform) == false)
                {
                    _enemy_abnormal_rectTransform.Add(new_abn.rectTransform);
                }
            }
        }
    }
    /// <summary>
    /// Lays icons out in rows as wide as the slot array. Icon n takes slot n % length and moves
    /// down (n / length) × preferredHeight. With four slots and the default height of 50, icon 5
    /// sits in slot 1 and 50 units lower.
    /// </summary>
    void _AbnormalIconSort(List<RectTransform> icon_list, RectTransform[] buff_position, float preferredHeight = 50)
    {
        for (int cnt = 0; cnt < icon_list.Count; ++cnt)
        {
            int group_line = cnt / buff_position.Length;
            int group_index = cnt % buff_position.Length;

            fcUIUtil.SetRectTransform(icon_list[cnt], buff_position[group_index]);

            Vector3 localPos = icon_list[cnt].anchoredPosition3D;
            icon_list[cnt].anchoredPosition3D = new Vector3(localPos.x, localPos.y - (group_line * preferredHeight), localPos.z);
        }
    }

    /// <summary>
    /// Returns true when any character on the target's side still holds a matching abnormal that
    /// isn't marked for removal. The removal path uses it to keep a shared icon while a teammate
    /// still has the effect.
    /// </summary>
    public bool FindAbnTeamUse(fcCharacter target, ulong abnormalUID)
    {
        // 보조 함수
        Dictionary<ushort, fcCharacter> check_list = null;

        if (target.isOurTeam)
        {
            check_list = fcSingleton<fcBattleManager>.Instance.p_hero_list;
        }
        else
        {
            check_list = fcSingleton<fcBattleManager>.Instance.p_monster_list;
        }

        bool res = false;

        foreach (fcCharacter ch in check_list.Values)
        {
            fcAbnormal abn = ch.abnormalController.FindAbnormal(abnormalUID);

            if (abn == null)
            {
                continue;
            }

            if (abn.p_is_remove)
            {
                continue;
            }

            res = true;
            break;
        }

        return res;
    }
    /// <summary>
    /// Broadcasts the removal with the target's battle id, or 0 when there is no target, then
    /// removes the icon only when no character on that side still uses the abnormal UID.
    /// </summary>
    public void SendMessageRemoveAbnormalStatus(fcCharacter target, ulong abnormalUID)
    {
        fcSyncSendInfo_Basic send_info = new fcSyncSendInfo_Basic(fcE_SyncSpecific.Battle_UI_RemoveAbnormalInfo);
        send_info._data_int1 = (target != null) ? (int)target.battleId : 0;
        send_info._data_object = abnormalUID;
        fcSyncSendInfoExtend.Notify(send_info);

        if (target == null)
        {
            return;
        }

        bool isUse = FindAbnTeamUse(target, abnormalUID);

        if (isUse)
        {
            return;
        }

        if (target.isOurTeam)
        {
            _RemoveAbnormalIcon(_player_abnormal_icon, abnormalUID);

            _AbnormalIconSort(_player_abn_buff_rectTransform, _player_buff_position);
        }
        else
        {
            _RemoveAbnormalIcon(_enemy_abnormal_icon, abnormalUID);

            _AbnormalIconSort(_enemy_abnormal_rectTransform, _enemy_buff_position);
        }
    }

    /// <summary>
    /// Removes the icon with the given UID from its list and from both rect lists, so the caller
    /// doesn't need to know its side. It closes the tooltip if the icon is pressed, then destroys
    /// the icon.
    /// </summary>
    void _RemoveAbnormalIcon(List<fcBattleUI_AbnormalIcon> icon_list, ulong abnormalUID)
    {
        fcBattleUI_AbnormalIcon find_abn = icon_list.Find(delegate(fcBattleUI_AbnormalIcon x)
        {
            return x._UID == abnormalUID;
        });

        if (find_abn != null)
        {
            icon_list.Remove(find_abn);
            _enemy_abnormal_rectTransform.Remove(find_abn.rectTransform);
            _player_abn_buff_rectTransform.Remove(find_abn.rectTransform);
            // Detaching takes the icon out of the hierarchy at once, while Unity's Destroy only
            // completes at the end of the frame.
            find_abn.gameObject.transform.SetParent(null);        //NOTE : 제거 예약된 놈이 버튼이면 버튼과 관련된 처리가 있어서 null체크가 터지더라!

            fcUIButton thisButton = find_abn.GetComponent<fcUIButton>();
            if (thisButton != null)
            {
                if (thisButton._isPressed)
                {
                    //NOTE : 버튼인 상태에서 지우면 미리 툴팁 UI좀 닫아주라!
                    fcUI_PlayerTooltip.p_instance.CloseTooltip();
                }
            }
            
            Destroy(find_abn.gameObject);
        }
    }
    /// <summary>
    /// Collects finished icons first and removes them afterwards, so the list isn't modified while
    /// being iterated. The return value tells Update whether a re-sort is needed.
    /// </summary>
    bool _RemoveAbnormalIcon(List<fcBattleUI_AbnormalIcon> icon_list)
    {
        List<fcBattleUI_AbnormalIcon> removeList = new List<fcBattleUI_AbnormalIcon>();

        for (int cnt = 0; cnt < icon_list.Count; ++cnt)
        {
            if (icon_list[cnt].IsEffectDone == true)
            {
                removeList.Add(icon_list[cnt]);
            }
        }

        for (int cnt = 0; cnt < removeList.Count; ++cnt)
        {
            icon_list.Remove(removeList[cnt]);
            _enemy_abnormal_rectTransform.Remove(removeList[cnt].rectTransform);
            _player_abn_buff_rectTransform.Remove(removeList[cnt].rectTransform);
            removeList[cnt].gameObject.transform.SetParent(null);       //NOTE : 제거 예약된 놈이 버튼이면 버튼과 관련된 처리가 있어서 null체크가 터지더라!

            fcUIButton thisButton = removeList[cnt].GetComponent<fcUIButton>();
            if (thisButton != null)
            {
                if (thisButton._isPressed)
                {
                    //NOTE : 버튼인 상태에서 지우면 미리 툴팁 UI좀 닫아주라!
                    fcUI_PlayerTooltip.p_instance.CloseTooltip();
                }
            }

            Destroy(removeList[cnt].gameObject);
        }

        return removeList.Count > 0;
    }

    /// <summary>
    /// Destroys every player abnormal icon, player buff icon and enemy abnormal icon, empties all
    /// their lists and closes any open tooltip.
    /// </summary>
    public void ClearBuff()
    {
        for (int cnt = 0; cnt < _player_abnormal_icon.Count; cnt++)
        {
            _player_abn_buff_rectTransform.Remove(_player_abnormal_icon[cnt].rectTransform);
            Destroy(_player_abnormal_icon[cnt].gameObject);
        }
        _player_abnormal_icon.Clear();

        for (int cnt = 0; cnt < _player_buff_icon.Count; cnt++)
        {
            Destroy(_player_buff_icon[cnt].gameObject);
        }
        _player_buff_icon.Clear();
        _player_abn_buff_rectTransform.Clear();

        for (int cnt = 0; cnt < _enemy_abnormal_icon.Count; cnt++)
        {
            _enemy_abnormal_rectTransform.Remove(_enemy_abnormal_icon[cnt].rectTransform);
            Destroy(_enemy_abnormal_icon[cnt].gameObject);
        }
        _enemy_abnormal_icon.Clear();
        _enemy_abnormal_rectTransform.Clear();

        fcUI_PlayerTooltip.p_instance.CloseTooltip();
    }
    #endregion

    /// <summary>
    /// Sets the panel's fade direction: 0 to 1 when showing, 1 to 0 when hiding. With
    /// isAnimationSkip the target alpha is written directly; otherwise the tween plays. Nothing
    /// happens when no tween is attached.
    /// </summary>
    public void SetActiveBattleUI(bool active, bool isAnimationSkip = true)
    {
        if (_tweenFadeBattleUI)
        {
            _tweenFadeBattleUI._startValue = active ? 0 : 1;
            _tweenFadeBattleUI._targetValue = active ? 1 : 0;

            if (isAnimationSkip)
            {
                _tweenFadeBattleUI._target.alpha = _tweenFadeBattleUI._targetValue;
            }
            else
            {
                _tweenFadeBattleUI.PlayAnimation();
            }
        }
    }

    /// <summary>
    /// DontRequireReceiver stops Unity from logging an error for objects without an
    /// UpdateDamageAction method.
    /// </summary>
    public void SendMessageDamageAction(ushort battld_id)
    {
        _goHpBarParent.BroadcastMessage("UpdateDamageAction", battld_id, SendMessageOptions.DontRequireReceiver);
    }


    /// <summary>
    /// Shows the current wave as cleared groups plus one over the total. With 5 groups and 5
    /// remaining it reads 1/5; with 2 remaining it reads 4/5.
    /// </summary>
    void _RefreshWaveCount(int wave_group_count, int wave_max)
    {
        if (_wave_text != null)
        {
            _wave_text.text = (wave_max - wave_group_count + 1).ToString() + "/" + wave_max.ToString();
        }
    }

    fcEffectObject _worldBossFeverEffect;
    /// <summary>
    /// Any existing fever effect is destroyed first, so repeated calls never stack effects. A new
    /// one is created only when show is true and the world boss panel exists.
    /// </summary>
    public void ShowWorldBossFever(bool show)
    {
        if (_worldBossFeverEffect != null)
        {
            fcSingleton<fcEffectManager>.Instance.DestroyEffect(_worldBossFeverEffect);
            _worldBossFeverEffect = null;
        }
        if (show && _worldBossUi != null)
            _worldBossFeverEffect = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.WorldBoss_FeverBG, _worldBossUi.gameObject);
    }

    public void ResetWorldBossUi()
    {
        if (null != _worldBossUi)
        {
            _worldBossUi.gameObject.SetActive(true);
            _worldBossUi.Reset();
        }
    }

    /// <summary>
    /// The reward animation takes a zero-based index, so step 3 plays index 2, while the step
    /// widget receives the step number unchanged.
    /// </summary>
    public void ShowOutpostStep(int step, bool isSkip)
    {
        if (_battleOutpostReward)
        {
            _battleOutpostReward.PlayAnimation(step - 1, isSkip);
        }
        if (_outpostStep != null)
        {
            _outpostStep.SetStep(step);
        }
    }

    public void SetActiveEventDungeonUI(bool active)
    {
        if (_eventDungeon)
        {
            _eventDungeon.ActiveUI(active);
        }
    }

    /// <summary>
    /// Passes the point values through unchanged; the call is ignored when no event dungeon UI
    /// exists.
    /// </summary>
    public void SetEventDungeonPoint(int curPoint, int addpoint, bool isAnimation)
    {
        if (_eventDungeon)
        {
            _eventDungeon.SetPoint(curPoint, addpoint, isAnimation);
        }
    }

    /// <summary>
    /// Skips level-up bars after a failed or timed-out battle. Otherwise each deck hero with a
    /// non-zero number that is on the field creates its own level-up bar.
    /// </summary>
    public void CreateHeroLevelUpActionBar()
    {
        if ((fcSingleton<fcBattleManager>.Instance.battleResult == BattleResult.Failed) ||
            (fcSingleton<fcBattleManager>.Instance.battleResult == BattleResult.TimeOver))
        {
            return;
        }

        HeroInfo[] heroDeck = null;
        if (fcSingleton<fcPlayerInfo>.Instance.GetHeroDeckByStageType(fcSingleton<fcBattleManager>.Instance.currentStageType, out heroDeck) == true)
        {
            for (int cnt = 0; cnt < heroDeck.Length; ++cnt)
            {
                if ((heroDeck[cnt] == null) || (heroDeck[cnt].hero_no == 0))
                {
                    continue;
                }

                fcCharacter targetChar = fcSingleton<fcBattleManager>.Instance.GetCharacterFromHeroNo(heroDeck[cnt].hero_no);
                if (targetChar != null)
                {
                    targetChar.CreateHeroLevelUpUIObject();
                }
            }
        }
    }
    /// <summary>
    /// Mirrors CreateHeroLevelUpActionBar over the same deck and removes each hero's level-up bar,
    /// whatever the battle result.
    /// </summary>
    public void SetDisableHeroLevelUpActionBar()
    {
        HeroInfo[] heroDeck = null;
        if (fcSingleton<fcPlayerInfo>.Instance.GetHeroDeckByStageType(fcSingleton<fcBattleManager>.Instance.currentStageType, out heroDeck) == true)
        {
            for (int cnt = 0; cnt < heroDeck.Length; ++cnt)
            {
                if ((heroDeck[cnt] == null) || (heroDeck[cnt].hero_no == 0))
                {
                    continue;
                }

                fcCharacter targetChar = fcSingleton<fcBattleManager>.Instance.GetCharacterFromHeroNo(heroDeck[cnt].hero_no);
                if (targetChar != null)
                {
                    targetChar.DestroyHeroLevelUpUIObject();
                }
            }
        }
    }

    /// <summary>
    /// Each arena helper below forwards to the arena overlay and does nothing on stages where Start
    /// did not create it.
    /// </summary>
    public void PlayAnimationSpawnHero(ulong hero_no)
    {
        if (_battleArena)
        {
            _battleArena.SpawnHero(hero_no);
        }
    }

    public void SetArenaSpawnEnemy(int startIndex)
    {
        if(_battleArena)
        {
            _battleArena.SetEnemyData(startIndex);
        }
    }

    public void SetAtenaSpawnEnemyByHeroKey(int hero_key)
    {
        if (_battleArena)
        {
            _battleArena.SetEnemyDatabyHeroKey(hero_key);
        }
    }

    public void SetReconnectArenaSpawnHero(List<ulong> heroinfo)
    {
        if (_battleArena)
        {
            _battleArena.SetReconnectData(heroinfo);
        }
    }

    public void SetArenaUIAlpha(bool active)
    {
        if(_battleArena)
        {
            _battleArena.SetAlpha(active ? 1 : 0);
        }
    }

    #region [ Chat UI 관련 ]
    /// <summary>
    /// Number of visible chat lines; it sizes both the Text array and the cap on the message
    /// history.
    /// </summary>
    const int _battle_chat_count = 3;
    Text[] _battle_chat = new Text[_battle_chat_count];
    GameObject _battle_chat_object;
    fcBattleUI_ChatAreaShow _battle_chat_areaShow;

    Vector2 _battle_chatItemSize_Origin = Vector2.zero;
    
    RectTransform _chatShowArea;
    Vector2 _battle_chatAreaSize_Origin = Vector2.zero;
    #region [ Pop Up 전투 정보 출력 ]
    /// <summary>
    /// One stored chat line, kept so that every call to ShowSimpleMessage can redraw all three
    /// slots.
    /// </summary>
    internal class BattleSimpleMessageInfo
    {
        internal bool _richText;
        internal string _message = string.Empty;
        internal Color _color = Color.white;

        public BattleSimpleMessageInfo(string message, Color color, bool richText)
        {
            this._message = message;
            this._color = color;
            this._richText = richText;
        }
    }
    #endregion [ Pop Up 전투 정보 출력 ]
    /// <summary>
    /// Message history with the newest entry first, trimmed to _battle_chat_count entries.
    /// </summary>
    List<BattleSimpleMessageInfo> _recieve_messageInfo  = new List<BattleSimpleMessageInfo>();    
    fcUIButton _chat_btn;
    fcUIToggle _simpleChatOnOff;
    fcUIButton _btn_plug;

    GameObject _player_buff_tooltip_position;
    GameObject _enemy_buff_tooltip_position;

    /// <summary>
    /// Adds a message and redraws every slot. The newest message goes to the last slot and older
    /// ones fill upward. A line whose text needs more height than the base line gets twice the base
    /// height, and the area grows to the sum of the line heights.
    /// </summary>
    public void ShowSimpleMessage(string message, Color setcolor, bool richtext = false)
    {
        // The slots are only filled by _OnAwake when UIB_Chatting exists; if it is absent they stay
        // null and nothing is shown.
        if (_battle_chat_object != null)
        {
            BattleSimpleMessageInfo info = new BattleSimpleMessageInfo(message, setcolor, richtext);
            _recieve_messageInfo.Insert(0, info);

            // Drops the oldest entry so that the history never exceeds the three slots.
            if (_recieve_messageInfo.Count > _battle_chat_count)
                _recieve_messageInfo.RemoveAt(_recieve_messageInfo.Count - 1);

            int getMsgCount = 0;
            // The loop stops early when fewer messages than slots exist, so the upper slots stay
            // empty.
            for (int cnt = _battle_chat_count - 1; cnt >= 0 && getMsgCount < _recieve_messageInfo.Count; cnt--)
            {
                _battle_chat[cnt].supportRichText = _recieve_messageInfo[getMsgCount]._richText;
                _battle_chat[cnt].text = _recieve_messageInfo[getMsgCount]._message;
                _battle_chat[cnt].color = _recieve_messageInfo[getMsgCount]._color;

                getMsgCount++;

                if (_battle_chat[cnt].preferredHeight > _battle_chatItemSize_Origin.y)
                {
                    Vector3 increaseItemSize = _battle_chat[cnt].rectTransform.sizeDelta;
                    increaseItemSize.y = _battle_chatItemSize_Origin.y * 2;
                    _battle_chat[cnt].rectTransform.sizeDelta = increaseItemSize;
                }
                else
                {
                    _battle_chat[cnt].rectTransform.sizeDelta = _battle_chatItemSize_Origin;
                }
            }

            // For example, with a base line of 30 and a base area of 90, one long line gives 60 +
            // 30 + 30 = 120, so the area grows to 120. With only short lines it returns to 90.
            float increaseChatAreaHeight = 0f;
            for (int cnt = 0; cnt < _battle_chat_count; cnt++)
            {
                increaseChatAreaHeight += _battle_chat[cnt].rectTransform.sizeDelta.y;
            }

            if (increaseChatAreaHeight > _battle_chatAreaSize_Origin.y)
                _chatShowArea.sizeDelta = new Vector2(_battle_chatAreaSize_Origin.x, increaseChatAreaHeight);
            else
                _chatShowArea.sizeDelta = _battle_chatAreaSize_Origin;

            // The alpha reset follows the simple chat toggle and is skipped during the pregame,
            // matching the toggle listener.
            if (fcSingleton<fcTutorialManager>.Instance.CheckPregame() == 0)
            {
                _battle_chat_areaShow.ResetAlpha(_simpleChatOnOff.isOn);
            }
        }
    }
    #endregion
        #region [ 버프 아이콘 시간에 따라서 새로 정렬 한다. ]
    /// <summary>
    /// Live abnormal status icons per side; Update sweeps them for finished effects.
    /// </summary>
    List<fcBattleUI_AbnormalIcon> _player_abnormal_icon = new List<fcBattleUI_AbnormalIcon>();
    List<fcBattleUI_AbnormalIcon> _enemy_abnormal_icon = new List<fcBattleUI_AbnormalIcon>();
    
    /// <summary>
    /// Four layout slots per side, filled in _OnAwake; their count is the row width used by
    /// _AbnormalIconSort.
    /// </summary>
    GameObject _player_buff_object; RectTransform[] _player_buff_position = new RectTransform[4];
    GameObject _enemy_buff_object; RectTransform[] _enemy_buff_position = new RectTransform[4];

    List<RectTransform> _enemy_abnormal_rectTransform = new List<RectTransform>();

    /// <summary>
    /// Player buff icons from _AddPlayerBuffIcon; _RemovePlayerBuffIcon finds them by buff key.
    /// </summary>
    List<fcUI_PlayerBuffIcon> _player_buff_icon = new List<fcUI_PlayerBuffIcon>();
    /// <summary>
    /// Layout list shared by player buff icons and player abnormal icons, in the order they were
    /// added.
    /// </summary>
    List<RectTransform> _player_abn_buff_rectTransform = new List<RectTransform>();
    #endregion [ 버프 아이콘 시간에 따라서 새로 정렬 한다. ]

    #region [ 다음 등장할 영웅들 수령해놨다가 차례로 출력해준다. ]
    fcUI_HeroCommonInfo _nextSpawnHeroInfo;
    /// <summary>
    /// Heroes waiting to appear, filled by _NextSpawnHeroSetting and taken one at a time by
    /// _SetNextSpawnHero.
    /// </summary>
    Queue<HeroInfo> _queNextSpawnHeroInfo = new Queue<HeroInfo>();

    /// <summary> 다음 영웅 소환 확인 코루틴 </summary>
    Coroutine _coPlayNextSpawnHeroEffect = null;
    #endregion [ 다음 등장할 영웅들 수령해놨다가 차례로 출력해준다. ]

    #region [ Auto Battle 관련 UI ]
    fcUIButton _btnSleepMode;
    fcTweenCanvasGroupFade _tweenFadeSleepMode;
    GameObject _goSleepModeTestImg;
    #region [ Auto Battle 상태일 때 추가로 설정해주는 것들 ]
    /// <summary>
    /// True while power saving is on; it is changed only through OnHandle_EnableSleepMode.
    /// </summary>
    bool _isSleepMode = false;

    /// <summary>
    /// Touch timer for the dimming cycle in Update: 0 means dim and idle, and a positive value
    /// means lit and counting toward the 6-second re-dim.
    /// </summary>
    float _sleepModeElapsedTime = 0f;
    #endregion [ Auto Battle 상태일 때 추가로 설정해주는 것들 ]
    #endregion [ Auto Battle 관련 UI ]

    /// <summary>
    /// Sub-message ids for this panel; _BindFunction casts ui_info._sub_type to this enum to choose
    /// a handler, so the numbering must match what senders use.
    /// </summary>
    public enum fcE_Sub_Type
    {
        UpdateWaveCount = 0,
        SetNextSpawnHero,
        RefreshWave,
        SetNewClearRecord,
        ReconnectGame,
        ActiveSleepMode,
        LoadCompleteBattleRoom    //전투룸에 로드가 완료 되었을 때 이걸 보내주는걸로 합시다. 옛날에는 로딩 다 끝날때까지 게임 진행 안되게 막았기 때문에 문제 없었는데 이제는 그런것도 아니니까요.
    }

    #region [ 다음에 나타날 영웅 정보 캐시 관련 ]
    /// <summary>
    /// Total wave groups at setup; it stays fixed while groups are removed from
    /// _wave_group_index_list.
    /// </summary>
    int _wave_max;
    List<int> _wave_group_index_list = new List<int>();

    /// <summary> 기존 기록보다 더 높은 기록을 세운 것 인지 체크하는 레퍼런스 입니다. </summary>
    StageRecordInfo _new_clear_record = null;
    /// <summary>
    /// Set through the SetNewClearRecord message; null until that message arrives.
    /// </summary>
    public StageRecordInfo p_new_clear_record { get { return _new_clear_record; } }
    #endregion [ 다음에 나타날 영웅 정보 캐시 관련 ]

    /// <summary>
    /// The effect is created once and reused; it is marked non-life-cycle so it stays alive between
    /// uses.
    /// </summary>
    fcEffectObject _goNextSpawnHeroEffect;

    #region [ 영웅 결투장 로비 UI 관리 ]
    fcBattleUI_TrainningStageInGame _trainningStageIngame;
    #endregion [ 영웅 결투장 로비 UI 관리 ]

    #region [ 다음에 나타날 영웅 정보 관련 초기화 ]
    /// <summary>
    /// Builds the queue of heroes still to appear. Empty deck slots are skipped. The first five
    /// placed heroes are never queued; from the sixth on, each is queued unless the reconnect list
    /// shows it already spawned. With seven placed heroes and none spawned, the queue holds the
    /// sixth and seventh.
    /// </summary>
    void _NextSpawnHeroSetting(HeroDeckType deckType)
    {
        int deckIndex = (int)deckType;
        _queNextSpawnHeroInfo.Clear();
        
        if (fcSingleton<fcPlayerInfo>.Instance.deckInfo.Length > deckIndex)
        {
            int addPos = 0;
            for (int cnt = 0; cnt < fcSingleton<fcPlayerInfo>.Instance.deckInfo[deckIndex].Length; cnt++)
            {
                if (fcSingleton<fcPlayerInfo>.Instance.deckInfo[deckIndex][cnt] == null) //스킵 : 영웅이 배치되지 않은 칸
                    continue;
                else if (addPos >= 5)
                {
                    if (fcSingleton<fcPlayerInfo>.Instance._lstReconnect_HeroSpawnComplete.FindIndex(item => item == fcSingleton<fcPlayerInfo>.Instance.deckInfo[deckIndex][cnt].hero_no) != -1) // '*주의 : 이미 등장 했다면 스킵'
                        continue;

                    _queNextSpawnHeroInfo.Enqueue(fcSingleton<fcPlayerInfo>.Instance.deckInfo[deckIndex][cnt]);
                }
                // The position counter also counts heroes skipped because they already spawned, so
                // the first-five rule follows deck order, not queue size.
                addPos++;
            }
        }
    }
    #endregion [ 다음에 나타날 영웅 정보 관련 초기화 ]

    #region 영웅 체력바 정렬
    /// <summary>
    /// Null objects are ignored so the sort never reads their transforms.
    /// </summary>
    public void AddSortHealthBarGameObject(GameObject go)
    {
        if(go != null)
        {
            _lstSortHealthBarObject.Add(go);
        }
    }
    /// <summary>
    /// Removes only the first entry with the same instance ID.
    /// </summary>
    public void RemoveSortHealthBarGameObject(GameObject go)
    {
        for(int i = 0; i < _lstSortHealthBarObject.Count; i++)
        {
            if(_lstSortHealthBarObject[i].GetInstanceID() == go.GetInstanceID())
            {
                _lstSortHealthBarObject.RemoveAt(i);
                break;
            }
        }
    }

    /// <summary>
    /// Sorts the registered bars by world height, lowest first, then checks each neighboring pair
    /// for overlap. Fewer than two bars means nothing can overlap, so it returns early.
    /// </summary>
    private void _SortHealthBarGameobject()
    {
        if(_lstSortHealthBarObject.Count <= 1)
        {
            return;
        }

        _lstSortHealthBarObject.Sort((GameObject x, GameObject y) =>
        {
            if(x.transform.position.y == y.transform.position.y)
            {
                return 0;
            }
            else
            {
                return x.transform.position.y > y.transform.position.y ? 1 : -1;
            }
        });

        for(int i = 0; i < _lstSortHealthBarObject.Count - 1; i++)
        {
            _UpdateHealBarObjectPushPosition(_lstSortHealthBarObject[i], _lstSortHealthBarObject[i + 1], i + 1);
        }
    }

    /// <summary>
    /// When the two bars' rects overlap, the second bar is moved relative to the first with mode 1
    /// when the first is lower or level and mode 2 otherwise, unless a mode is passed in. Mode 1
    /// then carries the push to the bars later in the list, and mode 2 to the earlier ones.
    /// </summary>
    void _UpdateHealBarObjectPushPosition(GameObject x, GameObject y, int lastSortNo, int sortUpDown = 0)
    {
        if(x.GetInstanceID() == y.GetInstanceID())
        {
            return;
        }

        fcBattleUI_HeroStatusBar statBarX = x.GetComponent<fcBattleUI_HeroStatusBar>();
        fcBattleUI_HeroStatusBar statBarY = y.GetComponent<fcBattleUI_HeroStatusBar>();

        Rect rectX = statBarX.PositionRect;
        Rect rectY = statBarY.PositionRect;
        
        if(rectX.Overlaps(rectY))
        {
            int sortOne = 0;
            if (sortUpDown != 0)
            {
                sortOne = sortUpDown;
            }
            else if (x.transform.position.y <= y.transform.position.y )
            {
                sortOne = 1;
            }
            else
            {
                sortOne = 2;
            }

            statBarY.SortObject(statBarX, sortOne);

            if(sortOne == 1)
            {
                if(lastSortNo + 1 < _lstSortHealthBarObject.Count)
                {
                    for(int nextOne = lastSortNo + 1; nextOne < _lstSortHealthBarObject.Count; nextOne++)
                    {
                        _UpdateHealBarObjectPushPosition(y, _lstSortHealthBarObject[nextOne], nextOne + 1, sortOne);
                    }
                }
            }
            else if (sortOne == 2)
            {
                if (lastSortNo - 1 >= 0)
                {
                    for (int nextOne = lastSortNo - 1; nextOne >= 0; nextOne--)
                    {
                        _UpdateHealBarObjectPushPosition(y, _lstSortHealthBarObject[nextOne], nextOne - 1, sortOne);
                    }
                }
            }
        }
    }
    #endregion


    #region [ UI ]
    /// <summary>
    /// Shows the special skill cut-in for a character on the field; it does nothing when the battle
    /// id matches no character.
    /// </summary>
    public void ShowSpecialSKill_CutUI(ushort battleId)
    {
        fcCharacter targetCharacter = fcSingleton<fcBattleManager>.Instance.GetCharacter(battleId);

        if(targetCharacter == null)
        {
            return;
        }

        fcBattleUI_SpecialSkillCutIn scSkillCutIn = fcSingleton<fcUIManager>.Instance.LoadUI<fcBattleUI_SpecialSkillCutIn>("UIB_SpecialSkillCutIn", fcE_Canvas_SortOrder.Battle3D, true, false, false);
        scSkillCutIn.SetData(targetCharacter);
    }


    #endregion

    #region [ Auto Battle 관련 UI ]
    #region [ Enable 관련 ]
    /// <summary>
    /// The button shows on repeat-battle stages with an active repeat type, and stays hidden on a
    /// Normal stage that isn't cleared yet. The sleep-mode overlay is cleared without animation,
    /// and a saved POWER_SAVING_PLAY setting turns the mode back on.
    /// </summary>
    void _SetActiveSleepMode()
    {
        bool enableSleepMode_UI = false;
        if (fcSingleton<fcBattleManager>.Instance.IsRepeatStageType() == true && fcSingleton<fcPlayerInfo>.Instance._repeat_battle_info != null && fcSingleton<fcPlayerInfo>.Instance._repeat_battle_info._repeat_battle_type != (byte)REPEATE_BATTLE_TYPE.None)
        {
            enableSleepMode_UI = true;
        }
        if (fcSingleton<fcBattleManager>.Instance.selectStageData._stageType == StageType.Normal && fcSingleton<fcBattleManager>.Instance.CheckStageClear(fcSingleton<fcBattleManager>.Instance.selectStageData) == false)
        {
            enableSleepMode_UI = false;
        }
        SetFadeSleepMode(false, true);
        fcUIUtil.SetActive(_btnSleepMode, enableSleepMode_UI);

        #region [ 첫 진입 시 Auto Battle 백업 상태로 세팅 ]
        if (enableSleepMode_UI == true)
        {
            bool sleepMode = false;
            fcSingleton<fcUserConfig>.Instance.GetUserConfig("POWER_SAVING_PLAY", ref sleepMode);
            if (sleepMode == true)
            {
                OnHandle_EnableSleepMode(true);
            }
        }
        #endregion [ 첫 진입 시 Auto Battle 백업 상태로 세팅 ]
    }

    /// <summary>
    /// Button handler: it flips the current state and saves it before applying it, so the choice
    /// survives the next battle.
    /// </summary>
    void _OnHandle_EnableSleepMode()
    {
        bool enabled = !_isSleepMode;
        fcSingleton<fcUserConfig>.Instance.SetUserConfig("POWER_SAVING_PLAY", enabled, true);
        OnHandle_EnableSleepMode(enabled);
    }
    /// <summary>
    /// Applies the mode only while the button is visible and the state actually changes, so
    /// repeated calls don't capture a dimmed brightness as the one to restore.
    /// </summary>
    public void OnHandle_EnableSleepMode(bool isOn)
    {
        if (_btnSleepMode && _btnSleepMode.gameObject.activeSelf && _isSleepMode != isOn)
        {
            _isSleepMode = isOn;
            SetSleepMode(isOn);
        }
    }
    void SetSleepMode(bool isOn)
    {
        #region 처리1 : 배터리 소모 감소용 프레임 제한
        // Turning on saves the current brightness, dims the screen to 0.01 and caps the frame rate
        // at 24; turning off restores both from the saved brightness and the user's fps option.
        if (isOn)
        {
            fcGetPhoneStatus.brightness = fcGetPhoneStatus.GetBrightness();
            fcGetPhoneStatus.SetBrightness(0.01f);

            if (Application.targetFrameRate != 24)
                Application.targetFrameRate = 24;
        }
        else
        {
            fcGetPhoneStatus.SetBrightness(fcGetPhoneStatus.brightness);

            if (Application.targetFrameRate != fcSingleton<fcUserConfig>.Instance._optionInfo._target_fps)
                Application.targetFrameRate = fcSingleton<fcUserConfig>.Instance._optionInfo._target_fps;
        }

        // Sets the timer to match: 0 when on, so the first touch re-lights the screen; a positive
        // value when off.
        _sleepModeElapsedTime = isOn ? 0f : 0.001f;
        #endregion
        #region 처리2 : 스위칭용 연출
        SetFadeSleepMode(isOn, false);
        #endregion
    }
    /// <summary>
    /// Sets the sleep-mode overlay to a fixed alpha when Immmediatly is true, or plays a fade
    /// between 0 and 1 when it is false.
    /// </summary>
    void SetFadeSleepMode(bool isOn, bool Immmediatly)
    {
        if (_tweenFadeSleepMode)
        {
            if (Immmediatly)
            {
                if (_tweenFadeSleepMode._target)
                {
                    _tweenFadeSleepMode._target.alpha = isOn ? 1 : 0;
                }
            }
            else
            {
                _tweenFadeSleepMode._startValue = isOn ? 0 : 1;
                _tweenFadeSleepMode._targetValue = isOn ? 1 : 0;
                _tweenFadeSleepMode.PlayAnimation();
            }
        }
    }
    /// <summary>
    /// true restores the saved brightness. false first saves the current brightness, then dims, so
    /// a later restore returns to the level the player had.
    /// </summary>
    void _SetBrightness(bool isReturn)
    {
        if (isReturn)
        {
            fcGetPhoneStatus.SetBrightness(fcGetPhoneStatus.brightness);
        }
        else
        {
            fcGetPhoneStatus.brightness = fcGetPhoneStatus.GetBrightness();
            fcGetPhoneStatus.SetBrightness(0.01f);
        }
    }

    /// <summary>
    /// Applies only while sleep mode is on and its button is visible; it dims or restores directly,
    /// then zeroes the touch timer so Update begins from the idle state.
    /// </summary>
    public void SetSwitchBrightnessWhenPauseState(bool isSleepMode)
    {
        if (_btnSleepMode && _btnSleepMode.gameObject.activeSelf && _isSleepMode)
        {
            if (isSleepMode)
            {
                fcGetPhoneStatus.SetBrightness(0.01f);
            }
            else
            {
                fcGetPhoneStatus.SetBrightness(fcGetPhoneStatus.brightness);
            }
            _sleepModeElapsedTime = 0f;
        }
    }
    #endregion [ Enable 관련 ]
    #endregion [ Auto Battle 관련 UI ]

    /// <summary>
    /// Opens the pause state unless the battle has finished or an exit is already requested. Only
    /// stage types that allow pausing, and aren't paused yet, send the pause request to the server.
    /// </summary>
    public void BattleGamePause()
    {
        if (_isBattleFinish)
        {
            return;
        }

        bool isRequestExitBattle = _scBattleMenu == null ? false : _scBattleMenu.p_isRequestExitBattle;

        if (isRequestExitBattle)
        {
            return;
        }

        if (fcSingleton<fcBattleManager>.Instance.IsPauseStageType() == true
            && fcSingleton<fcBattleManager>.Instance.isBattlePause == false)
        {
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Battle.BattlePauseReq(true);
        }

        // Training shows its own options popup, while other stages show the battle menu unless it
        // is already open or the stage is the tutorial.
        if (fcSingleton<fcBattleManager>.Instance.currentStageType == StageType.Training)
        {
            fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_TrainningStageOptionPopup, null, fcE_Canvas_SortOrder.Popup);
        }
        else
        {
            if (_scBattleMenu != null)
            {
                if (_scBattleMenu.IsActiveSelf == false
                    && fcSingleton<fcBattleManager>.Instance.currentStageType != StageType.Tutorial)
                {
                    fcUIUtil.SetActive(_scBattleMenu, true);
                    _scBattleMenu.ShowMenu();
                }
            }
        }
    }

    /// <summary>
    /// Reverses BattleGamePause: it sends the unpause request only when the battle is paused, then
    /// closes the training popup or the battle menu.
    /// </summary>
    public void CloseGamePause()
    {
        if (fcSingleton<fcBattleManager>.Instance.IsPauseStageType() == true
            && fcSingleton<fcBattleManager>.Instance.isBattlePause == true)
        {
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Battle.BattlePauseReq(false);
        }

        if (fcSingleton<fcBattleManager>.Instance.currentStageType == StageType.Training)
        {
            fcSingleton<fcUIManager>.Instance.CloseWindow(fcE_UI_Type.Popup_TrainningStageOptionPopup);
        }
        else
        {
            if (_scBattleMenu != null)
            {
                if (_scBattleMenu.IsActiveSelf == true)
                {
                    _scBattleMenu.CloseMenu();
                    fcUIUtil.SetActive(_scBattleMenu, false);
                }
            }
        }
    }

    /// <summary>
    /// Hides the in-battle chat, stage name, world boss panel, next-hero anchor and outpost
    /// rewards, opens the result panel, and marks the battle finished.
    /// </summary>
    public void ShowResultUI(BattleResult battleResult)
    {
        fcUIUtil.SetActive(_battle_chat_object, false);
        fcUIUtil.SetActive(_stageNameUi, false);
        fcUIUtil.SetActive(_worldBossUi, false);
        fcUIUtil.SetActive(_goNextSpawnHeroAnchor, false);
        fcUIUtil.SetActive(_goOutpostRewardAnchor, false);

        fcShowResultInfo resultinfo = new fcShowResultInfo(battleResult, fcE_BATTLE_RESULT_MENU_TYPE.Show_All);

        // These three stage keys get a result screen that offers only the next stage.
        if (fcSingleton<fcBattleManager>.Instance.SelectStageKey == 10000
            || fcSingleton<fcBattleManager>.Instance.SelectStageKey == 10001
            || fcSingleton<fcBattleManager>.Instance.SelectStageKey == 10002)
        {
            resultinfo._menuType = fcE_BATTLE_RESULT_MENU_TYPE.Show_NextStageOnly;
        }

        fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Panel_Battle_Result, resultinfo, fcE_Canvas_SortOrder.BaseUI);
        _isBattleFinish = true;
    }

    /// <summary>
    /// Closes the result panel and brings back the battle chat when it exists.
    /// </summary>
    public void CloseResultUI()
    {
        fcSingleton<fcUIManager>.Instance.CloseWindow(fcE_UI_Type.Panel_Battle_Result);

        if (_battle_chat_object != null)
        {
            _battle_chat_object.SetActive(true);
        }
    }

    /// <summary>
    /// Resets the battle flags and runs per-stage setup. It then refreshes the next-hero preview,
    /// the timer, the stage name and the player buff row. It runs again for each battle in the same
    /// scene.
    /// </summary>
    public void StartBattle()
    {
        _isStartBattle = true;
        _isBattleFinish = false;
       
        switch(fcSingleton<fcBattleManager>.Instance.currentStageType)
        {
            case StageType.Arena:
                CreateUI_BattleStart();
                break;
            case StageType.WorldBoss:
                // World boss and adventure stages fill the queue from their own decks; other stage
                // types leave it as it was.
                _NextSpawnHeroSetting(HeroDeckType.WorldBoss);
                break;
            case StageType.Adventure:
                _NextSpawnHeroSetting(HeroDeckType.Adventure);
                break;
            case StageType.Outpost:
                {
                    fcUIUtil.SetActive(_goOutpostRewardAnchor, true);

                    // Same skip-step rule as DestroyUI_BattleStart, but with a default of 0
                    // instead of 1.
                    int firstGoalStep = 0;
                    if (fcSingleton<fcPlayerInfo>.Instance.outpostInfo.is_continued)
                    {
                        fcDataInfoOutpost currentOutpostData = fcSingleton<fcDataManager>.Instance.GetOutpostData(fcSingleton<fcPlayerInfo>.Instance.outpostInfo.wday, fcSingleton<fcPlayerInfo>.Instance.outpostInfo.clear_step);
                        if ((currentOutpostData != null) && (currentOutpostData.stageSkipStep > 0))
                        {
                            firstGoalStep = currentOutpostData.stageSkipStep;
                        }
                    }
                    ShowOutpostStep(firstGoalStep, fcSingleton<fcPlayerInfo>.Instance.outpostInfo.is_continued);
                }
                break;
            case StageType.EventDungeon_Normal:
                {
                    fcUIUtil.SetActive(_goEventDungeonAnchor, true);
                    // The event dungeon UI stays hidden until the LoadCompleteBattleRoom message,
                    // and the point display starts at the server value with no animation.
                    SetActiveEventDungeonUI(false);
                    SetEventDungeonPoint(fcSingleton<fcBattleManager>.Instance.battleResultInfo._eventDungeonPoint, 0, false);
                }
                break;
            case StageType.Training:
                {
                    if (_trainningStageIngame != null)
                        _trainningStageIngame.BattleStartInit();

                }
                break;
        }

        if (_goNextSpawnHeroAnchor != null)
        {
            _goNextSpawnHeroAnchor.SetActive(false);
        }

        // Passing true skips the clear effect and its delay, so the next hero shows without the
        // post-wave animation.
        _SetNextSpawnHero(true);

        if(_battleTimerUI != null)
        {
            // The battle time is synced from the server value before the timer is shown.
            fcSingleton<fcBattleManager>.Instance.SetBattleTime(fcSingleton<fcBattleManager>.Instance.serverBattleTime, true);

            _battleTimerUI.ShowTimer();
        }

        if(_stageNameUi != null)
        {
            _stageNameUi.SetData();
        }

        // 버프 아이콘 추가
        _player_abn_buff_rectTransform.Clear();
        _AddPlayerBuffIcon();
    }

    /// <summary>
    /// Takes the next queued hero, or null when the queue is empty. Any running preview coroutine
    /// is stopped first, so two previews never overlap.
    /// </summary>
    void _SetNextSpawnHero(bool startBattle = false)
    {
        HeroInfo heroInfo = (_queNextSpawnHeroInfo.Count > 0) ? _queNextSpawnHeroInfo.Dequeue() : null;

        if (_coPlayNextSpawnHeroEffect != null)
            StopCoroutine(_coPlayNextSpawnHeroEffect);
        _coPlayNextSpawnHeroEffect = StartCoroutine(PlayNextSpawnHeroEffect_Co(heroInfo, startBattle));
    }

    /// <summary>
    /// Shows the anchor only when a hero is waiting. After a cleared wave, it plays the next-hero
    /// effect and waits 0.5 seconds before updating the card. The effect is turned off one second
    /// later.
    /// </summary>
    IEnumerator PlayNextSpawnHeroEffect_Co(HeroInfo heroInfo, bool startBattle)
    {
        _goNextSpawnHeroAnchor.SetActive(heroInfo != null);

        if (startBattle == false)
        {
            #region 전투 클리어 후 Effect
            if(_goNextSpawnHeroEffect == null)
            {
                _goNextSpawnHeroEffect = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.NextSpawnHero, _goNextSpawnEffectAnchor);
                _goNextSpawnHeroEffect.isNonLifeCycleEffect = true;
            }
            _goNextSpawnHeroEffect.SetActiveOff();
            _goNextSpawnHeroEffect.gameObject.SetActive(true);
            yield return new WaitForSeconds(0.5f);
            #endregion
        }

        if (heroInfo != null)
        {
            if (_txtNextSpawnHeroAnchor)
            {
                _txtNextSpawnHeroAnchor.text = fcSingleton<fcGameText>.Instance.GetText("UI_Battle_WaitHero", true);
                // The count adds one for the hero just taken from the queue. With one hero left in
                // the queue, the label shows (2).
                _txtNextSpawnHeroAnchor.text = string.Format("{0}({1})", _txtNextSpawnHeroAnchor.text, _queNextSpawnHeroInfo.Count + 1);
            }

            // The hero card is created once under the anchor and reused for every later hero.
            if (_nextSpawnHeroInfo == null)
            {
                GameObject goHeroInfo_Prefab = fcResourceManager.LoadPrefabAndInstantiate(AssetName.Prefab.HERO_COMMON_INFO);
                if (goHeroInfo_Prefab != null)
                {
                    goHeroInfo_Prefab.transform.SetParent(_goNextSpawnHeroAnchor.transform);
                    goHeroInfo_Prefab.transform.localScale = Vector3.one;
                    goHeroInfo_Prefab.transform.localPosition = Vector3.zero;

                    _nextSpawnHeroInfo = goHeroInfo_Prefab.GetComponent<fcUI_HeroCommonInfo>();
                }
            }
            _nextSpawnHeroInfo.SetData(heroInfo, true, true);
        }

        //Effect 끄기
        if ((_goNextSpawnHeroEffect != null)
            && _goNextSpawnHeroEffect.IsActiveSelf)
        {
            yield return new WaitForSeconds(1.0f);
            _goNextSpawnHeroEffect.SetActiveOff();
        }
    }

    /// <summary>
    /// Only Outpost stages pass the reconnect flag on, to the step widget.
    /// </summary>
    void ReconnectRefreshUI(bool isReconnect)
    {
        switch (fcSingleton<fcBattleManager>.Instance.currentStageType)
        {
            case StageType.Outpost:
                {
                    if(_outpostStep != null)
                    {
                        _outpostStep.isCurrentReconnect = isReconnect;
                    }
                }
                break;
        }
    }
    
    /// <summary>
    /// Handler for the bound mission buff removal event: it finds the player buff whose key equals
    /// _data_int1, removes and destroys it and updates player buff data. The row is re-laid even
    /// when nothing matched.
    /// </summary>
    void _RemovePlayerBuffIcon(fcSyncSendInfo_Basic send_info)
    {
        fcUI_PlayerBuffIcon del = _player_buff_icon.Find(delegate(fcUI_PlayerBuffIcon item)
        {
            return item.p_buff_key == send_info._data_int1;
        });

        if (del != null)
        {
            _player_buff_icon.Remove(del);
            _player_abn_buff_rectTransform.Remove(del.p_rect_transform);
            del.gameObject.transform.SetParent(null);
            GameObject.Destroy(del.gameObject);

            fcSingleton<fcPlayerInfo>.Instance.UpdatePlayerBuff();
        }
        _AbnormalIconSort(_player_abn_buff_rectTransform, _player_buff_position);
    }

    #region fcUIBase Virtual Function
    /// <summary>
    /// Entry point for this panel's UI messages; each sub type reads its own payload field from
    /// ui_info.
    /// </summary>
    protected override void _BindFunction(fcUIMessage_Basic ui_info)
    {
        switch((fcE_Sub_Type)ui_info._sub_type)
        {
            case fcE_Sub_Type.UpdateWaveCount:
                {
                    int _wave_group_index = ui_info._data_int1;

                    // Removes the reported group once; repeated reports of the same index leave
                    // the count unchanged.
                    if (_wave_group_index_list.Contains(_wave_group_index))
                    {
                        _wave_group_index_list.Remove(_wave_group_index);
                    }

                    if (_use_wave_count)
                    {
                        _RefreshWaveCount(_wave_group_index_list.Count, _wave_max);
                    }

                    break;
                }
            case fcE_Sub_Type.SetNextSpawnHero:
                {
                    _SetNextSpawnHero();
                    break;
                }
            case fcE_Sub_Type.RefreshWave:
                {

                    int info_wave_group_index = ui_info._data_int1;
                    //초기값 넘어옴.
                    if (info_wave_group_index == -1)
                    {
                        _wave_group_index_list.Clear();
                        _wave_group_index_list.AddRange(fcSingleton<fcStageManager>.Instance.GetStageEnemyWaveCount());
                        _wave_max = _wave_group_index_list.Count;
                    }

                    if (_use_wave_count)
                    {
                        _RefreshWaveCount(_wave_group_index_list.Count, _wave_max);
                    }
                    break;
                }
            case fcE_Sub_Type.SetNewClearRecord:
                {

                    _new_clear_record = (StageRecordInfo)ui_info._data_object;
                    break;
                }
            case fcE_Sub_Type.ReconnectGame:
                {
                    ReconnectRefreshUI(ui_info._data_bool1);
                    break;
                }
            case fcE_Sub_Type.ActiveSleepMode:
                {
                    // Also zeroes the touch timer, so dimming starts from the idle state after the
                    // button's visibility is re-evaluated.
                    _SetActiveSleepMode();
                    _sleepModeElapsedTime = 0f;
                    break;
                }
            case fcE_Sub_Type.LoadCompleteBattleRoom:
                _LoadComplteBattleRoom();
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Once the battle room has finished loading, the event dungeon UI that StartBattle hid is
    /// shown; other stage types ignore this message.
    /// </summary>
    private void _LoadComplteBattleRoom()
    {
        switch (fcSingleton<fcBattleManager>.Instance.currentStageType)
        {
            case StageType.EventDungeon_Normal:
                {
                    SetActiveEventDungeonUI(true);
                    break;
                }
        }
    }
    #endregion
}

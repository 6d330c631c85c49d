/*
 * Plays the result screen after a time leap: hero level-ups and card gains on the deck slots, a
 * region reward gauge for Normal stages, and a grid of reward items that appear one by one before
 * the confirm button is shown. _OpenUI resets the view through _Init, then fills _lstAnimation
 * with coroutine steps in a fixed order. Update takes one step at a time once _StartAnimation has
 * set _playAnimation, and _RunNextPlay clears _next_play when that step ends so the next can
 * start. Reward steps draw views from the reusable _lstRewardData pool and reveal each one through
 * _EndRewardAnimation. _EndAnimation, queued last, stops the queue, unlocks the reward area and
 * shows the confirm button.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// _OpenUI casts its open parameter to TimeLeapData and reads it straight away, so a TimeLeapData
/// must be passed when this popup is opened.
/// </summary>
public class fcUI_TimeLeapResultPopup : fcUI_PopupBase
{
    #region SerializeField Members

    /// <summary>
    /// Background whose height _Init sets to 1020 when the extra hero row is active and to 845
    /// otherwise.
    /// </summary>
    [SerializeField]
    protected RectTransform _rtBG;
    [SerializeField]
    protected GameObject _goTitle;
    /// <summary>
    /// Title object shown for every stage type except Normal; its text is the stage name.
    /// </summary>
    [SerializeField]
    protected GameObject _goTitle2;
    [SerializeField]
    protected Text _txtTitle;
    [SerializeField]
    protected Text _txtTitle2;
    /// <summary>
    /// Shows the progress of the current region reward band as a percentage with two decimals, or
    /// the completed text once the last reward count is reached.
    /// </summary>
    [SerializeField]
    protected Text _txtMissionGuage;
    /// <summary>
    /// Holds the fraction from 0 to 1 of the current band between two region reward goal points,
    /// capped at 1.
    /// </summary>
    [SerializeField]
    protected Slider _sldMissionGuage;
    /// <summary>
    /// Icon of the next region reward, loaded from REWARD_ICON plus a number; the number is clamped
    /// to the continent's maximum reward count.
    /// </summary>
    [SerializeField]
    protected Image _imgMissionReward;
    [SerializeField]
    protected Text _txtMissionRewardTag;
    /// <summary>
    /// Shown only while the earned reward count is above the completed count. _txtMissionRewardTag
    /// is written whenever that difference is positive, so it must be assigned when this tag is
    /// used.
    /// </summary>
    [SerializeField]
    protected GameObject _goMissionRewardTag;
    /// <summary>
    /// Set active by _Init when the deck has more than five heroes; it also decides whether slots
    /// show a number label or their position object.
    /// </summary>
    [SerializeField]
    protected GameObject _goExtendHero;
    /// <summary>
    /// Raycasts stay blocked while the steps play and are turned on by _EndAnimation, so the reward
    /// items cannot be touched mid-animation.
    /// </summary>
    [SerializeField]
    protected CanvasGroup _rewardCanvasGroup;
    /// <summary>
    /// Scrolled by _NextRewardSlotDelay to bring each new reward into view; its defaultContentSize
    /// is the smallest size the grid is given.
    /// </summary>
    [SerializeField]
    protected fcUI_ScrollRect _scrollRect;
    /// <summary>
    /// Parent of every pooled reward item; its cellSize scales new items and its cell size plus
    /// spacing sets the row height.
    /// </summary>
    [SerializeField]
    protected GridLayoutGroup _grid;
    /// <summary>
    /// Cached in OnAwake and resized after each reveal and again in _EndAnimation.
    /// </summary>
    RectTransform _rtGrid;
    /// <summary>
    /// Its local position is handed to each newly created reward item as the tooltip position.
    /// </summary>
    [SerializeField]
    protected GameObject _goTooltipLayer;
    //Result
    [SerializeField]
    protected CharData[] _lstHeroData = new CharData[10];

    /// <summary>
    /// Hidden by _Init and shown by _EndAnimation, so the popup can only be confirmed after all
    /// steps have played.
    /// </summary>
    [SerializeField]
    protected fcUIButton _btnConfirm;
    #endregion SerializeField Members

    #region Private Members
    /// <summary>
    /// Pool of reward views. Entries are added but never removed; _Init deactivates them all, and
    /// CreateRewardItem reuses the first inactive one before creating a new view.
    /// </summary>
    List<RewardData> _lstRewardData = new List<RewardData>();
    /// <summary>
    /// Steps run first in, first out, so the order in which _OpenUI enqueues them is the order they
    /// play on screen.
    /// </summary>
    Queue<IEnumerator> _lstAnimation = new Queue<IEnumerator>();
    TimeLeapData _timeLeapData;
    /// <summary>
    /// Gate for Update; set by _StartAnimation after a one second delay and cleared by
    /// _EndAnimation.
    /// </summary>
    bool _playAnimation = false;

    /// <summary>
    /// The step now running, or null when Update may take the next one. OnEnable resumes it if the
    /// object was deactivated part way.
    /// </summary>
    IEnumerator _next_play = null;

    /// <summary>
    /// When true, the count-up loops finish within one frame and most of the pauses between rewards
    /// are skipped.
    /// </summary>
    bool _isEnableSkip = false;
    /// <summary>
    /// Progress from 0 to 1 raised by _PlayMissionReward and read every frame by
    /// _UpdateRegionRewardGauge to place the gauge between the old and new point totals.
    /// </summary>
    float _regionRewardPointRate = 0f;
    /// <summary>
    /// Set by _SetRegionRewardGuage when the earned count equals the maximum; it keeps the gauge-up
    /// sound from playing.
    /// </summary>
    bool _isRewardGuageMax = false;

    #endregion Private Members

    #region Properties

    public override fcE_UI_Type p_ui_type { get { return fcE_UI_Type.Popup_TimeLeapResult; } }

    #endregion Properties

    #region Override Methods

    /// <summary>
    /// Sets localized texts, hooks each slot's card-count tween so its scale snaps back when the
    /// tween ends, and caches the grid's RectTransform for later resizing.
    /// </summary>
    protected override void OnAwake()
    {
        if (_btnConfirm) {
            fcUIUtil.SetGameTextToChild(_btnConfirm.gameObject, "Text", "UI_SYSTEM_Confirm");
            _btnConfirm.onClick.AddListener(_CloseWindow);
        }

        fcUIUtil.SetGameTextToChild(gameObject, "MyDeckDesc", "UI_StageInfoPopup_HeroDeck");
        fcUIUtil.SetGameTextToChild(gameObject, "MyRewardDesc", "UI_Result_Reward");

        for (int i = 0; i < _lstHeroData.Length; i++) {
            if (_lstHeroData[i] != null) {
                if (_lstHeroData[i]._tweenCardCount) {
                    // The copy gives each callback its own slot index; capturing the loop variable
                    // would leave every callback with the final value of i.
                    int index = i;
                    _lstHeroData[i]._tweenCardCount.AddEndEventCallback(() => {
                        _ResetScaleSize(index);
                    });
                }
            }
        }
        if (_grid) {
            _rtGrid = _grid.GetComponent<RectTransform>();
        }

        // Clears the base popup's open sound name for this popup.
        soundNameOpen = string.Empty;
    }

    /// <summary>
    /// Called from the tween end callbacks hooked in OnAwake; puts the card-count object back to
    /// the tween's target scale. An index past the array length is ignored.
    /// </summary>
    void _ResetScaleSize(int index)
    {
        if (_lstHeroData.Length > index) {
            if (_lstHeroData[index]._tweenCardCount) {
                _lstHeroData[index]._tweenCardCount.transform.localScale =_lstHeroData[index]._tweenCardCount._targetValue;
            }
        }
    }

    /// <summary>
    /// Builds the whole playback. The iterator methods only create their coroutines here; their
    /// bodies, including each FindAll on the content reward list, run when Update dequeues them, so
    /// every step sees the state left by the steps before it.
    /// </summary>
    protected override void _OpenUI(object param = null)
    {
        base._OpenUI(param);
        _timeLeapData = param as TimeLeapData;
        _Init();

        fcContentRewardInfo content_reward_info = null;
        // One shared reward list for the UseTimeLeap content; every reward step below reads from
        // this same object.
        fcSingleton<fcUIManager>.Instance.GetContentsRewardInfoList(ContentsRewardType.UseTimeLeap, out content_reward_info);
        // Started before the queue is filled, but it waits one second before enabling Update, so
        // all steps are in the queue before the first one is taken.
        StartCoroutine(_StartAnimation());

        // Only Normal stages get the region reward gauge step, matching the gauge setup done in
        // _Init.
        if (_timeLeapData._stageData._stageType == StageType.Normal) {
            _AddPlayList(_PlayMissionReward());
        }

        _AddPlayList(_PlayHero());
        _AddPlayList(_PlayEventReward(content_reward_info));
        _AddPlayList(_PlayRewardGold(content_reward_info));
        _AddPlayList(_PlayRewardTalentPoint(content_reward_info));

        // The experience steps go between talent points and hero rewards. Their amounts are passed
        // as arguments, so they are read before ResetAddHeroExp clears them in the battle result.
        _AddResultPlayFuncByHeroExp();
        _AddPlayList(_PlayRewardHero(content_reward_info));
        _AddPlayList(_PlayRewardItem(content_reward_info));
        _AddPlayList(_PlayRewardJewel(content_reward_info));
        _AddPlayList(_PlayRewardEquip(content_reward_info));

        _AddPlayList(_PlayRewardStamina(content_reward_info));
        // Must stay last: it stops Update from taking more steps and shows the confirm button.
        _AddPlayList(_EndAnimation());

        // fcE_UI_Type.Count and a sub type of -1 mean no other window needs a refresh; both must
        // be set for the message to be sent.
        if (_timeLeapData._refresh_ui_type != fcE_UI_Type.Count && _timeLeapData._refresh_ui_sub_type != -1) {
            fcUIManager.SendUIMessage(_timeLeapData._refresh_ui_type, _timeLeapData._refresh_ui_sub_type, _timeLeapData._stageData._key);
        }
    }

    #endregion Override Methods

    #region Member Methods

    /// <summary>
    /// Returns the popup to its starting state for this opening. It is called before
    /// _StartAnimation is started, so StopAllCoroutines here stops only coroutines left from an
    /// earlier opening.
    /// </summary>
    void _Init()
    {
        HeroInfo[] deck_hero_info = null;
        fcSingleton<fcPlayerInfo>.Instance.GetHeroDeckByStageTypeAndDeckIndex(_timeLeapData._stageData._stageType, _timeLeapData._deckIndex, out deck_hero_info);

        // More than five deck heroes turn on the extra row; for example a six-hero deck gives the
        // taller 1020 background.
        fcUIUtil.SetActive(_goExtendHero, (deck_hero_info != null && deck_hero_info.Length > 5));
        if (_rtBG && _goExtendHero) {
            _rtBG.sizeDelta = new Vector2(_rtBG.sizeDelta.x, _goExtendHero.activeSelf ? 1020f : 845f);
        }

        if (_rewardCanvasGroup) {
            _rewardCanvasGroup.blocksRaycasts = false;
        }
        _regionRewardPointRate = 0f;

        fcUIUtil.SetActive(_btnConfirm, false);

        fcUIUtil.SetActive(_goMissionRewardTag, false);

        // Together with clearing the queue and _next_play, this drops any step left from a
        // previous opening so it cannot run against the new data.
        StopAllCoroutines();
        _isRewardGuageMax = false;
        _next_play = null;
        _playAnimation = false;
        _next_play = null;
        _lstAnimation.Clear();

        string temp_title = string.Empty;
        if (_timeLeapData._stageData._stageType == StageType.Normal) {
            // The region is taken from the battle manager's selected stage, not from
            // _timeLeapData.
            fcDataInfoStage stageData = fcSingleton<fcBattleManager>.Instance.selectStageData;
            fcDataInfoStageRegion regionData = fcSingleton<fcDataManager>.Instance.GetStageRegionData(stageData._continentGroupKey, stageData._regionGroupKey);
            if (regionData != null) {
                fcGameText.SetText("UI_BATTLE_RESULT_REGIONREWARD_DESC");
                fcGameText.Replace("{Region}", regionData._name);
                temp_title = fcGameText.p_temp_text;
            } else {
                // Without region data the Normal title is left empty.
                temp_title = string.Empty;
            }

            if (_txtTitle) {
                _txtTitle.text = temp_title;
            }
        } else {
            temp_title = _timeLeapData._stageData._stageName;
            if (_txtTitle2) {
                _txtTitle2.text = temp_title;
            }
        }

        fcUIUtil.SetActive(_goTitle, (_timeLeapData._stageData._stageType == StageType.Normal));
        fcUIUtil.SetActive(_goTitle2, (_timeLeapData._stageData._stageType != StageType.Normal));
       // Fills the hero slots before the gauge and reset loop below; _PlayHero later reads the
       // hero info views created here.
       _SetHero();

        // Draws the starting gauge so the first frame shows the pre-animation values before
        // _PlayMissionReward starts.
        if (_timeLeapData._stageData._stageType == StageType.Normal) {
            _SetRegionRewardGuage();
        }

        // Clears what a previous opening left on each slot: card count text back to +0, level-up
        // effects hidden, card-count scale reset and slot labels numbered from 1.
        for (int i = 0; i < _lstHeroData.Length; i++) {
            if (_lstHeroData[i] != null) {
                if (_lstHeroData[i]._txtReceiveCardCount) {
                    _lstHeroData[i]._txtReceiveCardCount.text = "+0";
                }
                fcUIUtil.SetActive(_lstHeroData[i]._goLevelUpEffect, false);
                fcUIUtil.SetActive(_lstHeroData[i]._goLevelUpEffect2, false);
                fcUIUtil.SetActive(_lstHeroData[i]._goCardLevelUpEffect, false);
                if (_lstHeroData[i]._tweenCardCount) {
                    _lstHeroData[i]._tweenCardCount.transform.localScale = _lstHeroData[i]._tweenCardCount._targetValue;
                }
                if (_lstHeroData[i]._txtSlot) {
                    _lstHeroData[i]._txtSlot.text = (i + 1).ToString();
                }
            }
        }

        // Hides every pooled reward view so CreateRewardItem finds them inactive and reuses them.
        for (int i = 0; i < _lstRewardData.Count; i++) {
            _lstRewardData[i].Activefalse();
        }
    }

    void Update()
    {
        if (_playAnimation) {
            // Each step runs as a coroutine, so what it yields (waits, nested coroutines) is
            // honoured; the next queued step is picked up on the frame after it ends.
            if (_next_play == null) {
                if (_lstAnimation.Count > 0) {
                    // Stored before it is started so OnEnable can resume this same step if the
                    // popup is deactivated while it runs.
                    _next_play = _lstAnimation.Dequeue();
                    StartCoroutine(_RunNextPlay(_next_play));
                }
            }
        }
    }

    void OnEnable()
    {
        // A deactivation stops the running step's coroutine; the step goes on where it stopped.
        if (_next_play != null) {
            StartCoroutine(_RunNextPlay(_next_play));
        }
    }

    /// <summary>
    /// Runs one step to its end. It clears _next_play only while it still points to this step, so a
    /// wrapper that finishes later cannot clear a newer step.
    /// </summary>
    IEnumerator _RunNextPlay(IEnumerator play)
    {
        yield return StartCoroutine(play);
        if (_next_play == play) {
            _next_play = null;
        }
    }

    void _AddPlayList(IEnumerator next_func)
    {
        _lstAnimation.Enqueue(next_func);
    }

    /// <summary>
    /// Fills each active slot from the battle result: the hero number at the slot's index is looked
    /// up in player info, and a hero info view is created once per slot and kept in CharData for
    /// later openings. Returns with nothing set if the deck cannot be found.
    /// </summary>
    void _SetHero()
    {
        HeroInfo[] deck_hero_info = null;
        fcSingleton<fcPlayerInfo>.Instance.GetHeroDeckByStageTypeAndDeckIndex(_timeLeapData._stageData._stageType, _timeLeapData._deckIndex, out deck_hero_info);

        if (deck_hero_info == null) {
            return;
        }

        for (int i = 0; i < _lstHeroData.Length; i++) {
            if (_lstHeroData[i]._goHeroSlot == null) {
                continue;
            }

            // Slots hidden in the hierarchy, such as the extra row when the deck has five heroes
            // or fewer, are skipped.
            if (!_lstHeroData[i]._goHeroSlot.activeInHierarchy) {
                continue;
            }

            HeroInfo hero_info = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfo(fcSingleton<fcBattleManager>.Instance.battleResultInfo.battleHeroNo[i]);

            if (hero_info != null) {
                fcUI_HeroCommonInfo heroInfoUI = null;

                if (_lstHeroData[i]._heroInfo != null) {
                    heroInfoUI = _lstHeroData[i]._heroInfo;
                } else {
                    // Created only on the first opening that needs it; later openings reuse
                    // _heroInfo and just call SetData again.
                    GameObject goHeroInfo = fcResourceManager.LoadPrefabAndInstantiate(AssetName.Prefab.HERO_COMMON_INFO);
                    if (goHeroInfo != null) {
                        goHeroInfo.transform.SetParent(_lstHeroData[i]._goHeroSlot.transform);
                        goHeroInfo.transform.localScale = Vector3.one;
                        goHeroInfo.transform.localPosition = Vector3.zero;
                        heroInfoUI = goHeroInfo.GetComponent<fcUI_HeroCommonInfo>();
                        _lstHeroData[i]._heroInfo = heroInfoUI;
                    }
                    // Moved to the end of the slot's children so the card count draws above the
                    // newly added hero info view.
                    if (_lstHeroData[i]._goCardCount) {
                        _lstHeroData[i]._goCardCount.transform.SetAsLastSibling();
                    }
                }

                if (heroInfoUI != null) {
                    heroInfoUI.SetData(hero_info, isChechHaveMark : false, isUnLock : false, isSetLevelText : false, isSetLevel : true);
                }
            }

            // The extended layout shows numbered slot labels; the standard layout shows the slot
            // position objects instead.
            if (_goExtendHero) {
                fcUIUtil.SetActive(_lstHeroData[i]._txtSlot, _goExtendHero.activeSelf);
                fcUIUtil.SetActive(_lstHeroData[i]._goSlotPos, !_goExtendHero.activeSelf);
            } else {
                fcUIUtil.SetActive(_lstHeroData[i]._txtSlot, false);
                fcUIUtil.SetActive(_lstHeroData[i]._goSlotPos, true);
            }

            // A slot with no hero in the battle result keeps its view hidden; the card count stays
            // hidden until _PlayHero decides to show it.
            fcUIUtil.SetActive(_lstHeroData[i]._heroInfo, hero_info != null);
            fcUIUtil.SetActive(_lstHeroData[i]._goCardCount, false);
        }
    }

    /// <summary>
    /// The one second pause lets the popup's opening settle before any step is played.
    /// </summary>
    IEnumerator _StartAnimation()
    {
        yield return new WaitForSeconds(1.0f);

        _playAnimation = true;

        yield return null;
    }

    /// <summary>
    /// Runs the gauge coroutine alongside this step and drives it by raising _regionRewardPointRate
    /// from 0 to 1 at 1.5 per second, about 0.67 seconds; at 60 frames per second that is about 40
    /// frames of 0.025. The step ends once the rate reaches 1.
    /// </summary>
    IEnumerator _PlayMissionReward()
    {
        // Started before this step yields; it runs until its first yield at once and sets the rate
        // to 0 before the loop below raises it.
        StartCoroutine("_UpdateRegionRewardGauge");
        yield return null;

        RegionRewardInfo region_reward_info = fcSingleton<fcPlayerInfo>.Instance.GetRegionReward(
            fcSingleton<fcBattleManager>.Instance.selectStageData._continentGroupKey,
            fcSingleton<fcBattleManager>.Instance.selectStageData._regionGroupKey);

        if (region_reward_info != null) {
            int next_level = region_reward_info._complete_cnt + 1;
            float goal_point = fcSingleton<fcDataManager>.Instance._other_data.GetRegionRewardGoalPoint(next_level);
            // With no goal for the next level there is nothing to fill, so the rate is not raised
            // and the step ends at once.
            if (goal_point > 0) {
                while (_regionRewardPointRate < 1f) {
                    _regionRewardPointRate = Mathf.Clamp(_regionRewardPointRate + Time.deltaTime * 1.5f, 0f, 1f);
                    yield return null;
                }
            }
        }
        yield return null;
    }

    /// <summary>
    /// Draws the gauge at the battle result point without animation. The completed count for the
    /// point picks a band between two goal points. For example, goals of 100 and 300 with a point
    /// of 200 give 100 of 200, so the slider shows 0.5 and the text 50.00.
    /// </summary>
    void _SetRegionRewardGuage()
    {
        RegionRewardInfo region_reward_info = fcSingleton<fcPlayerInfo>.Instance.GetRegionReward(
            fcSingleton<fcBattleManager>.Instance.selectStageData._continentGroupKey,
            fcSingleton<fcBattleManager>.Instance.selectStageData._regionGroupKey);

        int point = fcSingleton<fcBattleManager>.Instance.battleResultInfo._regionRewardPoint;
        int nRegionRewardCount = fcSingleton<fcDataManager>.Instance._other_data.GetRegionRewardCompleteCountFromPoint(point);
        float goalpoint = fcUIUtil.GetRegionRewardGoalPoint(fcSingleton<fcBattleManager>.Instance.p_select_continent, nRegionRewardCount);
        float beforegoalpoint = fcUIUtil.GetRegionRewardGoalPoint(fcSingleton<fcBattleManager>.Instance.p_select_continent, nRegionRewardCount - 1);
        float adddisstance = goalpoint - beforegoalpoint;
        float playerPoint = point - beforegoalpoint;
        float curPoint = Mathf.Min((float)playerPoint / (float)adddisstance, 1.0f);

        fcGameText.SetText("UI_RegionReward_Clear_Percent");
        fcGameText.Replace("{Value}", (curPoint * 100f).ToString("f2"));
        if (_txtMissionGuage) {
            _txtMissionGuage.text = fcGameText.p_temp_text;
        }
        if (_sldMissionGuage) {
            _sldMissionGuage.value = curPoint;
        }

        // Rewards earned beyond those already completed; with no region info the difference is 0
        // and the tag stays hidden.
        int result = region_reward_info != null ? nRegionRewardCount - region_reward_info._complete_cnt : 0;
        fcUIUtil.SetActive(_goMissionRewardTag, result > 0);
        if (result > 0) {
            _txtMissionRewardTag.text = result.ToString();
        }

        int nMaxRegionRewardCount = fcUIUtil.GetRegionRewardMaxCount(fcSingleton<fcBattleManager>.Instance.selectStageData._continentGroupKey);
        if (_imgMissionReward != null) {
            // The icon shows the next reward, so the index is one past the earned count; with a
            // maximum of 5 and 5 earned, 6 is clamped back to 5.
            int nIndex = nRegionRewardCount + 1;
            if (nIndex > nMaxRegionRewardCount) { nIndex = nMaxRegionRewardCount; }
            string strPath = AssetName.Ui_Main.REGION_REWARD_ICON + nIndex.ToString();
            _imgMissionReward.sprite = fcResourceManager.Load<Sprite>(strPath);
        }

        float goal_point = region_reward_info != null ? fcUIUtil.GetRegionRewardGoalPoint(fcSingleton<fcBattleManager>.Instance.p_select_continent, region_reward_info._complete_cnt) : 0f;
        // The icon is hidden when the completed count has no goal point, or when no region info
        // exists.
        fcUIUtil.SetActive(_imgMissionReward, goal_point > 0);

        _isRewardGuageMax = (nRegionRewardCount == nMaxRegionRewardCount);
        if (_isRewardGuageMax && _txtMissionGuage) {
            _txtMissionGuage.text = fcSingleton<fcGameText>.Instance.GetText("UI_RegionReward_Completed");
        }
    }

    /// <summary>
    /// Animates the gauge from the battle result point toward the player's current region point as
    /// _regionRewardPointRate goes from 0 to 1. Only Normal and Adventure stages are handled. With
    /// a positive goal point it redraws every frame for as long as it runs; otherwise it draws a
    /// final state and stops.
    /// </summary>
    IEnumerator _UpdateRegionRewardGauge()
    {
        if (fcSingleton<fcBattleManager>.Instance.selectStageData._stageType != StageType.Normal
            && fcSingleton<fcBattleManager>.Instance.selectStageData._stageType != StageType.Adventure) {
            yield break;
        }

        int icon_index = 0;
        RegionRewardInfo region_reward_info = fcSingleton<fcPlayerInfo>.Instance.GetRegionReward(
            fcSingleton<fcBattleManager>.Instance.selectStageData._continentGroupKey,
            fcSingleton<fcBattleManager>.Instance.selectStageData._regionGroupKey);
        // Reset here so the ramp in _PlayMissionReward begins from the battle result point.
        _regionRewardPointRate = 0f;

        // 게이지 올라가는 플레이가 있을 때만 플레이 사운드
        if (!_isRewardGuageMax) {
            fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.RESULT_TIMELEAP_GUAGEUP, true);
        }

        float goal_point = region_reward_info != null ? fcUIUtil.GetRegionRewardGoalPoint(fcSingleton<fcBattleManager>.Instance.selectStageData._continentGroupKey, region_reward_info._complete_cnt) : 0f;
        while (true) {
            if (region_reward_info != null) {
                bool breaked = false;
                if (goal_point > 0) {
                    // The difference between the current total and the battle result point. For
                    // example 200 and 350 give 150, so at a rate of 0.5 the shown point is 275.
                    float playerPoint = region_reward_info._point - fcSingleton<fcBattleManager>.Instance.battleResultInfo._regionRewardPoint;

                    float addPoint = fcSingleton<fcBattleManager>.Instance.battleResultInfo._regionRewardPoint;
                    addPoint += (playerPoint) * _regionRewardPointRate;

                    // The point is truncated to an int before the completed count is looked up, so
                    // fractional progress never moves the gauge into the next band early.
                    int nRegionRewardCount = fcSingleton<fcDataManager>.Instance._other_data.GetRegionRewardCompleteCountFromPoint((int)addPoint);
                    float goalpoint = fcUIUtil.GetRegionRewardGoalPoint(fcSingleton<fcBattleManager>.Instance.p_select_continent, nRegionRewardCount);
                    float beforegoalpoint = fcUIUtil.GetRegionRewardGoalPoint(fcSingleton<fcBattleManager>.Instance.p_select_continent, nRegionRewardCount - 1);
                    float adddisstance = goalpoint - beforegoalpoint;
                    playerPoint = addPoint - beforegoalpoint;
                    float curPoint = Mathf.Min((float)playerPoint / (float)adddisstance, 1.0f);

                    fcGameText.SetText("UI_RegionReward_Clear_Percent");
                    fcGameText.Replace("{Value}", (curPoint * 100f).ToString("f2"));
                    if (_txtMissionGuage) {
                        _txtMissionGuage.text = fcGameText.p_temp_text;
                    }
                    if (_sldMissionGuage) {
                        _sldMissionGuage.value = curPoint;
                    }
                    int result = nRegionRewardCount - region_reward_info._complete_cnt;
                    fcUIUtil.SetActive(_goMissionRewardTag, result > 0);
                    if (result > 0) {
                        _txtMissionRewardTag.text = result.ToString();
                    }
                    int nMaxRegionRewardCount = fcUIUtil.GetRegionRewardMaxCount(fcSingleton<fcBattleManager>.Instance.selectStageData._continentGroupKey);
                    if (_imgMissionReward != null) {
                        int nIndex = nRegionRewardCount + 1;
                        if (nIndex > nMaxRegionRewardCount) { nIndex = nMaxRegionRewardCount; }
                        // Walks the index down until a sprite loads and keeps it in icon_index, so
                        // the sprite is reloaded only when the target index changes. The walk
                        // stops at the cached index or at 0 if no lower sprite loads.
                        while (icon_index != nIndex) {
                            string strPath = AssetName.Ui_Main.REGION_REWARD_ICON + nIndex.ToString();
                            Sprite image = fcResourceManager.Load<Sprite>(strPath);
                            if (image != null) {
                                _imgMissionReward.sprite = image;
                                icon_index = nIndex;
                                break;
                            }
                            nIndex--;
                        }
                    }
                    if (nRegionRewardCount == nMaxRegionRewardCount && _txtMissionGuage) {
                        _txtMissionGuage.text = fcSingleton<fcGameText>.Instance.GetText("UI_RegionReward_Completed");
                    }
                } else {
                    if (_txtMissionGuage) {
                        _txtMissionGuage.text = fcSingleton<fcGameText>.Instance.GetText("UI_RegionReward_Completed");
                    }
                    if (_sldMissionGuage) {
                        _sldMissionGuage.value = 0f;
                    }
                    fcUIUtil.SetActive(_goMissionRewardTag, false);
                    breaked = true;
                }

                if (breaked) {
                    yield break;
                }
            } else {
                if (_sldMissionGuage) {
                    _sldMissionGuage.value = 0f;
                }

                fcUIUtil.SetActive(_txtMissionGuage, false);
                fcUIUtil.SetActive(_goMissionRewardTag, false);
                if (_txtTitle != null) {
                    _txtTitle.text = string.Empty;
                }
                yield break;
            }

            yield return null;
        }
    }

    /// <summary>
    /// Goes through the slots in order, pausing 0.3 seconds on each visible hero. A level-up adds
    /// both level-up effects and 0.1 seconds; a card gain adds its effect, the +n text, the scale
    /// tween and 0.2 seconds. Three heroes with one of each take 0.1 + 0.9 + 0.2 + 0.2 = 1.4
    /// seconds.
    /// </summary>
    IEnumerator _PlayHero()
    {
        bool isPlayLevelUpSound = false;

        // 레벨업 캐릭터 이펙트 추가 및 카드성장 카운트 표기
        for (int i = 0; i < _lstHeroData.Length; i++) {
            if (_lstHeroData[i]._heroInfo != null && _lstHeroData[i]._heroInfo.IsActiveSelf) {
                if (fcSingleton<fcBattleManager>.Instance.battleResultInfo.isHeroLevelUp[i]) {
                    if (_lstHeroData[i]._goLevelUpEffect == null) {
                        // Effects are created once per slot and kept in CharData; later openings
                        // only switch them on again.
                        _lstHeroData[i]._goLevelUpEffect = CreateLevelUpEffect(_lstHeroData[i]._goLevelUpAnchor);
                    }
                    if (_lstHeroData[i]._goLevelUpEffect2 == null) {
                        _lstHeroData[i]._goLevelUpEffect2 = CreateLevelUpEffect2(_lstHeroData[i]._goLevelUpAnchor);
                    }
                    fcUIUtil.SetActive(_lstHeroData[i]._goLevelUpEffect, true);
                    fcUIUtil.SetActive(_lstHeroData[i]._goLevelUpEffect2, true);

                    // The level-up sound plays once per step, however many heroes level up.
                    if (!isPlayLevelUpSound) {
                        fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.RESULT_TIMELEAP_LEVELUP, true);
                    }
                    isPlayLevelUpSound = true;

                    yield return new WaitForSeconds(0.1f);
                }
                yield return new WaitForSeconds(0.3f);

                // The hero data here is what _SetHero loaded when the popup opened, compared with
                // the card level the hero had at battle start; for example 7 against 5 shows +2.
                int cardCount = _lstHeroData[i]._heroInfo.heroInfo.card_level - fcSingleton<fcBattleManager>.Instance.battleResultInfo.battleStartHeroCardLevel[i];
                fcUIUtil.SetActive(_lstHeroData[i]._goCardCount, (cardCount > 0));
                if (cardCount > 0) {
                    fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.TimeLeap_CardLevelUp, true);
                    if (_lstHeroData[i]._goCardLevelUpEffect == null) {
                        _lstHeroData[i]._goCardLevelUpEffect = CreateCardLevelUpEffect(_lstHeroData[i]._goCardCount);
                    }
                    fcUIUtil.SetActive(_lstHeroData[i]._goCardLevelUpEffect, true);

                    if (_lstHeroData[i]._txtReceiveCardCount) {
                        _lstHeroData[i]._txtReceiveCardCount.text = string.Format("+{0}", cardCount);
                    }
                    _PlayCardCountScaleAnimation(i);

                    // Reloads the hero from player info so the slot view shows the values after
                    // the gains.
                    HeroInfo hero_info = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfo(_lstHeroData[i]._heroInfo.heroInfo.hero_no);
                    _lstHeroData[i]._heroInfo.SetData(hero_info, isChechHaveMark : false, isUnLock : false, isSetLevelText : false, isSetLevel : true);
                    yield return new WaitForSeconds(0.2f);
                }
            }
        }

        yield return new WaitForSeconds(0.2f);
    }

    /// <summary>
    /// Shows the event rewards taken from the shared content reward object, one pooled item per
    /// reward with a positive count. Unique heroes, items and equipment and special jewels get the
    /// unique effect; gold, carat and normal stamina also send their fly effects after the reveal.
    /// Each reward ends with a 0.2 second pause and its reason animation.
    /// </summary>
    IEnumerator _PlayEventReward(fcContentRewardInfo content_reward)
    {
        // 이벤트 보상 표시는 반드시 제일 처음에 들어가야합니다.
        // content_reward 리스트에서도 0번째에 위치해야합니다.
        List<fcUI_RewardInfo> reward_info_list = content_reward.GetEventRewardAndRemoveList();

        // No event rewards means the step ends at once and the next queued step follows.
        if (reward_info_list == null) {
            yield break;
        }

        for (int i = 0; i < reward_info_list.Count; i++) {
            fcUI_RewardInfo rewardInfo = reward_info_list[i];

            if (rewardInfo == null) {
                continue;
            }

            int value = rewardInfo.p_add_count;

            if (value <= 0) {
                continue;
            }

            // Reward types not listed in the switch still take a pooled view, but skip the reveal
            // animation.
            RewardData rewardData = CreateRewardItem(_grid.gameObject, _grid.cellSize);

            fcUI_RewardCommonItem itemDragInfo = rewardData._rewardCommonInfo;
            switch (reward_info_list[i].rewardType) {
                case fcUI_Define.UI_RewardListPopup.RewardType.Gold:
                    itemDragInfo.SetData_Common(fcE_REWARD_TYPE.Gold, value, rewardInfo.p_reward_reason);
                    yield return StartCoroutine(_EndRewardAnimation(_rtGrid, rewardData));
                    fcSingleton<fcUIManager>.Instance.AddPlayerGoldEffect(value, itemDragInfo.transform.position, 3);
                    break;
                case fcUI_Define.UI_RewardListPopup.RewardType.Carat:
                    itemDragInfo.SetData_Common(fcE_REWARD_TYPE.Carat, value, rewardInfo.p_reward_reason);
                    yield return StartCoroutine(_EndRewardAnimation(_rtGrid, rewardData));
                    fcSingleton<fcUIManager>.Instance.AddPlayerCaratEffect(value, itemDragInfo.transform.position, 3);
                    break;
                case fcUI_Define.UI_RewardListPopup.RewardType.TalentPoint:
                    itemDragInfo.SetData_Common(fcE_REWARD_TYPE.Player_Point, value, rewardInfo.p_reward_reason);
                    yield return StartCoroutine(_EndRewardAnimation(_rtGrid, rewardData));
                    break;
                case fcUI_Define.UI_RewardListPopup.RewardType.Hero:
                    HeroInfo hero_info = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfo(rewardInfo.p_serial_no);
                    itemDragInfo.SetData_SerialNo(fcE_REWARD_TYPE.Hero_Key, rewardInfo.p_serial_no, value, rewardInfo.p_reward_reason);
                    // The hero is looked up by serial number only to choose the unique effect from
                    // its rarity.
                    yield return StartCoroutine(_EndRewardAnimation(_rtGrid, rewardData, (fcSingleton<fcDataManager>.Instance.GetHeroRarity(hero_info.hero_key) == HERO_RARITY_TYPE.Unique)));
                    break;
                case fcUI_Define.UI_RewardListPopup.RewardType.Item:
                    ItemInfo item_info = fcSingleton<fcPlayerInfo>.Instance.GetItemInfo(rewardInfo.p_serial_no);
                    fcDataInfoItem itemData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>((int)item_info._key, fcE_DATAINFO_TYPE.Item);
                    itemDragInfo.SetData_SerialNo(fcE_REWARD_TYPE.Item_Key, rewardInfo.p_serial_no, value, rewardInfo.p_reward_reason);
                    yield return StartCoroutine(_EndRewardAnimation(_rtGrid, rewardData, (itemData._itemRarity == ITEM_RARITY_TYPE.Unique)));
                    break;
                case fcUI_Define.UI_RewardListPopup.RewardType.Jewel:
                    fcJewelInfo jewelinfo = fcSingleton<fcPlayerInfo>.Instance.GetJewelInfo(rewardInfo.p_serial_no);
                    itemDragInfo.SetData_SerialNo(fcE_REWARD_TYPE.Jewel_Key, rewardInfo.p_serial_no, value, rewardInfo.p_reward_reason);
                    yield return StartCoroutine(_EndRewardAnimation(_rtGrid, rewardData, jewelinfo.p_isGetSpecial));
                    break;
                case fcUI_Define.UI_RewardListPopup.RewardType.Equipment:
                    EquipmentInfo equipment_info = fcSingleton<fcPlayerInfo>.Instance.GetEquipmentInfo(rewardInfo.p_serial_no);
                    itemDragInfo.SetData_SerialNo(fcE_REWARD_TYPE.Equipment_Key, rewardInfo.p_serial_no, value, rewardInfo.p_reward_reason);
                    yield return StartCoroutine(_EndRewardAnimation(_rtGrid, rewardData, (fcSingleton<fcDataManager>.Instance.GetEquipmentRarity(equipment_info.key) == ITEM_RARITY_TYPE.Unique)));
                    break;
                case fcUI_Define.UI_RewardListPopup.RewardType.NormalStamina:
                case fcUI_Define.UI_RewardListPopup.RewardType.AdventureStamina:
                    // Both stamina kinds map through ConvertRewardListTypeToRewardType, but only
                    // normal stamina sends the stamina fly effect.
                    itemDragInfo.SetData_Common(fcUIUtil.ConvertRewardListTypeToRewardType(rewardInfo.rewardType), value, rewardInfo.p_reward_reason);
                    yield return StartCoroutine(_EndRewardAnimation(_rtGrid, rewardData));
                    if (rewardInfo.rewardType == fcUI_Define.UI_RewardListPopup.RewardType.NormalStamina) {
                        fcSingleton<fcUIManager>.Instance.AddPlayerStaminaEffect(value, itemDragInfo.transform.position, 5);
                    }
                    break;
                case fcUI_Define.UI_RewardListPopup.RewardType.GuildPoint:
                    itemDragInfo.SetData_Common(fcUIUtil.ConvertRewardListTypeToRewardType(rewardInfo.rewardType), value, rewardInfo.p_reward_reason);
                    yield return StartCoroutine(_EndRewardAnimation(_rtGrid, rewardData));
                    break;
            }
            
            yield return new WaitForSeconds(0.2f);
            itemDragInfo.ShowRewardReasonAni();
        }
    }

    /// <summary>
    /// Shows each gold reward with a positive amount as its own item, counting up from 0 after the
    /// reveal, then sends the gold fly effect and plays the reason animation with a 0.5 second
    /// pause.
    /// </summary>
    protected IEnumerator _PlayRewardGold(fcContentRewardInfo content_reward_info)
    {
        List<fcUI_RewardInfo> gold_list = content_reward_info._reward_info_list.FindAll((item) => {
            return (item.rewardType == fcUI_Define.UI_RewardListPopup.RewardType.Gold);
        });

        if (gold_list == null) {
            yield break;
        }

        for (int i = 0; i < gold_list.Count; i++) {
            if (gold_list[i] == null) {
                continue;
            }

            int gold = gold_list[i].p_add_count;
            if (gold <= 0) {
                continue;
            }

            RewardData rewardData = CreateRewardItem(_grid.gameObject, _grid.cellSize);

            fcUI_RewardCommonItem itemDragInfo = rewardData._rewardCommonInfo;

            // 보상 획득 타입 과 수량을 입력해준다.
            itemDragInfo.SetData_Common(fcE_REWARD_TYPE.Gold, 0, gold_list[i].p_reward_reason);
            yield return StartCoroutine(_EndRewardAnimation(_rtGrid, rewardData));

            int value = 0;
            float addRate = 1.0f;

            // The step grows by 0.2 times the total per second and the amount is added each frame.
            // With 1000 at 60 frames per second the step rises by about 3.3 a frame and the total
            // is reached in about 24 frames; because the growth scales with the total, large
            // amounts take about the same time. An amount of 1 needs one frame.
            while (value < gold) {
                addRate = Mathf.Clamp((addRate + Time.deltaTime * 0.2f * gold), 1.0f, gold);
                value += (int)addRate;
                if (value > gold) {
                    value = gold;
                }

                itemDragInfo.SetAmountText(value, NumberConvertType.Big);
                if (!_isEnableSkip) {
                    yield return null;
                }
            }
            fcSingleton<fcUIManager>.Instance.AddPlayerGoldEffect(gold, itemDragInfo.transform.position, 3);
            itemDragInfo.ShowRewardReasonAni();
            if (!_isEnableSkip) {
                yield return new WaitForSeconds(0.5f);
            }
        }
    }

    /// <summary>
    /// Same count-up as the gold step for talent point rewards, without a fly effect or reason
    /// animation.
    /// </summary>
    protected IEnumerator _PlayRewardTalentPoint(fcContentRewardInfo content_reward_info)
    {
        List<fcUI_RewardInfo> gold_list = content_reward_info._reward_info_list.FindAll((item) => {
            return (item.rewardType == fcUI_Define.UI_RewardListPopup.RewardType.TalentPoint);
        });

        if (gold_list == null) {
            yield break;
        }

        for (int i = 0; i < gold_list.Count; i++) {
            if (gold_list[i] == null) {
                continue;
            }

            int gold = gold_list[i].p_add_count;
            if (gold <= 0) {
                continue;
            }

            RewardData rewardData = CreateRewardItem(_grid.gameObject, _grid.cellSize);

            fcUI_RewardCommonItem itemDragInfo = rewardData._rewardCommonInfo;

            // 보상 획득 타입 과 수량을 입력해준다.
            itemDragInfo.SetData_Common(fcE_REWARD_TYPE.Player_Point, 0, gold_list[i].p_reward_reason);
            yield return StartCoroutine(_EndRewardAnimation(_rtGrid, rewardData));

            int value = 0;
            float addRate = 1.0f;

            while (value < gold) {
                addRate = Mathf.Clamp((addRate + Time.deltaTime * 0.2f * gold), 1.0f, gold);
                value += (int)addRate;
                if (value > gold) {
                    value = gold;
                }

                itemDragInfo.SetAmountText(value, NumberConvertType.Big);
                if (!_isEnableSkip) {
                    yield return null;
                }
            }
            if (!_isEnableSkip) {
                yield return new WaitForSeconds(0.5f);
            }
        }
    }

    /// <summary>
    /// Queues one count-up step for hero experience and one for card experience, each only when
    /// that amount is above 0, then clears both amounts in the battle result. Returns true only
    /// when both were queued.
    /// </summary>
    protected bool _AddResultPlayFuncByHeroExp()
    {
        bool heroExp = fcSingleton<fcBattleManager>.Instance.battleResultInfo.addHeroExp > 0;
        bool cardExp = fcSingleton<fcBattleManager>.Instance.battleResultInfo.addHeroCardExp > 0;

        if (heroExp) {
            _AddPlayList(_PlayRewardExp(fcSingleton<fcBattleManager>.Instance.battleResultInfo.addHeroExp, false));
        }
        if (cardExp) {
            _AddPlayList(_PlayRewardExp(fcSingleton<fcBattleManager>.Instance.battleResultInfo.addHeroCardExp, true));
        }
        fcSingleton<fcBattleManager>.Instance.battleResultInfo.ResetAddHeroExp();

        return (heroExp && cardExp);
    }

    /// <summary>
    /// Shows one experience item whose label depends on isCardExp, counts it up from 0 with the
    /// same rule as the gold step, then pauses 0.2 seconds. An amount of 0 or less adds no item.
    /// </summary>
    protected virtual IEnumerator _PlayRewardExp(int obtain_exp, bool isCardExp = false)
    {
        if (obtain_exp <= 0) {
            yield break;
        }

        RewardData rewardData = CreateRewardItem(_grid.gameObject, _grid.cellSize);

        fcUI_RewardCommonItem itemDragInfo = rewardData._rewardCommonInfo;

        // 보상 획득 타입 과 수량을 입력해준다.
        itemDragInfo.SetData_Exp(isCardExp, 0);
        yield return StartCoroutine(_EndRewardAnimation(_rtGrid, rewardData));

        int value = 0;
        float addRate = 1.0f;

        while (value < obtain_exp) {
            addRate = Mathf.Clamp((addRate + Time.deltaTime * 0.2f * obtain_exp), 1.0f, obtain_exp);
            value += (int)addRate;
            if (value > obtain_exp) {
                value = obtain_exp;
            }

            itemDragInfo.SetAmountText(value, NumberConvertType.Big);
            if (!_isEnableSkip) {
                yield return null;
            }
        }
        if (!_isEnableSkip) {
            yield return new WaitForSeconds(0.2f);
        }
    }

    /// <summary>
    /// Reveals each hero reward with its count from p_add_count; a hero whose rarity is Unique also
    /// gets the unique effect, then its reason animation plays.
    /// </summary>
    protected virtual IEnumerator _PlayRewardHero(fcContentRewardInfo content_reward_info)
    {
        List<fcUI_RewardInfo> hero_list = content_reward_info._reward_info_list.FindAll((item) => {
            return (item.rewardType == fcUI_Define.UI_RewardListPopup.RewardType.Hero);
        });

        if (hero_list == null) {
            yield break;
        }

        if (hero_list.Count <= 0) {
            yield break;
        }

        for (int i = 0; i < hero_list.Count; i++) {
            if (hero_list[i] == null) {
                continue;
            }

            HeroInfo hero_info = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfo(hero_list[i].p_serial_no);
            RewardData rewardData = CreateRewardItem(_grid.gameObject, _grid.cellSize);

            fcUI_RewardCommonItem heroDragInfo = rewardData._rewardCommonInfo;
            heroDragInfo.SetData_SerialNo(fcE_REWARD_TYPE.Hero_Key, hero_list[i].p_serial_no, hero_list[i].p_add_count, hero_list[i].p_reward_reason);
            yield return StartCoroutine(_EndRewardAnimation(_rtGrid, rewardData, (fcSingleton<fcDataManager>.Instance.GetHeroRarity(hero_info.hero_key) == HERO_RARITY_TYPE.Unique)));
            heroDragInfo.ShowRewardReasonAni();
        }
    }

    /// <summary>
    /// Reveals each item reward; the item's table data decides whether the unique effect is shown.
    /// </summary>
    protected IEnumerator _PlayRewardItem(fcContentRewardInfo content_reward_info)
    {
        List<fcUI_RewardInfo> item_list = content_reward_info._reward_info_list.FindAll((item) => {
            return (item.rewardType == fcUI_Define.UI_RewardListPopup.RewardType.Item);
        });

        if (item_list == null) {
            yield break;
        }

        if (item_list.Count <= 0) {
            yield break;
        }

        for (int i = 0; i < item_list.Count; i++) {
            if (item_list[i] == null) {
                continue;
            }

            ItemInfo item_info = fcSingleton<fcPlayerInfo>.Instance.GetItemInfo(item_list[i].p_serial_no);
            RewardData rewardData = CreateRewardItem(_grid.gameObject, _grid.cellSize);
            fcUI_RewardCommonItem itemDragInfo = rewardData._rewardCommonInfo;
            fcDataInfoItem itemData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>((int)item_info._key, fcE_DATAINFO_TYPE.Item);
            itemDragInfo.SetData_SerialNo(fcE_REWARD_TYPE.Item_Key, item_list[i].p_serial_no, item_list[i].p_add_count, item_list[i].p_reward_reason);
            yield return StartCoroutine(_EndRewardAnimation(_rtGrid, rewardData, (itemData._itemRarity == ITEM_RARITY_TYPE.Unique)));
            itemDragInfo.ShowRewardReasonAni();
        }
    }

    /// <summary>
    /// Reveals each jewel reward; p_isGetSpecial on the player's jewel decides the unique effect.
    /// </summary>
    protected virtual IEnumerator _PlayRewardJewel(fcContentRewardInfo content_reward_info)
    {
        List<fcUI_RewardInfo> item_list = content_reward_info._reward_info_list.FindAll((item) => {
            return (item.rewardType == fcUI_Define.UI_RewardListPopup.RewardType.Jewel);
        });

        if (item_list == null) {
            yield break;
        }

        if (item_list.Count <= 0) {
            yield break;
        }

        for (int i = 0; i < item_list.Count; i++)
        {
            fcJewelInfo jewelinfo = fcSingleton<fcPlayerInfo>.Instance.GetJewelInfo(item_list[i].p_serial_no);
            RewardData rewardData = CreateRewardItem(_grid.gameObject, _grid.cellSize);
            fcUI_RewardCommonItem itemDragInfo = rewardData._rewardCommonInfo;
            itemDragInfo.SetData_SerialNo(fcE_REWARD_TYPE.Jewel_Key, item_list[i].p_serial_no, item_list[i].p_add_count, item_list[i].p_reward_reason);
            yield return StartCoroutine(_EndRewardAnimation(_rtGrid, rewardData, jewelinfo.p_isGetSpecial));
            itemDragInfo.ShowRewardReasonAni();
        }
    }

    /// <summary>
    /// Reveals each equipment reward; equipment of Unique rarity gets the unique effect.
    /// </summary>
    protected IEnumerator _PlayRewardEquip(fcContentRewardInfo content_reward_info)
    {
        List<fcUI_RewardInfo> equipment_list = content_reward_info._reward_info_list.FindAll((item) => {
            return (item.rewardType == fcUI_Define.UI_RewardListPopup.RewardType.Equipment);
        });

        if (equipment_list == null) {
            yield break;
        }

        if (equipment_list.Count <= 0) {
            yield break;
        }

        for (int i = 0; i < equipment_list.Count; i++) {
            if (equipment_list[i] == null) {
                continue;
            }

            EquipmentInfo equipment_info = fcSingleton<fcPlayerInfo>.Instance.GetEquipmentInfo(equipment_list[i].p_serial_no);
            RewardData rewardData = CreateRewardItem(_grid.gameObject, _grid.cellSize);
            fcUI_RewardCommonItem equipmentDragInfo = rewardData._rewardCommonInfo;
            equipmentDragInfo.SetData_SerialNo(fcE_REWARD_TYPE.Equipment_Key, equipment_list[i].p_serial_no, equipment_list[i].p_add_count, equipment_list[i].p_reward_reason);
            yield return StartCoroutine(_EndRewardAnimation(_rtGrid, rewardData, fcSingleton<fcDataManager>.Instance.GetEquipmentRarity(equipment_info.key) == ITEM_RARITY_TYPE.Unique));
            equipmentDragInfo.ShowRewardReasonAni();
        }
    }

    /// <summary>
    /// Handles every reward type whose enum value lies from NormalStamina to GuildPoint, so any
    /// type added between them in the enum is shown here too. Each positive amount is revealed in
    /// full, counted up again from the first step, then the stamina fly effect and reason animation
    /// play with a 0.5 second pause.
    /// </summary>
    protected virtual IEnumerator _PlayRewardStamina(fcContentRewardInfo content_reward_info)
    {
        List<fcUI_RewardInfo> stamina_list = content_reward_info._reward_info_list.FindAll((item)=> {
            return (item.rewardType >= fcUI_Define.UI_RewardListPopup.RewardType.NormalStamina && item.rewardType <= fcUI_Define.UI_RewardListPopup.RewardType.GuildPoint);
        });

        if (stamina_list == null) {
            yield break;
        }
        if (stamina_list.Count <= 0) {
            yield break;
        }

        for (int i = 0; i < stamina_list.Count; i++) {
            if (stamina_list[i] == null) {
                continue;
            }

            int stamina = stamina_list[i].p_add_count;
            if (stamina <= 0) {
                continue;
            }

            RewardData rewardData = CreateRewardItem(_grid.gameObject, _grid.cellSize);
            fcUI_RewardCommonItem itemDragInfo = rewardData._rewardCommonInfo;
            // 보상 획득 타입 과 수량을 입력해준다.
            itemDragInfo.SetData_Common(fcUIUtil.ConvertRewardListTypeToRewardType(stamina_list[i].rewardType), stamina, stamina_list[i].p_reward_reason);
            yield return StartCoroutine(_EndRewardAnimation(_rtGrid, rewardData));
            
            int value = 0;
            float addRate = 1.0f;

            while (value < stamina) {
                addRate = Mathf.Clamp((addRate + Time.deltaTime * 0.2f * stamina), 1.0f, stamina);
                value += (int)addRate;
                if (value > stamina) {
                    value = stamina;
                }

                // The data is set again on each count-up frame, with REWARD_REASON.Max as the
                // reason.
                itemDragInfo.SetData_Common(fcUIUtil.ConvertRewardListTypeToRewardType(stamina_list[i].rewardType), value, REWARD_REASON.Max);
                if (!_isEnableSkip) {
                    yield return null;
                }
            }
            fcSingleton<fcUIManager>.Instance.AddPlayerStaminaEffect(stamina, itemDragInfo.transform.position, 5);
            itemDragInfo.ShowRewardReasonAni();

            if (!_isEnableSkip) {
                yield return new WaitForSeconds(0.5f);
            }
        }
    }

    /// <summary>
    /// Final step: clears _playAnimation so Update takes nothing more, allows touches on the
    /// rewards, and sizes the grid to fit every active reward in rows of five. For example twelve
    /// active items give three rows of cell height plus spacing, or the scroll view's default
    /// height if that is larger.
    /// </summary>
    IEnumerator _EndAnimation()
    {
        _playAnimation = false;

        if (_rewardCanvasGroup) {
            _rewardCanvasGroup.blocksRaycasts = true;
        }
        int maxConstraintCount = 5;
        int count = Mathf.CeilToInt(_lstRewardData.FindAll((item) => {
            return item._rewardCommonInfo.IsActiveSelf;
        }).Count / (float)maxConstraintCount);
        float sizeY = Mathf.Max(_scrollRect.defaultContentSize.y, count * (_grid.cellSize.y + _grid.spacing.y));

        if (_scrollRect) {
            _rtGrid.sizeDelta = new Vector2(Mathf.Max(_grid.preferredWidth, _scrollRect.defaultContentSize.x), sizeY);
        } else {
            _rtGrid.sizeDelta = new Vector2(_grid.preferredWidth, sizeY);
        }

        fcUIUtil.SetActive(_btnConfirm, true);
        // Tells the top player info window to play its experience animation.
        fcUIManager.SendUIMessage(fcE_UI_Type.Top_PlayerInfo, (int)fcUI_PlayerInfo.fcE_Sub_Type.PlayAnimationAnotherPosToNormalExp);

        yield return StartCoroutine("_NextRewardSlotDelay");
        yield return null;
    }

    /// <summary>
    /// Brings the newest reward into view. A constraint count of 0 jumps straight to the end;
    /// otherwise the position eases to 1 at nine times the distance left per second, so a start at
    /// 0.4 leaves 0.6, moves 5.4 per second and arrives in about 0.11 seconds. That branch pauses
    /// 0.2 seconds even when skipping.
    /// </summary>
    IEnumerator _NextRewardSlotDelay()
    {
        if (_scrollRect && _grid.constraintCount >= 0) {
            if (_grid.constraintCount == 0) {
                _scrollRect.horizontalNormalizedPosition = 1f;
                if (!_isEnableSkip) {
                    yield return new WaitForSeconds(0.2f);
                }
            } else {
                // A negative position is treated as 0 so the distance never exceeds 1.
                if (_scrollRect.horizontalNormalizedPosition < 0) {
                    _scrollRect.horizontalNormalizedPosition = 0;
                }

                float distance = 1f - _scrollRect.horizontalNormalizedPosition;
                float normalized = _scrollRect.horizontalNormalizedPosition;

                while (normalized < 1f) {
                    normalized = Mathf.Min(normalized + Time.deltaTime * 1.5f * distance * 6f, 1f);
                    _scrollRect.contentScrollRate = normalized;
                    yield return null;
                }
                yield return new WaitForSeconds(0.2f);
            }
        } else {
            if (!_isEnableSkip) {
                yield return new WaitForSeconds(0.2f);
            }
        }
    }

    /// <summary>
    /// Reveals one reward: resizes the grid, hides the item through its alpha, scrolls to it, plays
    /// the reward effect and shows the item again. The row count here comes from the grid's
    /// constraint count divided by five, rounded up; a constraint count of 10 gives 2 rows.
    /// </summary>
    IEnumerator _EndRewardAnimation(RectTransform rtResultSlot, RewardData rewardData, bool isRewardUnique = false)
    {
        int maxConstraintCount = 5;
        // Layout is recalculated first so preferredWidth includes the item CreateRewardItem just
        // activated.
        _grid.CalculateLayoutInputHorizontal();
        _grid.CalculateLayoutInputVertical();
        int count = Mathf.CeilToInt(_grid.constraintCount / (float)maxConstraintCount);
        float sizeY = Mathf.Max(_scrollRect.defaultContentSize.y, count * (_grid.cellSize.y+_grid.spacing.y));
        if (_scrollRect) {
            rtResultSlot.sizeDelta = new Vector2(Mathf.Max(_grid.preferredWidth, _scrollRect.defaultContentSize.x), sizeY);
        } else {
            rtResultSlot.sizeDelta = new Vector2(_grid.preferredWidth, sizeY);
        }

        fcUI_RewardCommonItem rewardItem = rewardData._rewardCommonInfo;
        rewardItem.SetActiveAlpha(false);
        yield return StartCoroutine("_NextRewardSlotDelay");

        yield return StartCoroutine(_CreateRewardEffect(rewardData, isRewardUnique));
        rewardItem.SetActiveAlpha(true);
    }

    /// <summary>
    /// Waits one frame, then shows the item's reward effect, creating it on first use, and plays
    /// the reward sound. After a 0.5 second pause, unless skipping, the unique effect is switched
    /// on when the caller asked for it.
    /// </summary>
    IEnumerator _CreateRewardEffect(RewardData rewardData, bool isRewardUnique = false)
    {
        yield return null;
        if (rewardData._rewardEffect == null) {
            rewardData._rewardEffect = CreateRewardEffect(fcE_EFFECT_TYPE.AddReward, rewardData._rewardCommonInfo.gameObject, 2);
        }
        fcUIUtil.SetActive(rewardData._rewardEffect, true);
        fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.COMMON_REWARD_EFF_1, true);
        if (!_isEnableSkip) {
            yield return new WaitForSeconds(0.5f);
        }
        if (isRewardUnique) {
            fcUIUtil.SetActive(rewardData._uniqueEffect, true);
        }
    }

    /// <summary>
    /// Returns a reward view for the next reward. The first inactive pooled view is reused; when
    /// none is inactive, or the pool is empty, a new view is created from the prefab under the grid
    /// with a tooltip, a canvas group and a scale from the cell size, then added at the end of the
    /// pool. The returned view is set active, which takes it out of the reuse search until _Init
    /// hides it.
    /// </summary>
    RewardData CreateRewardItem(GameObject parent, Vector2 cellsize)
    {
        fcUI_RewardCommonItem rewardItem = null;
        int rewardDataIndex = _lstRewardData.Count == 0 ? -1 :  _lstRewardData.FindIndex((item) => { return !item._rewardCommonInfo.IsActiveSelf; });
        if (rewardDataIndex == -1) {
            GameObject item = null;
            fcUIUtil.CreateUIInstanceObject(out item, fcResourceManager.LoadPrefab(AssetName.Prefab.REWARD_COMMON_ITEM), _grid.gameObject);
            rewardItem = fcUIUtil.CreateComponent<fcUI_RewardCommonItem>(item);
            rewardItem.AttachToolTip();
            
            rewardItem.SetPosTooltipPos(_goTooltipLayer.transform.localPosition);
            rewardItem.AttachCanvasGroup();
            fcUIUtil.SetLocalScale(rewardItem.GetComponent<RectTransform>(), cellsize);

            _lstRewardData.Add(new RewardData(rewardItem));

            rewardDataIndex = Mathf.Max(_lstRewardData.Count - 1, 0);
        } else {
            rewardItem = _lstRewardData[rewardDataIndex]._rewardCommonInfo;
        }
        fcUIUtil.SetActive(rewardItem, true);

        return _lstRewardData[rewardDataIndex];
    }

    /// <summary>
    /// Creates the effect on the target item, marks it as a non-lifecycle effect, and scales its
    /// particles by the effect's own local x scale.
    /// </summary>
    fcEffectObject CreateRewardEffect(fcE_EFFECT_TYPE type, GameObject goTarget, int render_queue)
    {
        fcEffectObject effect = fcUIUtil.CreateScrollItemUIEffect(type, goTarget);
        effect.isNonLifeCycleEffect = true;
        effect.SetUIParticleSystemControl();
        effect.SetParticleScaleRate(effect.transform.localScale.x);
        return effect;
    }

    /// <summary>
    /// Level-up effect placed on the slot's anchor at scale 1, marked as a non-lifecycle effect so
    /// _PlayHero can keep reusing it.
    /// </summary>
    GameObject CreateLevelUpEffect(GameObject target)
    {
        fcEffectObject effect = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.TimeLeap_LevelUp, target, 1);
        effect.isNonLifeCycleEffect = true;
        float nEffectScale = 1.0f;
        effect.transform.localScale = Vector3.one * nEffectScale;
        return effect.gameObject;
    }

    /// <summary>
    /// Second level-up effect on the same anchor at scale 100, raised 82 units above the anchor.
    /// </summary>
    GameObject CreateLevelUpEffect2(GameObject target)
    {
        fcEffectObject effect = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.LevelUp, target, 1);
        float nEffectScale = 100.0f;
        effect.transform.localScale = Vector3.one * nEffectScale;
        effect.transform.localPosition = new Vector3(0f, 82f, 0f);
        return effect.gameObject;
    }

    /// <summary>
    /// Card level-up effect placed on the slot's card count object at scale 1, marked as a
    /// non-lifecycle effect.
    /// </summary>
    GameObject CreateCardLevelUpEffect(GameObject target)
    {
        fcEffectObject effect = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.TimeLeap_CardLevelUp, target, 1);
        effect.isNonLifeCycleEffect = true;
        float nEffectScale = 1.0f;
        effect.transform.localScale = Vector3.one * nEffectScale;
        return effect.gameObject;
    }

    /// <summary>
    /// Starts the card count at the tween's start scale and plays it; the end callback hooked in
    /// OnAwake snaps it back to the target scale. An index past the array or a slot without a tween
    /// is ignored.
    /// </summary>
    void _PlayCardCountScaleAnimation(int index)
    {
        if (_lstHeroData.Length > index && _lstHeroData != null && _lstHeroData[index]._tweenCardCount != null) {
            _lstHeroData[index]._tweenCardCount.transform.localScale = _lstHeroData[index]._tweenCardCount._startValue;
            _lstHeroData[index]._tweenCardCount.PlayAnimation();
        }
    }

    /// <summary>
    /// Calls OpenCollectNewStoryBook on the UI manager, closes the player tooltip and removes the
    /// UseTimeLeap content rewards so the next opening starts from a fresh list, then runs the base
    /// close.
    /// </summary>
    protected override void _CloseWindow()
    {
        fcSingleton<fcUIManager>.Instance.OpenCollectNewStoryBook();
        fcUI_PlayerTooltip.p_instance.CloseTooltip(true);

        fcSingleton<fcUIManager>.Instance.RemoveContentsRewardInfoList(ContentsRewardType.UseTimeLeap);

        base._CloseWindow();
    }
    #endregion Member Methods
    #region Classes
    /// <summary>
    /// Inspector data for one deck slot. The effect and hero info fields are filled at runtime the
    /// first time they are needed and kept for later openings.
    /// </summary>
    [Serializable]
    public class CharData
    {
        [SerializeField]
        public GameObject _goHeroSlot;
        public GameObject _goSlotPos;
        public Text _txtSlot;
        public GameObject _goCardCount;
        public Text _txtReceiveCardCount;
        public fcTweenScale _tweenCardCount;
        public GameObject _goLevelUpAnchor;
        public GameObject _goLevelUpEffect;
        public GameObject _goLevelUpEffect2;
        public GameObject _goCardLevelUpEffect;
        public fcUI_HeroCommonInfo _heroInfo;
    }

    /// <summary>
    /// A pooled reward view together with the effects made for it; the effects stay attached to the
    /// view across reuse.
    /// </summary>
    public class RewardData
    {
        public fcUI_RewardCommonItem _rewardCommonInfo;
        public fcEffectObject _rewardEffect;
        public fcEffectObject _uniqueEffect;

        public RewardData(fcUI_RewardCommonItem rewardCommonInfo)
        {
            _rewardCommonInfo = rewardCommonInfo;
        }

        /// <summary>
        /// Hides the view and both effects; an inactive view is what CreateRewardItem looks for
        /// when reusing pool entries.
        /// </summary>
        public void Activefalse()
        {
            fcUIUtil.SetActive(_rewardCommonInfo, false);
            fcUIUtil.SetActive(_rewardEffect, false);
            fcUIUtil.SetActive(_uniqueEffect, false);
        }
    }
    #endregion Classes
}

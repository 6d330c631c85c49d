/*
 * Builds the arena battle result screen: names, ranks and league icons for both sides, win/lose
 * labels, a reward-point gauge with a claim button, and per-hero damage bars. _OnAwake wires
 * buttons, tab toggles and hero wrappers once. _InitializeResult then hides everything.
 * _SetResultPlayFunc reads rank data from the battle manager, fills the labels and queues
 * _PlayResult, _PlayMissionRewardGaugeBar and _EndAnimation through _AddResultPlayFunc. The gauge
 * coroutine starts UpdateRegionRewardGauge and raises the shared _regionRewardPointRate that it
 * reads each frame. _isLeagueUp and _rank, set while filling the labels, decide whether the league
 * advancement popup opens once the gauge finishes.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Linq;

public class fcBattleUI_Result_Arena : fcBattleUI_Result_Base
{
    [SerializeField]
    fcUIToggle[] _tapToggles = new fcUIToggle[(int)fcE_battle_resultTap.Count];

    [SerializeField]
    GameObject _goArenaResult = null;
    [SerializeField]
    Image _imgPlayerLeagueIcon = null;
    [SerializeField]
    Image _imgEnemyLeagueIcon = null;
    [SerializeField]
    fcTweenPosition _tweenWinnerArrow = null;
    [SerializeField]
    fcTweenPosition _tweenLoserArrow = null;
    [SerializeField]
    Text _txtEnemyName = null;
    [SerializeField]
    Text _txtUserName = null;
    [SerializeField]
    Text _txtPlayerRankValue = null;
    [SerializeField]
    Text _txtEnemyRankValue = null;
    [SerializeField]
    CanvasGroup _canvasGroupRewardIcon = null;
    [SerializeField]
    CanvasGroup _canvasGroupMain = null;

    [SerializeField]
    Slider _sliderRegionRewardGauge = null;
    [SerializeField]
    Text _txtRegionRewardStatus = null;
    [SerializeField]
    Text _txtRegionRewardDescription = null;
    [SerializeField]
    fcUIButton _btnRegionReward = null;

    [SerializeField]
    GameObject _goWinLoseText = null;
    [SerializeField]
    RectTransform _rtWin = null;
    [SerializeField]
    RectTransform _rtLose = null;

    [SerializeField]
    fcUIButton _back_to_worldmap_button;
    [SerializeField]
    fcUIButton _show_statisice;

    [SerializeField]
    GameObject[] _heroInfo_objects = null;

    [SerializeField]
    Text _timerText;

    [SerializeField]
    GameObject _statistics_page_obj = null;

    /// <summary>
    /// Created lazily by _SetRecieveRewardState the first time the reward becomes claimable. After
    /// that it is only shown or hidden.
    /// </summary>
    fcEffectObject _effectReward = null;

    Image _imgRegionReward = null;
    CanvasGroup _canvasGroupRegionRewardButton = null;
    fcUI_ActionScale _scRegionRewardButtonScale = null;

    /// <summary>
    /// Fraction from 0 to 1 of the newly gained reward points that the gauge displays.
    /// _PlayMissionRewardGaugeBar raises it and UpdateRegionRewardGauge reads it every frame.
    /// </summary>
    float _regionRewardPointRate = 0f;

    /// <summary>
    /// _isRankUp is true whenever the after-battle rank is nonzero. _rank keeps the displayed rank
    /// so it can be passed to the league popup.
    /// </summary>
    bool _isRankUp = false;
    int _rank = 0;
    bool _isLeagueUp = false;

    #region Overrides

    public override fcE_UI_Type p_ui_type { get { return fcE_UI_Type.Panel_Battle_Result_Arena; } }

    protected override void _OnAwake()
    {
        // The CanvasGroup returned here replaces any inspector reference. _InitializeResult and
        // _PlayResult fade the whole panel through it.
        _canvasGroupMain = fcUIUtil.CreateComponent<CanvasGroup>(this.gameObject);

        if (_btnRegionReward)
        {
            _btnRegionReward.onClick.AddListener(OnHandle_GetArenaPointReward);

            _imgRegionReward = _btnRegionReward.GetComponent<Image>();
            _canvasGroupRegionRewardButton = fcUIUtil.CreateComponent<CanvasGroup>(_btnRegionReward.gameObject);
            _scRegionRewardButtonScale = _btnRegionReward.GetComponent<fcUI_ActionScale>();
            // The pulse-scale animation stays off until the gauge reaches 100%, at which point
            // UpdateRegionRewardGauge switches it on.
            if (_scRegionRewardButtonScale)
                _scRegionRewardButtonScale.enabled = false;
        }

        // Unlike the reward button, the back and statistics buttons are used without null checks,
        // so both must be assigned.
        var back_to_worldmap_text =  fcUIUtil.FindComponent<Text>(_back_to_worldmap_button.gameObject, "Text");
        back_to_worldmap_text.text = fcSingleton<fcGameText>.Instance.GetText("UI_BATTLE_RESULT_MoveWorldMapBtn");

        var show_statisice_text = fcUIUtil.FindComponent<Text>(_show_statisice.gameObject, "Text");
        show_statisice_text.text = fcSingleton<fcGameText>.Instance.GetText("UI_GuildBossResult_Statistics");

        _back_to_worldmap_button.onClick.AddListener(_OnClick_BackToWorldMap);
        _show_statisice.onClick.AddListener(_OnClick_ShowStatis);

        var atk_text = fcUIUtil.FindComponent<Text>(_tapToggles[(int)fcE_battle_resultTap.Attack].gameObject, "Text");
        atk_text.text = fcSingleton<fcGameText>.Instance.GetText("UI_Battle_WorldBoss_AttackLable");

        var def_text = fcUIUtil.FindComponent<Text>(_tapToggles[(int)fcE_battle_resultTap.Defense].gameObject, "Text");
        def_text.text = fcSingleton<fcGameText>.Instance.GetText("UI_Battle_WorldBoss_DefenseLable");

        var support_text = fcUIUtil.FindComponent<Text>(_tapToggles[(int)fcE_battle_resultTap.Support].gameObject, "Text");
        support_text.text = fcSingleton<fcGameText>.Instance.GetText("UI_Battle_WorldBoss_SupportLable");

        for (var i = 0; i < (int)fcE_battle_resultTap.Count; ++i)
        {
            // The index is copied into a local so each lambda captures its own tab. A lambda
            // capturing the shared loop variable i would see Count for every toggle.
            var tap = (fcE_battle_resultTap)i;
            _tapToggles[i].onValueChanged.AddListener((isOn) => _ChangeTap(tap, isOn));
        }

        // Each object is wrapped as Result_HeroInfo_Arena so _HeroInfoResult can cast back and
        // read the sortie flag.
        _heroInfos = new Result_HeroInfo_Arena[_heroInfo_objects.Length];
        for (var i = 0; i < _heroInfo_objects.Length; i++)
        {
            _heroInfos[i] = new Result_HeroInfo_Arena(_heroInfo_objects[i]);
        }
    }

    protected override void _InitializeResult()
    {
        // Resets to the hidden starting state: panel, reward icon and reward button fully
        // transparent, gauge empty, and result group, win/lose text and statistics page inactive.
        _canvasGroupMain.alpha = 0f;

        if (_canvasGroupRewardIcon)
            _canvasGroupRewardIcon.alpha = 0f;

        if (_canvasGroupRegionRewardButton)
            _canvasGroupRegionRewardButton.alpha = 0f;

        if (_sliderRegionRewardGauge)
            _sliderRegionRewardGauge.value = 0f;

        fcBattleUIManager.instance.SetArenaUIAlpha(false);
        fcUIUtil.SetActive(_btnRegionReward, false);
        fcUIUtil.SetActive(_goArenaResult, false);
        fcUIUtil.SetActive(_goWinLoseText, false);

        _statistics_page_obj.SetActive(false);
    }

    protected override void _SetResultPlayFunc(fcContentRewardInfo content_reward_info, BattleResult battle_result)
    {
        var prevRank = fcSingleton<fcBattleManager>.Instance.battleResultInfo._arenaBeforeRank;
        var currentRank = fcSingleton<fcBattleManager>.Instance.battleResultInfo._arenaAfterRank;

        // An after-battle rank of 0 means no new rank was earned. isSameRank is true only when
        // both the before and after ranks are 0, and it hides both arrows.
        _isRankUp = currentRank > 0;

        bool isSameRank = prevRank == currentRank && currentRank == 0;

        // By default the enemy deck's rank is the displayed rank and the player's stored arena
        // ranking is the other rank.
        var displayRank = (int)fcSingleton<fcBattleManager>.Instance.selectArenaEnemyDeck._enemy_rank;

        var displayOtherRank = fcSingleton<fcPlayerInfo>.Instance.arenaBasicInfo._arenaRanking;

        _isLeagueUp = false;

        // Example: before 120, after 45 gives displayRank 45 and displayOtherRank 120. If before
        // and after are both 45, the other rank falls back to the enemy deck's rank.
        if (_isRankUp)
        {
            displayRank = currentRank;
            displayOtherRank = currentRank == prevRank ? (int)fcSingleton<fcBattleManager>.Instance.selectArenaEnemyDeck._enemy_rank : prevRank;

            // These conversions take their arguments by ref. displayRank was copied from
            // currentRank before them, and the prevRank == 0 test below runs after them.
            var _displayLeagueRank = fcDataType.ConvertRealRankToLeagueRank(ref currentRank);
            var prevLeagueRank = fcDataType.ConvertRealRankToLeagueRank(ref prevRank);

            _rank = displayRank;
            // League-up is true when the league tier changed, or when the player had no rank
            // before this battle.
            _isLeagueUp = _displayLeagueRank != prevLeagueRank || prevRank == 0;
        }

        // On a win, the win label sits at x -181 and the lose label at x +181. On a loss the two
        // swap places. Both stay at y 104.
        if (_rtWin)
            _rtWin.anchoredPosition = new Vector2(fcSingleton<fcBattleManager>.Instance.battleResult == BattleResult.Succeed ? -181 : 181, 104);

        if (_rtLose)
            _rtLose.anchoredPosition = new Vector2(fcSingleton<fcBattleManager>.Instance.battleResult != BattleResult.Succeed ? -181 : 181, 104);

        var enemyRankInfo = fcSingleton<fcBattleManager>.Instance.selectedArenaEnemy;

        var enemyName = enemyRankInfo != null ? fcNetManager.ConvertString(enemyRankInfo._nick_name) : string.Empty;

        if (_txtUserName)
            _txtUserName.text = fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.name;
        if (_txtEnemyName)
            _txtEnemyName.text = enemyName;

        // On a rank-up, the player shows the new rank and the enemy shows the other rank.
        // Otherwise the player shows their stored ranking and the enemy shows the enemy deck's
        // rank.
        var playerRank = (_isRankUp) ? displayRank : displayOtherRank;
        var enemyRank = (!_isRankUp) ? displayRank : displayOtherRank;

        var currentLeagueRank = fcDataType.ConvertRealRankToLeagueRank(ref playerRank);
        var otherLeagueRank = fcDataType.ConvertRealRankToLeagueRank(ref enemyRank);

        if (_imgPlayerLeagueIcon)
        {
            // Sprites are loaded by league tier, for example "League_3" for tier 3.
            _imgPlayerLeagueIcon.sprite = fcResourceManager.Load<Sprite>(string.Format("League_{0}", currentLeagueRank));
        }

        if (_imgEnemyLeagueIcon)
        {
            _imgEnemyLeagueIcon.sprite = fcResourceManager.Load<Sprite>(string.Format("League_{0}", otherLeagueRank));
        }

        var format = fcSingleton<fcGameText>.Instance.GetText("UI_Result_ArenaRankUp");

        if (_txtPlayerRankValue)
        {
            // A rank of 0 shows the not-entered text instead of a number.
            if (playerRank == 0)
                _txtPlayerRankValue.text = fcSingleton<fcGameText>.Instance.GetText("UI_Battle_WorldBoss_NotEntered");
            else
                _txtPlayerRankValue.text = format.Replace("{Value}", fcUIUtil.ConvertNumberToString(playerRank));
        }

        if (_txtEnemyRankValue)
        {
            if (enemyRank == 0)
                _txtEnemyRankValue.text = fcSingleton<fcGameText>.Instance.GetText("UI_Battle_WorldBoss_NotEntered");
            else
                _txtEnemyRankValue.text = format.Replace("{Value}", fcUIUtil.ConvertNumberToString(enemyRank));
        }

        if (_tweenWinnerArrow)
        {
            fcUIUtil.SetActive(_tweenWinnerArrow, !isSameRank);
            // The winner arrow goes on the left (x -315) on a rank-up and on the right otherwise,
            // rising from y -90 to -29. The loser arrow takes the opposite side and drops from y
            // 60 to -29.
            _tweenWinnerArrow._startValue = new Vector3((_isRankUp) ? -315 : 315, -90, 0);
            _tweenWinnerArrow._targetValue = new Vector3((_isRankUp) ? -315 : 315, -29, 0);
        }

        if (_tweenLoserArrow)
        {
            fcUIUtil.SetActive(_tweenLoserArrow, !isSameRank);
            _tweenLoserArrow._startValue = new Vector3((!_isRankUp) ? -315 : 315, 60, 0);
            _tweenLoserArrow._targetValue = new Vector3((!_isRankUp) ? -315 : 315, -29, 0);
        }

        // On a rank-up the panel is already fully visible, so the fade loop in _PlayResult exits
        // immediately.
        if (_canvasGroupMain)
            _canvasGroupMain.alpha = (_isRankUp) ? 1f : 0f;

        // The three coroutines are queued in this order.
        _AddResultPlayFunc(_PlayResult(_isRankUp));
        _AddResultPlayFunc(_PlayMissionRewardGaugeBar());

        _AddResultPlayFunc(_EndAnimation());

        // p_BattleTime is treated as seconds.
        _timerText.text = fcUIUtil.GetTimeSpanText(System.TimeSpan.FromSeconds(fcSingleton<fcBattleManager>.Instance.p_BattleTime));

        _ChangeTap(fcE_battle_resultTap.Attack, true);
    }

    /// <summary>
    /// Fades the panel in at 3 alpha per second, about a third of a second. When _isEnableSkip is
    /// set the loop never yields and finishes in one frame. It then shows the result group and
    /// waits half a second on a rank-up unless skipping. Next it fades in the reward icon for Arena
    /// stages, and finally shows the win/lose text only for Buddy stages.
    /// </summary>
    IEnumerator _PlayResult(bool isRankUp)
    {
        yield return null;

        while (_canvasGroupMain.alpha < 1f)
        {
            _canvasGroupMain.alpha = Mathf.Clamp(_canvasGroupMain.alpha + (Time.deltaTime * 3f), 0f, 1f);

            if (!_isEnableSkip)
                yield return null;
        }

        fcUIUtil.SetActive(_goArenaResult, true);

        yield return null;

        if (isRankUp && !_isEnableSkip)
            yield return new WaitForSeconds(0.5f);

        if (fcSingleton<fcBattleManager>.Instance.currentStageType == StageType.Arena && _canvasGroupRewardIcon)
        {
            while (_canvasGroupRewardIcon.alpha < 1f)
            {
                _canvasGroupRewardIcon.alpha = Mathf.Clamp(_canvasGroupRewardIcon.alpha + (Time.deltaTime * 3f), 0f, 1f);

                if (!_isEnableSkip)
                    yield return null;
            }
        }

        fcUIUtil.SetActive(_goWinLoseText, fcSingleton<fcBattleManager>.Instance.currentStageType == StageType.Buddy);

    }

    /// <summary>
    /// For Arena stages, starts the gauge updater by name and fades the reward button in at 3 alpha
    /// per second. Unlike _PlayResult, this fade yields even when skipping. It then raises
    /// _regionRewardPointRate at 2 per second, about half a second, which drives the running gauge.
    /// The reward button only accepts clicks after this finishes.
    /// </summary>
    IEnumerator _PlayMissionRewardGaugeBar()
    {
        if (!_isEnableSkip)
            yield return null;

        if (fcSingleton<fcBattleManager>.Instance.selectStageData._stageType == StageType.Arena)
        {
            if (_txtRegionRewardDescription)
                _txtRegionRewardDescription.text = fcSingleton<fcGameText>.Instance.GetText("UI_Battle_Arena_ResultTitle");

            StartCoroutine("UpdateRegionRewardGauge");

            yield return null;

            float alpha = 0f;

            while (alpha < 1f)
            {
                alpha = Mathf.Clamp(alpha + (Time.deltaTime * 3f), 0f, 1f);

                if (_canvasGroupRegionRewardButton)
                    _canvasGroupRegionRewardButton.alpha = alpha;

                yield return null;
            }

            float goal_point = fcSingleton<fcDataManager>.Instance._other_data._arenaPlayReward._completeGoalValue;

            // When the goal is not positive, the rate is never raised, so the gauge stays at its
            // starting value.
            if (goal_point > 0f)
            {
                while (_regionRewardPointRate < 1f)
                {
                    _regionRewardPointRate = Mathf.Clamp(_regionRewardPointRate + (Time.deltaTime * 2f), 0f, 1f);
                    yield return null;
                }
            }
        }

        if (_canvasGroupRegionRewardButton)
            _canvasGroupRegionRewardButton.blocksRaycasts = true;

        if (_isLeagueUp)
        {
            fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Arena_LeagueAdvancement, _rank, fcE_Canvas_SortOrder.Popup);
        }
    }

    /// <summary>
    /// The start value is battleResultInfo._regionRewardPoint and the gain is the player's current
    /// arena reward point minus it. Example: start 300, current 500, goal 1000 gives a gain of 200;
    /// at rate 0.5, current_point is 400 and the label shows 40.00. The loop stops once the slider
    /// is full, after one more frame, or once current_point equals end_point.
    /// </summary>
    IEnumerator UpdateRegionRewardGauge()
    {
        if (fcSingleton<fcBattleManager>.Instance.selectStageData._stageType != StageType.Arena)
            yield break;

        fcUIUtil.SetActive(_btnRegionReward, true);

        bool isUpdateDone = false;
        bool isEnableRegionReward = false;

        float goal_point = fcSingleton<fcDataManager>.Instance._other_data._arenaPlayReward._completeGoalValue;

        float add_point = (float)fcSingleton<fcPlayerInfo>.Instance.arenaBasicInfo._arenaRewardPoint - (float)fcSingleton<fcBattleManager>.Instance.battleResultInfo._regionRewardPoint;
        float end_point = (float)fcSingleton<fcBattleManager>.Instance.battleResultInfo._regionRewardPoint + add_point;

        while (!isUpdateDone)
        {
            float current_point = (float)fcSingleton<fcBattleManager>.Instance.battleResultInfo._regionRewardPoint + (add_point * _regionRewardPointRate);
            float rate = Mathf.Min(current_point / goal_point, 1f);

            // The text is built in the shared fcGameText.p_temp_text and read immediately below,
            // before anything else can overwrite it.
            fcGameText.SetText("UI_RegionReward_Clear_Percent");
            fcGameText.Replace("{Value}", (rate * 100).ToString("f2"));

            if (_txtRegionRewardStatus)
                _txtRegionRewardStatus.text = fcGameText.p_temp_text;

            if (_sliderRegionRewardGauge)
                _sliderRegionRewardGauge.value = rate;

            if (rate >= 1f)
                isEnableRegionReward = true;

            // The pulse runs only while the reward is claimable. When it is switched off, the
            // scale is reset to one so the button is not left mid-pulse.
            if (_scRegionRewardButtonScale)
            {
                if (isEnableRegionReward && !(_scRegionRewardButtonScale.enabled))
                    _scRegionRewardButtonScale.enabled = true;
                else if (!isEnableRegionReward && _scRegionRewardButtonScale.enabled)
                {
                    _scRegionRewardButtonScale.enabled = false;
                    _scRegionRewardButtonScale.transform.localScale = Vector3.one;
                }
            }

            // The button becomes interactable only when the slider is full, and that same
            // condition ends the loop.
            var active = _sliderRegionRewardGauge.value >= 1f;
            if (_btnRegionReward)
                _btnRegionReward.interactable = active;

            isUpdateDone = active;

            // Exact equality holds once the rate reaches 1, because current_point is then start
            // plus the full gain, the same sum as end_point.
            if (current_point == end_point)
                break;

            yield return null;
        }

        _SetRecieveRewardState(_btnRegionReward == null ? false : _btnRegionReward.interactable);
    }

    /// <summary>
    /// The reward effect is created at most once, flagged as non-life-cycle and reset to unit
    /// scale. Later calls only toggle its visibility.
    /// </summary>
    void _SetRecieveRewardState(bool active)
    {
        if (_effectReward == null && active)
        {
            _effectReward = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.ArenaReward, _btnRegionReward.gameObject);
            _effectReward.isNonLifeCycleEffect = true;
            _effectReward.transform.localScale = Vector3.one;
        }

        fcUIUtil.SetActive(_effectReward, active);
    }

    /// <summary>
    /// Applies the same percent, slider and button logic as the gauge loop, but for a given point
    /// value and without animation.
    /// </summary>
    public void UpdateCompleteRewardPoint(float point)
    {
        float rate = Mathf.Min(point / fcSingleton<fcDataManager>.Instance._other_data._arenaPlayReward._completeGoalValue, 1f);

        fcGameText.SetText("UI_RegionReward_Clear_Percent");
        fcGameText.Replace("{Value}", (rate * 100).ToString("f2"));

        if (_txtRegionRewardStatus)
            _txtRegionRewardStatus.text = fcGameText.p_temp_text;

        if (_sliderRegionRewardGauge)
            _sliderRegionRewardGauge.value = rate;

        if (_btnRegionReward)
            _btnRegionReward.interactable = _sliderRegionRewardGauge.value >= 1f;

        _SetRecieveRewardState(_btnRegionReward == null ? false : _btnRegionReward.interactable);
    }

    void OnHandle_GetArenaPointReward()
    {
        // The request is sent only when player info reports the reward for this group key as
        // available. _receiveArenaReward is set before the request goes out.
        bool isActiveRegionReward = fcSingleton<fcPlayerInfo>.Instance.IsGetArenaPointReward(fcSingleton<fcDataManager>.Instance._other_data._arenaPlayReward._rewardGroupKey);

        if (isActiveRegionReward)
        {
            fcSingleton<fcBattleManager>.Instance.battleResultInfo._receiveArenaReward = true;
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Arena.GetArenaPointRewardReq();
        }
    }

    /// <summary>
    /// All four overrides report false. Leaving the battle instead goes through the back button,
    /// which sends ExitBattleReq.
    /// </summary>
    public override bool IsActiveNextBattle()
    {
        return false;
    }

    public override bool IsActiveTryAgain()
    {
        return false;
    }

    public override bool IsActiveReturnWorldMap()
    {
        return false;
    }

    public override bool IsEnableReturnWorldMap()
    {
        return false;
    }

    void _OnClick_BackToWorldMap()
    {
        fcSingleton<fcNetManager>.Instance.m_packetHandler_Battle.ExitBattleReq();
    }

    void _OnClick_ShowStatis()
    {
        // The check uses activeInHierarchy, so while a parent is inactive a click activates the
        // page rather than hiding it.
        if (!_statistics_page_obj.activeInHierarchy)
        {
            _statistics_page_obj.SetActive(true);
            return;
        }
        else
        {
            _statistics_page_obj.SetActive(false);
            return;
        }
    }

    /// <summary>
    /// Steps heroes round-robin: one step per unfinished hero, then one frame's wait after each
    /// full pass. Each step grows _addRate by 0.2 × amount × deltaTime, clamped between 1 and the
    /// total, and adds it to _tempValue, so the counters accelerate. A hero completes when
    /// _tempValue passes its amount, which is then clamped to that amount.
    /// </summary>
    protected override IEnumerator _HeroInfoResult()
    {
        if (_heroInfos == null)
            yield break;

        yield return null;

        var count = 0;
        var loof = 0;

        while (count < _heroInfos.Length)
        {
            var process = _heroInfos[loof];

            if (!process._complete)
            {
                process._addRate = Mathf.Clamp(process._addRate + (Time.deltaTime * process._amountValue * .2f), 1f, process._totalValue);
                process._tempValue += process._addRate;

                if (process._amountValue < process._tempValue)
                {
                    process._tempValue = process._amountValue;
                    process._complete = true;
                    count++;
                }

                // Percent is relative to the total. Example: 1000 of 4000 shows 25.0%. A zero
                // total shows 0.
                var rate = process._totalValue != 0 ? process._tempValue / process._totalValue : 0;

                process._amount_text.text = string.Format("{0:f1}%", rate * 100);
                process._slider.value = rate;

                var heroInfo = process as Result_HeroInfo_Arena;
                // Heroes that were not sent out show the non-sortie text and an empty bar, while
                // still counting up their damage number.
                if (heroInfo != null && !heroInfo._sortie)
                {
                    process._amount_text.text = fcSingleton<fcGameText>.Instance.GetText("UI_BATTLE_RESULT_Arena_NonSortie");
                    process._slider.value = 0;
                }

                process._damageText.text = fcUIUtil.ConvertNumberToString(Mathf.RoundToInt(process._tempValue));
            }

            // The loop runs until every hero has completed. Completed heroes are skipped, but the
            // loop still advances past them.
            if (++loof >= _heroInfos.Length)
            {
                loof = 0;
                yield return null;
            }
        }
    }

    #endregion Overrides

    /// <summary>
    /// Adds the death icon, status text, survival time and sortie flag to the shared hero row.
    /// </summary>
    class Result_HeroInfo_Arena : Result_HeroInfo
    {
        internal Image _dieIcon;
        internal Text _alive_statusText;
        internal Text _survivalTime;
        internal bool _sortie = true;

        public Result_HeroInfo_Arena(GameObject obj)
            :base(obj)
        {
            _obj = obj;

            // A null object leaves every extra field null. The children are looked up by the names
            // "DieImage", "Status" and "PlayTime".
            if (_obj == null)
                return;

            _dieIcon = fcUIUtil.FindComponent<Image>(_obj, "DieImage");
            _alive_statusText = fcUIUtil.FindComponent<Text>(_obj, "Status");
            _survivalTime = fcUIUtil.FindComponent<Text>(_obj, "PlayTime");

            if (_alive_statusText != null)
                _alive_statusText.text = string.Empty;
        }

        public override void SetData(ResultHeroInfoData heroInfo, float total, float amount)
        {
            base.SetData(heroInfo, total, amount);
            // The death icon shows when the hero is not alive. Alive ticks are truncated to whole
            // seconds and printed as minutes:seconds, for example 125 gives 02:05. The sortie flag
            // is kept for _HeroInfoResult.
            _dieIcon.gameObject.SetActive(!heroInfo._isLive);
            var timeSpan = TimeSpan.FromSeconds((int)heroInfo._aliveTick);
            _survivalTime.text = string.Format("{0:d2}:{1:d2}", timeSpan.Minutes, timeSpan.Seconds);
            _sortie = heroInfo._sortie;
        }
    }
}

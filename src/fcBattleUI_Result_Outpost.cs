/*
 * Shows the end-of-battle result screen for outpost stages. A score panel counts up the step
 * reached, the total score, the step score and the time score, and then a "get reward" button lets
 * the player switch to a reward panel. The reward animations are queued only the first time that
 * panel is opened before the sequence finishes. StartResult stores the outpost result info before
 * the base flow runs, because the score coroutine reads it. _SetResultPlayFunc queues the score
 * animation and the menu fade, and _OnHandle_ShowRewardPanel appends the reward sequence later.
 * _rewardEnd keeps that sequence from being queued twice, and the base class's _isEnableSkip flag
 * lets every count-up loop finish in a single frame without its pauses.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// Result panel for outpost battles, built on the shared result flow of fcBattleUI_Result_Base.
/// </summary>
public class fcBattleUI_Result_Outpost : fcBattleUI_Result_Base
{
    [SerializeField] private GameObject _goRewardPanel;

    [SerializeField] private fcUIButton _btnShowResultPanel;

    [SerializeField] private Text _txtRewardDescription;
    /// <summary>
    /// Added at runtime in _OnAwake on the reward description text so it can fade in by alpha. It
    /// stays null when that text is not assigned, which is why each use is null-checked.
    /// </summary>
    private CanvasGroup _canvasGroupRewardDescription;

    [SerializeField] private Text _txtNoItemDescription;

    [SerializeField] private GameObject _goMenu;
    /// <summary>
    /// Created in _OnAwake on _goMenu. It starts transparent and non-clickable and is faded in by
    /// _PlayRewardEnd.
    /// </summary>
    private CanvasGroup _canvasGroupMenu;

    [SerializeField] private fcUIButton _btnTryAgain;
    [SerializeField] private fcUIButton _btnReturnToMain;

    [SerializeField] private CanvasGroup _canvasGroupBottomLine;

    [SerializeField] private GameObject _goScorePanel;

    [SerializeField] private Text _txtScoreDescription;
    private CanvasGroup _canvasGroupScoreDescription;

    [SerializeField] private CanvasGroup _canvasGroupScoreBG;

    [SerializeField] private Text _txtLastStepDescription;
    [SerializeField] private Text _txtLastStepValue;

    [SerializeField] private Text _txtTotalScoreDescription;
    [SerializeField] private Text _txtTotalScoreValue;

    [SerializeField] private CanvasGroup _canvasGroupClearTime;
    [SerializeField] private Text _txtClearTimeDescription;
    [SerializeField] private Text _txtClearTimeValue;

    [SerializeField] private CanvasGroup _canvasGroupClearScore;
    [SerializeField] private Text _txtClearScoreDescription;
    [SerializeField] private Text _txtClearScoreValue;

    [SerializeField] private fcUIButton _btn_getReward;

    /// <summary>
    /// Created lazily the first time SetButtonEffectState is asked to show it, then reused and only
    /// toggled afterwards.
    /// </summary>
    private fcEffectObject _effectReward;

    /// <summary>
    /// Set in StartResult before the base flow starts. The score count-up loops use it for their
    /// target values.
    /// </summary>
    private fcBattleManager.OutpostResultInfo _outpostResultInfo;

    /// <summary>
    /// Flipped on every call of OnHandle_ChangeResultPanel to choose which panel to show next.
    /// </summary>
    bool _isrewardbtn = false;

    /// <summary>
    /// Reset to false in _SetResultPlayFunc and set to true once the reward animations are queued.
    /// This keeps a second press of the reward button from queueing them again.
    /// </summary>
    bool _rewardEnd = false;

    /// <summary>
    /// Kept from _SetResultPlayFunc because the reward coroutines are queued later, when the reward
    /// button is pressed, and need this info then.
    /// </summary>
    fcContentRewardInfo _content_reward_info = null;

    public override fcE_UI_Type p_ui_type
    {
        get
        {
            return fcE_UI_Type.Panel_Battle_Result_Outpost;
        }
    }

    /// <summary>
    /// Fills localized labels and wires the button listeners. Every reference is null-checked, so a
    /// prefab may leave any of these out.
    /// </summary>
    protected override void _OnAwake()
    {
        if (_txtRewardDescription != null)
        {
            // The CanvasGroup is what lets plain Text fade, by changing alpha in the result
            // coroutines.
            _canvasGroupRewardDescription = fcUIUtil.CreateComponent<CanvasGroup>(_txtRewardDescription.gameObject);

            _txtRewardDescription.text = fcSingleton<fcGameText>.Instance.GetText("UI_Result_Reward", true);
        }

        if (_txtNoItemDescription != null)
        {
            _txtNoItemDescription.text = fcSingleton<fcGameText>.Instance.GetText("UI_BATTLE_RESULT_NoItemText", true);
        }

        if (_txtScoreDescription != null)
        {
            _canvasGroupScoreDescription = fcUIUtil.CreateComponent<CanvasGroup>(_txtScoreDescription.gameObject);

            _txtScoreDescription.text = fcSingleton<fcGameText>.Instance.GetText("UI_Outpost_Result_TotalScore", true);
        }

        if (_scrollRectRewardSlot != null)
        {
            _canvasGroupRewardSlotScroll = fcUIUtil.CreateComponent<CanvasGroup>(_scrollRectRewardSlot.gameObject);
        }

        if (_goMenu != null)
        {
            _canvasGroupMenu = fcUIUtil.CreateComponent<CanvasGroup>(_goMenu);
        }

        if (_btnTryAgain != null)
        {
            fcUIUtil.SetGameTextToChild(_btnTryAgain, "Text", "UI_BATTLE_RESULT_AgainBtn");

            _btnTryAgain.onClick.AddListener(_ButtonOnClick_TryAgain);
        }

        if (_btnReturnToMain != null)
        {
            fcUIUtil.SetGameTextToChild(_btnReturnToMain, "Text", "UI_BATTLE_RESULT_MoveWorldMapBtn");

            _btnReturnToMain.onClick.AddListener(_ButtonOnClick_ReturnMain);
        }

        if (_btnShowResultPanel != null)
        {
            _btnShowResultPanel.onClick.AddListener(_OnHandle_ShowScorePanel);
            fcUIUtil.SetGameTextToChild(_btnShowResultPanel, "Text", "UI_Outpost_Result_ShowScore");
        }

        if (_btn_getReward != null)
        {
            _btn_getReward.onClick.AddListener(_OnHandle_ShowRewardPanel);

            fcUIUtil.SetGameTextToChild(_btn_getReward, "Text", "UI_Outpost_Result_ShowReward");
        }

        if (_txtLastStepDescription != null)
        {
            _txtLastStepDescription.text = fcSingleton<fcGameText>.Instance.GetText("UI_Outpost_Result_FinalStep", true);
        }

        if (_txtTotalScoreDescription != null)
        {
            _txtTotalScoreDescription.text = fcSingleton<fcGameText>.Instance.GetText("UI_Outpost_Result_FinalScore", true);
        }

        if (_txtClearScoreDescription != null)
        {
            _txtClearScoreDescription.text = fcSingleton<fcGameText>.Instance.GetText("UI_Outpost_Result_ClearScore", true);
        }

        if (_txtClearTimeDescription != null)
        {
            _txtClearTimeDescription.text = fcSingleton<fcGameText>.Instance.GetText("UI_Outpost_Result_ClearTime", true);
        }
    }

    /// <summary>
    /// Puts every animated element into its starting state: transparent groups, empty value texts,
    /// and both panels hidden.
    /// </summary>
    protected override void _InitializeResult()
    {
        fcUIUtil.SetActive(_txtNoItemDescription, false);

        if (_canvasGroupMenu != null)
        {
            _canvasGroupMenu.alpha = 0.0f;
            // Raycasts stay blocked while the menu is invisible so its buttons cannot be pressed.
            // _PlayRewardEnd turns them back on after the fade.
            _canvasGroupMenu.blocksRaycasts = false;
        }

        if (_canvasGroupRewardDescription != null)
        {
            _canvasGroupRewardDescription.alpha = 0.0f;
        }

        if (_canvasGroupBottomLine != null)
        {
            _canvasGroupBottomLine.alpha = 0.0f;
        }

        if (_canvasGroupScoreBG != null)
        {
            _canvasGroupScoreBG.alpha = 0.0f;
        }

        if (_txtLastStepValue != null)
        {
            _txtLastStepValue.text = string.Empty;
        }

        if (_txtTotalScoreValue != null)
        {
            _txtTotalScoreValue.text = string.Empty;
        }

        if (_canvasGroupClearTime != null)
        {
            _canvasGroupClearTime.alpha = 0.0f;
        }

        if (_canvasGroupClearScore != null)
        {
            _canvasGroupClearScore.alpha = 0.0f;
        }

        if (_txtClearScoreValue != null)
        {
            _txtClearScoreValue.text = string.Empty;
        }

        if (_txtClearTimeValue != null)
        {
            _txtClearTimeValue.text = string.Empty;
        }

        fcUIUtil.SetActive(_goRewardPanel, false);
        fcUIUtil.SetActive(_goScorePanel, false);
        fcUIUtil.SetActive(_btnShowResultPanel, false);
        SetButtonEffectState(false);
    }

    public override void StartResult(fcBattleManager.BattleResultInfo battle_result_info, BattleResult battle_result)
    {
        // Taken from the battle manager before calling the base, so the stored info is in place
        // before any result coroutine reads it.
        SetOutpostResultInfo(fcSingleton<fcBattleManager>.Instance.outpostResultInfo);

        base.StartResult(battle_result_info, battle_result);
    }

    /// <summary>
    /// Retries the outpost. If IsStageEnterByResultPanel refuses entry, nothing happens.
    /// </summary>
    void _ButtonOnClick_TryAgain()
    {
        fcDataInfoStage _data_info_stage = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoStage>(fcSingleton<fcBattleManager>.Instance.SelectStageKey, fcE_DATAINFO_TYPE.Stage);

        bool result = fcSingleton<fcPlayerInfo>.Instance.IsStageEnterByResultPanel(_data_info_stage);

        if (result == false)
        {
            return;
        }

        // With a cleared step above zero, and outpost data for that weekday and step whose
        // stageSkipStep is over 1, the player is asked first through a popup. In every other case
        // the start request goes out at once, with second argument true and last argument false.
        if (fcSingleton<fcPlayerInfo>.Instance.outpostInfo.clear_step > 0)
        {
            fcDataInfoOutpost outpostData = fcSingleton<fcDataManager>.Instance.GetOutpostData(fcSingleton<fcPlayerInfo>.Instance.outpostInfo.wday, fcSingleton<fcPlayerInfo>.Instance.outpostInfo.clear_step);
            if (outpostData != null && outpostData.stageSkipStep > 1)
            {
                // The weekday number selects a filter text, which is substituted for {Value} in
                // the continue prompt.
                string item = fcSingleton<fcGameText>.Instance.GetText(string.Format("UI_Preference_Outpost_Filter{0}", fcSingleton<fcPlayerInfo>.Instance.outpostInfo.wday), true);
                string content = fcSingleton<fcGameText>.Instance.GetText("UI_Outpost_Continued", true);
                fcSingleton<fcUIManager>.Instance.ShowAskContinueOutpostPopup(content.Replace("{Value}", item), MessageBoxHandle_StartOutpost);
            }
            else
            {
                fcSingleton<fcNetManager>.Instance.m_packetHandler_Outpost.StartOutpostReq(fcSingleton<fcBattleManager>.Instance.SelectStageKey, true, fcSingleton<fcPlayerInfo>.Instance.GetContentUseHeroDeckIndex(StageType.Outpost), fcSingleton<fcPlayerInfo>.Instance.p_talentPointPreset, false);
            }
        }
        else
        {
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Outpost.StartOutpostReq(fcSingleton<fcBattleManager>.Instance.SelectStageKey, true, fcSingleton<fcPlayerInfo>.Instance.GetContentUseHeroDeckIndex(StageType.Outpost), fcSingleton<fcPlayerInfo>.Instance.p_talentPointPreset, false);
        }
    }

    /// <summary>
    /// Handles the popup answer. Both start requests pass false as the second argument, and they
    /// differ only in the last argument: false for Beginning, true for Continue. Cancel sends
    /// nothing.
    /// </summary>
    void MessageBoxHandle_StartOutpost(fcUI_AskContinueOutpostPopup.MessageType eType)
    {
        switch (eType)
        {
            case fcUI_AskContinueOutpostPopup.MessageType.Beginning:
                {
                    fcSingleton<fcNetManager>.Instance.m_packetHandler_Outpost.StartOutpostReq(fcSingleton<fcBattleManager>.Instance.SelectStageKey, false, fcSingleton<fcPlayerInfo>.Instance.GetContentUseHeroDeckIndex(StageType.Outpost), fcSingleton<fcPlayerInfo>.Instance.p_talentPointPreset, false);
                }
                break;
            case fcUI_AskContinueOutpostPopup.MessageType.Continue:
                {
                    fcSingleton<fcNetManager>.Instance.m_packetHandler_Outpost.StartOutpostReq(fcSingleton<fcBattleManager>.Instance.SelectStageKey, false, fcSingleton<fcPlayerInfo>.Instance.GetContentUseHeroDeckIndex(StageType.Outpost), fcSingleton<fcPlayerInfo>.Instance.p_talentPointPreset, true);
                }
                break;
            case fcUI_AskContinueOutpostPopup.MessageType.Cancel:
                break;
        }
    }

    void _ButtonOnClick_ReturnMain()
    {
        fcSingleton<fcNetManager>.Instance.m_packetHandler_Battle.ExitBattleReq();
    }

    void SetOutpostResultInfo(fcBattleManager.OutpostResultInfo outpost_result_info)
    {
        _outpostResultInfo = outpost_result_info;
    }

    /// <summary>
    /// Queues only the score animation and the menu fade. The reward animations are added later by
    /// _OnHandle_ShowRewardPanel, and resetting _rewardEnd here allows that to happen once.
    /// </summary>
    protected override void _SetResultPlayFunc(fcContentRewardInfo content_reward_info, BattleResult battle_result)
    {
        _content_reward_info = content_reward_info;

        _AddResultPlayFunc(_PlayResultScorePanel());

        _AddResultPlayFunc(_PlayRewardEnd());
        _rewardEnd = false;
    }

    /// <summary>
    /// Score panel sequence: fade in the title, fade in the background, count up the step, count up
    /// the total, reveal and count up the step score, then reveal and count up the time score. When
    /// _isEnableSkip is true, each loop runs to its end without yielding and the pauses are
    /// skipped.
    /// </summary>
    IEnumerator _PlayResultScorePanel()
    {
        yield return null;
        fcUIUtil.SetActive(_goScorePanel, true);
        // The score panel is now active, so this shows the get-reward button and hides the other
        // three buttons.
        SetBtnActive();

        if (_canvasGroupScoreDescription != null)
        {
            while (_canvasGroupScoreDescription.alpha < 1.0f)
            {
                // A rate of 2 per second makes this fade take about 0.5 s. The background fade
                // below uses 3 per second, about 0.33 s.
                _canvasGroupScoreDescription.alpha = Mathf.Clamp(_canvasGroupScoreDescription.alpha + (Time.deltaTime * 2.0f), 0.0f, 1.0f);

                if (_isEnableSkip == false)
                {
                    yield return null;
                }
            }
        }

        if (_canvasGroupScoreBG != null)
        {
            while (_canvasGroupScoreBG.alpha < 1.0f)
            {
                _canvasGroupScoreBG.alpha = Mathf.Clamp(_canvasGroupScoreBG.alpha + (Time.deltaTime * 3.0f), 0.0f, 1.0f);

                if (_isEnableSkip == false)
                {
                    yield return null;
                }
            }

            if (_isEnableSkip == false)
            {
                yield return new WaitForSeconds(0.25f);
            }
        }

        if (_txtLastStepValue != null)
        {
            int clearStep = 0;
            float addRate = 1.0f;

            fcGameText.SetText("UI_Outpost_Step");
            fcGameText.Replace("{Step}", clearStep + string.Empty);

            _txtLastStepValue.text = fcGameText.p_temp_text;

            // Each frame addRate grows by deltaTime × 0.2 × clear_step, and its integer part is
            // added, so the counter speeds up. Example: clear_step 50 at 0.016 s frames adds 0.16
            // per frame, so steps of 1 become 2 after about seven frames. A clear_step of 0 skips
            // the loop and leaves step 0 shown.
            while (clearStep < _outpostResultInfo.outpostInfo.clear_step)
            {
                addRate = Mathf.Clamp(addRate + (Time.deltaTime * 0.2f * fcSingleton<fcBattleManager>.Instance.outpostResultInfo.outpostInfo.clear_step), 0.0f, fcSingleton<fcBattleManager>.Instance.outpostResultInfo.outpostInfo.clear_step);
                clearStep += (int)addRate;

                // Truncated increments can overshoot, so the value is capped to show the exact
                // final step.
                if (clearStep > _outpostResultInfo.outpostInfo.clear_step)
                {
                    clearStep = _outpostResultInfo.outpostInfo.clear_step;
                }

                fcGameText.SetText("UI_Outpost_Step");
                fcGameText.Replace("{Step}", clearStep + string.Empty);

                _txtLastStepValue.text = fcGameText.p_temp_text;

                if (_isEnableSkip == false)
                {
                    yield return null;
                }
            }

            if (_isEnableSkip == false)
            {
                yield return new WaitForSeconds(0.25f);
            }
        }

        if (_txtTotalScoreValue != null)
        {
            // The total is the step points plus the time points. If the sum is zero or less, the
            // loop never runs and the text stays empty, as _InitializeResult left it.
            int resultTotalPoint = fcSingleton<fcBattleManager>.Instance.outpostResultInfo.total_step_point + fcSingleton<fcBattleManager>.Instance.outpostResultInfo.total_time_point;
            int totalScore = 0;
            float addRate = 1.0f;

            while (totalScore < resultTotalPoint)
            {
                // Example: a total of 1000 at 0.016 s frames raises addRate by 3.2 per frame (4.2,
                // 7.4, 10.6…), adding 4, 7, 10… so large totals finish in well under a second.
                addRate = Mathf.Clamp(addRate + (Time.deltaTime * 0.2f * resultTotalPoint), 0.0f, resultTotalPoint);
                totalScore += (int)addRate;

                if (totalScore > resultTotalPoint)
                {
                    totalScore = resultTotalPoint;
                }

                fcGameText.SetText("UI_Outpost_Result_TotalScore_Value");
                fcGameText.Replace("{Value}", fcUIUtil.ConvertNumberToString(totalScore));

                _txtTotalScoreValue.text = fcGameText.p_temp_text;

                if (_isEnableSkip == false)
                {
                    yield return null;
                }
            }

            if (_isEnableSkip == false)
            {
                yield return new WaitForSeconds(0.25f);
            }
        }

        // The alpha check reveals the row only when it is not already fully visible. It then
        // pauses 0.5 s unless skipping.
        if ((_canvasGroupClearScore != null) && (_canvasGroupClearScore.alpha != 1.0f))
        {
            _canvasGroupClearScore.alpha = 1.0f;

            if (_isEnableSkip == false)
            {
                yield return new WaitForSeconds(0.5f);
            }
        }

        if (_txtClearScoreValue != null)
        {
            int point = 0;
            float addRate = 1.0f;

            fcGameText.SetText("UI_Outpost_Result_Score_Value");
            fcGameText.Replace("{Value}", fcUIUtil.ConvertNumberToString(point));

            _txtClearScoreValue.text = fcGameText.p_temp_text;

            while (point < _outpostResultInfo.total_step_point)
            {
                // The lower clamp of 1 guarantees progress on every frame. Mathf.Min keeps the
                // last step from passing total_step_point. With zero step points the text simply
                // shows the formatted 0.
                addRate = Mathf.Clamp(addRate + (Time.deltaTime * 0.2f * _outpostResultInfo.total_step_point), 1.0f, _outpostResultInfo.total_step_point);

                point = Mathf.Min(point + (int)addRate, _outpostResultInfo.total_step_point);

                fcGameText.SetText("UI_Outpost_Result_Score_Value");
                fcGameText.Replace("{Value}", fcUIUtil.ConvertNumberToString(point));
                _txtClearScoreValue.text = fcGameText.p_temp_text;

                if (_isEnableSkip == false)
                {
                    yield return null;
                }
            }

            if (_isEnableSkip == false)
            {
                yield return new WaitForSeconds(0.25f);
            }
        }

        if ((_canvasGroupClearTime != null) && (_canvasGroupClearTime.alpha != 1.0f))
        {
            _canvasGroupClearTime.alpha = 1.0f;

            if (_isEnableSkip == false)
            {
                yield return new WaitForSeconds(0.5f);
            }
        }

        if (_txtClearTimeValue != null)
        {
            // scoreRate runs from 0 to 1 in about 0.5 s, scaling both the shown time and the time
            // points. Example: with 300 time points at rate 0.5 the value shows 150. The last pass
            // always uses rate 1, so the final values are exact.
            float scoreRate = 0;

            while (scoreRate < 1.0f)
            {
                scoreRate = Mathf.Clamp(scoreRate + (Time.deltaTime * 2.0f), 0.0f, 1.0f);

                fcGameText.SetText("UI_Outpost_Result_ClearTime_Value");
                // The duration is shown by formatting the current time plus battle_time ×
                // scoreRate seconds with GetTimeShortString.
                fcGameText.Replace("{Time}", fcSingleton<fcGameText>.Instance.GetTimeShortString(System.DateTime.Now.AddSeconds((double)_outpostResultInfo.battle_time * scoreRate)));
                fcGameText.Replace("{Value}", fcUIUtil.ConvertNumberToString((int)(_outpostResultInfo.total_time_point * scoreRate)));

                _txtClearTimeValue.text = fcGameText.p_temp_text;

                if (_isEnableSkip == false)
                {
                    yield return null;
                }
            }

            if (_isEnableSkip == false)
            {
                yield return new WaitForSeconds(0.5f);
            }
        }
        // The reward-box effect is attached only while the get-reward button is actually active.
        SetButtonEffectState((_btn_getReward != null) ? _btn_getReward.gameObject.activeSelf : false);
    }

    /// <summary>
    /// Fades in the reward panel's description. Clearing _isEnableSkip first means a skip used on
    /// the score panel does not carry over into this fade.
    /// </summary>
    IEnumerator _PlayResultRewardPanel()
    {
        yield return null;

        _isEnableSkip = false;

        fcUIUtil.SetActive(_goRewardPanel, true);

        if (_canvasGroupRewardDescription != null)
        {
            while (_canvasGroupRewardDescription.alpha < 1.0f)
            {
                _canvasGroupRewardDescription.alpha = Mathf.Clamp(_canvasGroupRewardDescription.alpha + (Time.deltaTime * 3.0f), 0.0f, 1.0f);

                if (_isEnableSkip == false)
                {
                    yield return null;
                }
            }

            if (_isEnableSkip == false)
            {
                yield return new WaitForSeconds(0.2f);
            }
        }
    }

    /// <summary>
    /// Enables input on the reward slot scroll, then fades the menu in over about 1 s. This fade
    /// always yields per frame, regardless of skip. Menu buttons become clickable only after the
    /// menu is fully opaque.
    /// </summary>
    protected override IEnumerator _PlayRewardEnd()
    {
        if (_canvasGroupRewardSlotScroll != null)
        {
            _canvasGroupRewardSlotScroll.blocksRaycasts = true;
        }

        if (_canvasGroupMenu != null)
        {
            while (_canvasGroupMenu.alpha < 1.0f)
            {
                _canvasGroupMenu.alpha = Mathf.Clamp(_canvasGroupMenu.alpha + (Time.deltaTime * 1f), 0.0f, 1.0f);
                yield return null;
            }
        }

        if (_canvasGroupMenu != null)
        {
            _canvasGroupMenu.blocksRaycasts = true;
        }
    }

    /// <summary>
    /// Alternates between the reward and score panels using _isrewardbtn. The first call shows the
    /// reward panel.
    /// </summary>
    private void OnHandle_ChangeResultPanel()
    {
        _isrewardbtn = !_isrewardbtn;
        if (_isrewardbtn)
        {
            _OnHandle_ShowRewardPanel();
        }
        else
        {
            _OnHandle_ShowScorePanel();
        }
    }

    /// <summary>
    /// Once _isAnimationDone is set, the method only swaps panels. Before that, it hides the score
    /// panel and, on the first call only, queues the reward sequence: event, gold, talent points,
    /// hero exp, heroes, items, jewels, equipment, stamina, then the end animation.
    /// _PlayResultRewardPanel activates the reward panel.
    /// </summary>
    void _OnHandle_ShowRewardPanel()
    {
        if(_isAnimationDone == true)   
        {
            fcUIUtil.SetActive(_goRewardPanel, true);
            fcUIUtil.SetActive(_goScorePanel, false);
        }
        else    
        {
            fcUIUtil.SetActive(_goScorePanel, false);

            if (_rewardEnd == false)
            {
                _AddResultPlayFunc(_PlayResultRewardPanel());
                _AddResultPlayFunc(_PlayEventReward(_content_reward_info));
                _AddResultPlayFunc(_PlayRewardGold(_content_reward_info));
                _AddResultPlayFunc(_PlayRewardTalentPoint(_content_reward_info));
                _AddResultPlayFuncByHeroExp();
                _AddResultPlayFunc(_PlayRewardHero(_content_reward_info));
                _AddResultPlayFunc(_PlayRewardItem(_content_reward_info));
                _AddResultPlayFunc(_PlayRewardJewel(_content_reward_info));
                _AddResultPlayFunc(_PlayRewardEquip(_content_reward_info));
                _AddResultPlayFunc(_PlayRewardStamina(_content_reward_info));
                _AddResultPlayFunc(_EndAnimation());
                _rewardEnd = true;
            }
        }
        // With the score panel hidden, this hides the get-reward button and shows the show-score,
        // return and try-again buttons.
        SetBtnActive();
    }

    void _OnHandle_ShowScorePanel()
    {
        fcUIUtil.SetActive(_goRewardPanel, false);
        fcUIUtil.SetActive(_goScorePanel, true);
        // Closes any player tooltip that may have been opened over the reward slots before
        // switching back.
        fcUI_PlayerTooltip.p_instance.CloseTooltip(true);
        SetBtnActive();
    }

    /// <summary>
    /// Every button's visibility follows _goScorePanel.activeSelf alone. Unlike _OnAwake, it
    /// dereferences all four buttons and the score panel without checks, so they must be assigned.
    /// </summary>
    void SetBtnActive()
    {
        fcUIUtil.SetActive(_btn_getReward.gameObject, _goScorePanel.activeSelf);
        fcUIUtil.SetActive(_btnShowResultPanel.gameObject, !_goScorePanel.activeSelf);
        fcUIUtil.SetActive(_btnReturnToMain.gameObject, !_goScorePanel.activeSelf);
        fcUIUtil.SetActive(_btnTryAgain.gameObject, !_goScorePanel.activeSelf);
    }

    /// <summary>
    /// The effect is created under the get-reward button only when first needed, with its scale
    /// reset to one. Later calls only toggle it.
    /// </summary>
    void SetButtonEffectState(bool active)
    {
        if (_effectReward == null && active == true)
        {
            _effectReward = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.OutpostRewardBox, _btn_getReward.gameObject, 1);
            _effectReward.transform.localScale = Vector3.one;
        }

        fcUIUtil.SetActive(_effectReward, active);
    }

    /// <summary>
    /// Reports that this result screen uses tooltips.
    /// </summary>
    public override bool IsUseToolTip()
    {
        return true;
    }
}

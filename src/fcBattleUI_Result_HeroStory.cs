/*
 * Runs the battle result panel for hero story stages. It fades in the reward header, the progress
 * gauge and the bottom line, then animates the gauge from the previous story step to the new one.
 * It also shows four reward slots, each completed by a multiple of three steps. _SetResultPlayFunc
 * queues _PlayResult ahead of the shared reward animations. _PlayResult starts
 * UpdateRewardGauge_Co and then ramps _stageRewardPointRate, which that coroutine reads to
 * interpolate the gauge. When it ends, SetRewardIcon marks any claimable slot, whose click sends a
 * claim request, and the pending reward and a hero level check decide the next battle buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;


public class fcBattleUI_Result_HeroStory : fcBattleUI_Result_Base
{
    public override fcE_UI_Type p_ui_type { get { return fcE_UI_Type.Panel_Battle_Result_HeroStory; } }
    /// <summary>
    /// Header text above the reward slots; _OnAwake fills it from game text and gives its object a
    /// CanvasGroup so _PlayResult can fade it in from alpha 0.
    /// </summary>
    [SerializeField]
    private Text _txtRewardDesc = null;
    private CanvasGroup _canvasGroupRewardDesc = null;
    [SerializeField]
    private Text _txtNoItemDesc = null;
    [SerializeField]
    private fcUIButton[] _lstRewardBtn = new fcUIButton[4];
    [SerializeField]
    private Image[] _lstRewardIcon = new Image[4];
    [SerializeField]
    private GameObject[] _lstAbleReward = new GameObject[4];
    [SerializeField]
    private Slider _sliderRewardGauge = null;
    /// <summary>
    /// Added on the gauge slider's parent in _OnAwake, so the whole gauge block fades together.
    /// </summary>
    private CanvasGroup _canvasGroupRewardGauge = null;
    [SerializeField]
    private Text _txtStageRewardStatus = null;
    [SerializeField]
    private Text _txtStageRewardDesc = null;
    [SerializeField]
    private CanvasGroup _canvasGroupBottomLine = null;

    [SerializeField]
    private Text _play_time;
    /// <summary>
    /// Shared progress from 0 to 1: _PlayResult raises it at 2 per second after the fades, and
    /// UpdateRewardGauge_Co uses it to interpolate between the previous and new step.
    /// </summary>
    private float _stageRewardPointRate = 0;
    private int _rewardGroupKey = 0;
    /// <summary>
    /// Slot whose reward can be claimed now, or -1 when none; OnHandle_ShowToolTip reads it to
    /// decide whether tooltips appear.
    /// </summary>
    private int _rewardIndex = -1;

    /// <summary>
    /// Becomes true once SetRewardIcon finds a claimable slot and stays true until
    /// _InitializeResult clears it; it hides and blocks the next battle.
    /// </summary>
    private bool _isRewardStage = false;
    /// <summary>
    /// Set at the end of UpdateRewardGauge_Co: the step rose and every hero needed for the next
    /// step is owned at the required level.
    /// </summary>
    private bool _isAbleNextBattle = false;

    private fcBattleUI_ToolTip _toolTip = null;

    protected override void _OnAwake()
    {
        if (_txtRewardDesc)
        {
            _txtRewardDesc.text = fcSingleton<fcGameText>.Instance.GetText("UI_Result_Reward");
            // The added CanvasGroup lets the text fade as a unit in _PlayResult.
            _canvasGroupRewardDesc = fcUIUtil.CreateComponent<CanvasGroup>(_txtRewardDesc.gameObject);
        }

        if (_txtNoItemDesc)
        {
            _txtNoItemDesc.text = fcSingleton<fcGameText>.Instance.GetText("UI_BATTLE_RESULT_NoItemText");
        }

        if (_sliderRewardGauge)
        {
            _canvasGroupRewardGauge = fcUIUtil.CreateComponent<CanvasGroup>(_sliderRewardGauge.transform.parent.gameObject);
        }

        if (_txtStageRewardDesc)
        {
            _txtStageRewardDesc.text = fcSingleton<fcGameText>.Instance.GetText("UI_HeroStoryResultRewardDesc");
        }

        GameObject uiObj = null;
        // The tooltip is created under this panel and closed at once, so it shows only while a
        // slot is held down.
        fcUIUtil.CreateUIInstanceObject(out uiObj, fcResourceManager.LoadPrefab("UIB_ToolTip"), this.gameObject);
        _toolTip = uiObj.GetComponent<fcBattleUI_ToolTip>();
        if (_toolTip)
        {
            _toolTip.CloseToolTip();
        }

        for (int i = 0; i < _lstRewardBtn.Length; i++)
        {
            if (_lstRewardBtn[i] != null)
            {
                // Copying i gives each lambda its own slot number; the for loop variable is
                // shared, so capturing it would hand every listener its final value.
                int index = i;

                // Holding a slot shows its reward tooltip, releasing closes it, and a click tries
                // to claim the reward.
                _lstRewardBtn[i].onPressDown.AddListener(() => { OnHandle_ShowToolTip(index); });
                _lstRewardBtn[i].onPressUp.AddListener(OnHandler_CloseToolTip);
                _lstRewardBtn[i].onClick.AddListener(() => { OnHandle_ReceiveReward(index); });
            }
        }
    }

    protected override void _InitializeResult()
    {
        fcUIUtil.SetActive(_txtNoItemDesc, false);

        if (_canvasGroupRewardDesc)
        {
            _canvasGroupRewardDesc.alpha = 0.0f;
        }

        if (_sliderRewardGauge)
        {
            _sliderRewardGauge.value = 0.0f;
        }

        if (_canvasGroupRewardGauge)
        {
            _canvasGroupRewardGauge.alpha = 0.0f;
        }

        if (_canvasGroupBottomLine)
        {
            _canvasGroupBottomLine.alpha = 0.0f;
        }

        _stageRewardPointRate = 0.0f;
        _rewardGroupKey = 0;

        _isRewardStage = false;

        if (_play_time != null)
        {
            // Play time is the stage's comparison time minus the battle time left; for example 180
            // and 45 give 135 seconds.
            float currentTime = fcSingleton<fcBattleManager>.Instance.GetCompareStageTime(fcSingleton<fcBattleManager>.Instance.selectStageData._sectorIndex);
            float playTimer = currentTime - fcSingleton<fcBattleManager>.Instance.RemainBattleTime;

            _play_time.text = fcUIUtil.GetTimeSpanText(TimeSpan.FromSeconds(playTimer));
        }

        // The claim flag starts false and is raised only when the player clicks a claimable slot.
        fcSingleton<fcBattleManager>.Instance.battleResultInfo._heroStoryAbleReceiveReward = false;

        // _rewardGroupKey was just zeroed, so this drawing of the earlier progress marks no slot
        // claimable; a slot completed exactly by this step gets the finished icon and a disabled
        // button.
        SetRewardIcon(fcSingleton<fcBattleManager>.Instance.battleResultInfo._prevHeroStoryStep);
    }

    protected override void _SetResultPlayFunc(fcContentRewardInfo content_reward_info, BattleResult battle_result)
    {
        // Iterator bodies run only when enumerated, so SetRewardGroupKey below runs before
        // _PlayResult and its gauge coroutine reach SetRewardIcon.
        _AddResultPlayFunc(_PlayResult());

        SetRewardGroupKey();

        _AddResultPlayFunc(_PlayEventReward(content_reward_info));
        _AddResultPlayFunc(_PlayRewardGold(content_reward_info));
        _AddResultPlayFunc(_PlayRewardTalentPoint(content_reward_info));
        _AddResultPlayFuncByHeroExp();
        _AddResultPlayFunc(_PlayRewardHero(content_reward_info));
        _AddResultPlayFunc(_PlayRewardItem(content_reward_info));
        _AddResultPlayFunc(_PlayRewardJewel(content_reward_info));
        _AddResultPlayFunc(_PlayRewardEquip(content_reward_info));
        _AddResultPlayFunc(_PlayRewardStamina(content_reward_info));
        _AddResultPlayFunc(_PlayRewardEnd());
        _AddResultPlayFunc(_EndAnimation());
    }

    public void SetRewardGroupKey()
    {
        // With no player info for this story group, _rewardGroupKey stays 0 and no slot can become
        // claimable.
        HeroStoryInfo info = fcSingleton<fcPlayerInfo>.Instance.GetHeroStoryInfo(fcSingleton<fcBattleManager>.Instance.battleResultInfo._heroStoryGroupKey);
        if (info != null)
        {
            _rewardGroupKey = info._reward_group_key;
        }
    }

    public void SetRewardIcon(int step)
    {
        // step / 3.0f keeps the fraction, so isActiveReward holds only on a multiple of three
        // with a reward group key set. Example: step 7 gives 2.33, not 2.
        float rewardStep = step / 3.0f;
        bool isActiveReward = (((int)rewardStep == rewardStep) && (_rewardGroupKey > 0));

        // Cleared on each call, so only the slot matched below can become the claimable one.
        _rewardIndex = -1;

        for (int i = 0; i < _lstRewardIcon.Length; i++)
        {
            // Slots below the whole number of finished groups count as complete; step 7 completes
            // slots 0 and 1.
            bool isCompleteReward = ((int)rewardStep > i);

            // This holds only when rewardStep is a whole number equal to i + 1. Example: step 6
            // gives 2.0, so slot 1 becomes claimable if a group key is set, slot 0 gets the
            // finished icon with its button disabled, and slots 2 and 3 keep the mail icon.
            if (((rewardStep - 1) == i) && isCompleteReward)
            {
                _lstAbleReward[i].SetActive(isActiveReward);
                _lstRewardBtn[i].enabled = isActiveReward;

                // Once true, later calls cannot clear it here.
                if (!_isRewardStage)
                    _isRewardStage = isActiveReward;

                if (isActiveReward)
                    _rewardIndex = i;
                else
                    _lstRewardIcon[i].sprite = fcResourceManager.Load<Sprite>("UI_ArenaRewardIcon");
            }
            else
            {
                // Completed slots disable their button, while pending slots keep theirs enabled.
                _lstRewardBtn[i].enabled = !isCompleteReward;
                _lstAbleReward[i].SetActive(false);
                _lstRewardIcon[i].sprite = fcResourceManager.Load<Sprite>(isCompleteReward ? "UI_ArenaRewardIcon" : "UI_Activity_MailIcon");
            }
        }
    }

    IEnumerator _PlayResult()
    {
        // While skipping is on, the fade loops below skip their yields, so each one completes
        // within the same frame.
        if (!_isEnableSkip)
            yield return null;

        if (_canvasGroupRewardDesc)
        {
            while (_canvasGroupRewardDesc.alpha < 1.0f)
            {
                _canvasGroupRewardDesc.alpha = Mathf.Clamp(_canvasGroupRewardDesc.alpha + Time.deltaTime * 3.0f, 0.0f, 1.0f);

                if (!_isEnableSkip)
                    yield return null;
            }

            if (!_isEnableSkip)
                yield return new WaitForSeconds(0.2f);
        }

        // This yield and the final ramp always take real frames, even when skipping.
        yield return null;    
        while (_canvasGroupRewardGauge.alpha < 1.0f)
        {
            _canvasGroupRewardGauge.alpha = Mathf.Clamp(_canvasGroupRewardGauge.alpha + Time.deltaTime * 3.0f, 0.0f, 1.0f);

            if (!_isEnableSkip)
                yield return null;
        }

        // Starts the gauge coroutine, which runs alongside the rest of this method and follows
        // _stageRewardPointRate.
        UpdateRewardGuage();

        while (_canvasGroupBottomLine.alpha < 1.0f)
        {
            _canvasGroupBottomLine.alpha = Mathf.Clamp(_canvasGroupBottomLine.alpha + Time.deltaTime * 3.0f, 0.0f, 1.0f);

            if (!_isEnableSkip)
                yield return null;
        }

        // At 2 per second this takes about half a second of frames, and the gauge interpolates
        // while it runs.
        while (_stageRewardPointRate < 1.0f)
        {
            _stageRewardPointRate = Mathf.Clamp(_stageRewardPointRate + Time.deltaTime * 2.0f, 0.0f, 1.0f);

            yield return null;
        }
    }
    
    public void UpdateRewardGuage()
    {
        // Stopping by name first restarts the animation, so two copies never run at once.
        StopCoroutine("UpdateRewardGauge_Co");
        StartCoroutine("UpdateRewardGauge_Co");
    }

    IEnumerator UpdateRewardGauge_Co()
    {
        // Stages of any other type leave the gauge untouched.
        if (fcSingleton<fcBattleManager>.Instance.selectStageData._stageType != StageType.HeroStory)
            yield break;

        int prevStep = fcSingleton<fcBattleManager>.Instance.battleResultInfo._prevHeroStoryStep;
        int step = fcSingleton<fcBattleManager>.Instance.battleResultInfo._heroStoryStep;

        // A loss, or a replay that did not raise the step, keeps the previous step, so the gauge
        // and icons show the old progress.
        bool win = prevStep < step;
        if (win == false)
            step = prevStep;

        // Example: prevStep 5 with a maximum of 12 starts the gauge at 0.4167, shown as 41.67.
        float value = (float)prevStep / (float)fcSingleton<fcDataManager>.Instance._other_data._heroStory_MaxStep;
        SetRewardProgress(value);

        float rateValue = value;
        if (win)
        {
            while (_stageRewardPointRate < 1.0f)
            {
                // With step 6, a rate of 0.5 gives 5.5 points and 0.4583 of the gauge; the value
                // is capped at 1.
                float current_point = (float)prevStep + (float)(step - prevStep) * _stageRewardPointRate;
                rateValue = Mathf.Min(current_point / (float)(fcSingleton<fcDataManager>.Instance._other_data._heroStory_MaxStep), 1.0f);

                SetRewardProgress(rateValue);

                yield return null;
            }
        }

        rateValue = Mathf.Min((float)(step) / (float)(fcSingleton<fcDataManager>.Instance._other_data._heroStory_MaxStep), 1.0f);

        // The icons are redrawn with the final step only after the animation, by which time
        // _rewardGroupKey has been set.
        SetRewardIcon(step);
        SetRewardProgress(rateValue);

        // 다음 전투가 가능한가 체크한다.

        fcDataInfoHeroStory data = fcSingleton<fcDataManager>.Instance.GetHeroStoryByGroupKeyAndStep(fcSingleton<fcBattleManager>.Instance.battleResultInfo._heroStoryGroupKey, step + 1);

        // The next step's data lists the required heroes and their levels in parallel lists; if
        // there is no data for step + 1, the check passes.
        bool enableNextBattle = true;
        if (data != null)
        {
            for (int i = 0; i < data._lstHeroKey.Count; i++)
            {
                HeroInfo info = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfoByKey(data._lstHeroKey[i]);

                // A missing hero, or one below the required level, blocks the next battle.
                if (info == null || info.level < data._lstHeroLevel[i])
                {
                    enableNextBattle = false;
                    break;
                }
            }
        }

        // A loss never enables the next battle, whatever the hero check says.
        _isAbleNextBattle = win && enableNextBattle;
    }

    private void SetRewardProgress(float rate)
    {
        if (_sliderRewardGauge)
        {
            _sliderRewardGauge.value = rate;
        }

        // fcGameText's shared temporary text is edited in place, so SetText must come before
        // Replace and p_temp_text is read last; a rate of 0.5 shows 50.00.
        fcGameText.SetText("UI_RegionReward_Clear_Percent");
        fcGameText.Replace("{Value}", string.Format("{0:f2}", rate * 100));

        if (_txtStageRewardStatus)
        {
            _txtStageRewardStatus.text = fcGameText.p_temp_text;
        }
    }

    private void OnHandle_ReceiveReward(int index)
    {
        // Only a slot that SetRewardIcon marked claimable, with a group key set, sends a request,
        // and the request carries the story group key rather than the slot.
        if (_rewardGroupKey > 0 && _lstAbleReward[index].activeSelf)
        {
            fcSingleton<fcBattleManager>.Instance.battleResultInfo._heroStoryAbleReceiveReward = true;
            fcSingleton<fcNetManager>.Instance.m_packetHandler_System.Packet_ReceiveHeroStoryRewardReq(fcSingleton<fcBattleManager>.Instance.battleResultInfo._heroStoryGroupKey);
        }
    }

    private void OnHandle_ShowToolTip(int index)
    {
        // Tooltips appear only when no slot is claimable or when this slot is not the claimable
        // one.
        if (_rewardIndex == -1 || _lstAbleReward[index].activeSelf == false)
        {
            // With four icons, slot indexes 0 to 3 map to steps 3, 6, 9 and 12, the steps that
            // complete each slot.
            int step = ((index + 1) * (_lstRewardIcon.Length - 1));

            fcDataInfoHeroStory data = fcSingleton<fcDataManager>.Instance.GetHeroStoryByGroupKeyAndStep(fcSingleton<fcBattleManager>.Instance.battleResultInfo._heroStoryGroupKey, step);
            if (data != null)
            {
                List<fcDataInfoReward> lstReward = fcSingleton<fcDataManager>.Instance.GetRewardGroupData(data._rewardGroupKey);

                if ((lstReward != null) && (lstReward.Count > 0))
                {
                    StringBuilder tooltipText = new StringBuilder();

                    for (int i = 0; i < lstReward.Count; i++)
                    {
                        string uiText = fcSingleton<fcGameText>.Instance.GetText("UI_RewardSubTitle_Text");
                        string name = string.Empty;

                        // Only talent points and items get a name; other reward types keep an
                        // empty name and are left out of the tooltip.
                        switch (lstReward[i]._rewardType)
                        {
                            case fcE_REWARD_TYPE.Player_Point:
                                name = fcSingleton<fcGameText>.Instance.GetText("UI_ActivityPanel_Talent");
                                break;

                            case fcE_REWARD_TYPE.Item_Key:
                                fcDataInfoItem infoItem = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(lstReward[i]._rewardKey, fcE_DATAINFO_TYPE.Item);
                                if (infoItem != null)
                                    name = infoItem._name;
                                break;
                        }

                        if (name != string.Empty)
                        {
                            uiText = uiText.Replace("{Name}", name);
                            uiText = uiText.Replace("{Amount}", lstReward[i]._rewardValue.ToString());

                            tooltipText.AppendFormat(uiText);

                            if (i != lstReward.Count - 1)
                                tooltipText.Append("\n");
                        }
                    }

                    _toolTip.ShowTooltip(string.Empty, tooltipText.ToString());
                    // The tooltip is placed 10 units above the pressed slot's icon.
                    _toolTip.CalcTooltipPosition(_lstRewardIcon[index].gameObject, Vector3.up * 10.0f);
                }
            }
        }
    }

    private void OnHandler_CloseToolTip()
    {
        if (_toolTip && _toolTip.IsActiveSelf)
        {
            _toolTip.CloseToolTip();
        }
    }

    public override bool IsEnableNextBattle()
    {
        // The next battle needs the hero check to pass and no reward waiting to be claimed.
        return (_isAbleNextBattle && !_isRewardStage);
    }

    public override bool IsActiveNextBattle()
    {
        // The next battle button is hidden while a reward is claimable.
        return !_isRewardStage;
    }

    public override bool IsUseToolTip()
    {
        return true;
    }

    public override bool IsActiveTryAgain()
    {
        // Hero story results never offer a retry, while the return to the world map is always
        // shown and enabled.
        return false;
    }

    public override bool IsActiveReturnWorldMap()
    {
        return true;
    }

    public override bool IsEnableReturnWorldMap()
    {
        return true;
    }
}

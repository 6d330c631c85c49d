/*
 * Shows the gold and second-item rewards for the current outpost step, and animates them when the
 * step rises. Reward lists come from outpost reward data, indexed by step and by the battle
 * manager's outpostDay; entry 0 is used as gold and entry 1 as hardnium or an item. PlayAnimation
 * compares the new step with the stored _step, and only a changed step without skip starts two
 * coroutines that count each total up from the previous step's reward. SetEffectState creates the
 * effects held in _effectGold and _effectItem on first use, and the coroutines toggle them around
 * each count-up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class fcBattleUI_OutpostReward : fcMono
{
    [SerializeField] private GameObject _goAddGold;
    [SerializeField] private Text _txtAddGold;
    [SerializeField] private GameObject _goAddHardnium;
    [SerializeField] private Text _txtAddHardnium;
    [SerializeField] private Text _txtRewardGold;
    [SerializeField] private fcUI_ClickAction_Wave _waveGold;
    [SerializeField] private Animator _aniGold;
    [SerializeField] private Image _imgGold;
    [SerializeField] private Text _txtRewardHardnium;
    [SerializeField] private fcUI_ClickAction_Wave _waveHardinum;
    [SerializeField] private Animator _aniHardnium;
    [SerializeField] private Image _imgHardnium;
    [SerializeField] private Text _txtLocation;

    fcEffectObject _effectGold;
    fcEffectObject _effectItem;

    /// <summary>
    /// Last step passed to PlayAnimation. It starts at 0, so the first call with a positive step
    /// counts as a change.
    /// </summary>
    int _step;

    protected void Awake()
    {
        fcUIUtil.SetGameTextToChild(gameObject, "RewardText", "UI_Result_Reward");

        // The gain labels stay hidden and both totals read "0" until PlayAnimation sets them.
        fcUIUtil.SetActive(_goAddGold, false);
        fcUIUtil.SetActive(_goAddHardnium, false);
        if (_txtRewardGold)
        {
            _txtRewardGold.text = "0";
        }
        if (_txtRewardHardnium)
        {
            _txtRewardHardnium.text = "0";
        }
    }

    protected void OnEnable()
    {
        SetRewardIcon();
    }

    void SetRewardIcon()
    {
        // Step 1's reward list is used only to pick icons. An icon is loaded only when its Image
        // has no sprite yet, so a sprite already assigned is kept.
        List<fcDataInfoReward> lstReward = GetRewardListByOutpostStep(1);

        if (lstReward.Count > 1)
        {
            if (_imgGold && _imgGold.sprite == null)
            {
                _imgGold.sprite = fcResourceManager.Load<Sprite>("UI_Item_Gold");
            }

            // On outpostDay 0 the second reward uses the fixed hardnium sprite; on later days the
            // icon comes from the item data for that reward's key.
            if( fcSingleton<fcBattleManager>.Instance.outpostDay == 0 )
            {
                if( _imgHardnium && _imgHardnium.sprite == null )
                {
                    _imgHardnium.sprite = fcResourceManager.Load<Sprite>("UI_Item_Hardnium_013");
                }
            }
            else
            {
                fcDataInfoItem _dataItem = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(lstReward[1]._rewardKey, fcE_DATAINFO_TYPE.Item);
                if (_dataItem != null)
                {
                    if (_imgHardnium && _imgHardnium.sprite == null)
                    {
                        _imgHardnium.sprite = fcResourceManager.Load<Sprite>(_dataItem._icon);
                    }
                }
            }
        }

        // Hides any existing effects; with active false, SetEffectState never creates one.
        SetEffectState(fcE_EFFECT_TYPE.OutpostRewardGold, ref _effectGold, null, false);
        SetEffectState(fcE_EFFECT_TYPE.OutpostRewardItem, ref _effectItem, null, false);
    }

    public void PlayAnimation(int step, bool isSkipAnimation)
    {
        // A repeat call with the same step only writes the totals. For example, PlayAnimation(3,
        // false) called twice animates only the first time.
        bool isPlayAnimation = !(_step == step);
        _step = step;
        if (_txtLocation)
        {
            // Steps of 0 or less show the not-entered text; otherwise {Step} in the clear text is
            // replaced with the number.
            if (_step <= 0)
            {
                _txtLocation.text = fcSingleton<fcGameText>.Instance.GetText("UI_Battle_WorldBoss_NotEntered");
            }
            else
            {
                _txtLocation.text = fcSingleton<fcGameText>.Instance.GetText("UI_Outpost_ClearStep");
                _txtLocation.text = _txtLocation.text.Replace("{Step}", _step.ToString());
            }
        }

        if (step > fcConst.OUTPOST_STEP_ZERO)
        {
            List<fcDataInfoReward> lstNewRewardInfo = GetRewardListByOutpostStep(step);
            long updateRewardGold = (lstNewRewardInfo == null) ? 0 : lstNewRewardInfo[0]._rewardValue;
            long updateRewardHardnium = (lstNewRewardInfo == null) ? 0 : lstNewRewardInfo[1]._rewardValue;

            if (isSkipAnimation || isPlayAnimation == false)
            {
                SetAmount(_txtRewardGold, updateRewardGold);
                SetAmount(_txtRewardHardnium, updateRewardHardnium);
            }
            else
            {
                // The previous step's list gives the start value. When that lookup returns null,
                // the old values fall back to 0 and counting starts from zero.
                List<fcDataInfoReward> lstOldRewardInfo = GetRewardListByOutpostStep(step - 1);

                if (lstNewRewardInfo != null && lstNewRewardInfo.Count > 1)
                {
                    string _UI_PlayerLevelUp_AddGold = fcSingleton<fcGameText>.Instance.GetText("UI_PlayerLevelUpPopup_AddGold");

                    //골드 획득량
                    long oldRewardGold = (lstOldRewardInfo == null) ? 0 : lstOldRewardInfo[0]._rewardValue;

                    // The gain label shows the difference between steps, e.g. an old reward of 100
                    // and a new one of 250 shows 150.
                    _txtAddGold.text = string.Format(
                        "{0} {1}",
                        fcSingleton<fcGameText>.Instance.GetText("UI_ItemToolTip_Title_Gold"),
                        _UI_PlayerLevelUp_AddGold.Replace("{value}", (updateRewardGold - oldRewardGold).ToString()));

                    StartCoroutine(PlayAnimation_Co(_aniGold, _goAddGold, oldRewardGold, updateRewardGold, _txtRewardGold, _waveGold, fcE_EFFECT_TYPE.OutpostRewardGold));

                    //하드늄 획득량
                    long oldRewardHardnium = (lstOldRewardInfo == null) ? 0 : lstOldRewardInfo[1]._rewardValue;

                    string _UI_PlayerLevelUp_AddHardnium = fcSingleton<fcGameText>.Instance.GetText("UI_PlayerLevelUpPopup_AddGold");
                    // On day 0 the second gain label uses the outpost battle reward text; on later
                    // days it uses the item's name, and it is left unchanged if the item data is
                    // missing.
                    if (fcSingleton<fcBattleManager>.Instance.outpostDay == 0)
                    {
                        if (_txtAddHardnium)
                        {
                            _txtAddHardnium.text = string.Format(
                                "{0} {1}", fcSingleton<fcGameText>.Instance.GetText("UI_Outpost_Battle_Reward"), _UI_PlayerLevelUp_AddHardnium.Replace("{value}", (updateRewardHardnium - oldRewardHardnium).ToString())
                            );
                        }
                        
                    }
                    else
                    {
                        fcDataInfoItem _dataItem = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(lstNewRewardInfo[1]._rewardKey, fcE_DATAINFO_TYPE.Item);
                        if (_dataItem != null)
                        {
                            if (_txtAddHardnium)
                            {
                                _txtAddHardnium.text = string.Format(
                                    "{0} {1}", _dataItem._name, _UI_PlayerLevelUp_AddHardnium.Replace("{value}", (updateRewardHardnium - oldRewardHardnium).ToString())
                                );
                            }
                        }
                    }


                    StartCoroutine(PlayAnimation_Co(_aniHardnium, _goAddHardnium, oldRewardHardnium, updateRewardHardnium, _txtRewardHardnium, _waveHardinum, fcE_EFFECT_TYPE.OutpostRewardItem));
                }
            }
        }
        else
        {
            SetAmount(_txtRewardGold, 0L);
            SetAmount(_txtRewardHardnium, 0L);
        }
    }

    /// <summary>
    /// Returns null for steps not above OUTPOST_STEP_ZERO, for missing reward data, or when
    /// outpostDay is past the step's reward groups. Otherwise it returns the reward group chosen by
    /// outpostDay.
    /// </summary>
    List<fcDataInfoReward> GetRewardListByOutpostStep(int step)
    {
        if( step > fcConst.OUTPOST_STEP_ZERO)
        {
            fcDataInfoOutpostReward outpostInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoOutpostReward>(step, fcE_DATAINFO_TYPE.OutpostReward);
            int idx = fcSingleton<fcBattleManager>.Instance.outpostDay;
            if (outpostInfo != null && outpostInfo.lstReward.Count > idx)
            {
                return fcSingleton<fcDataManager>.Instance.GetRewardGroupData(outpostInfo.lstReward[idx]);
            }
        }

        return null;
    }
    IEnumerator PlayAnimation_Co(
        Animator ani,
        GameObject goAnimation,
        long curValue,
        long endValue,
        Text txt,
        fcUI_ClickAction_Wave actionWave,
        fcE_EFFECT_TYPE type,
        bool isSkipAnimation = false)
    {
        // A negative difference is clamped to 0, so a drop skips counting and jumps straight to
        // endValue.
        long value = endValue - curValue;
        if (value < 0)
            value = 0;

        if (!isSkipAnimation)
        {
            if (value > 0)
            {
                fcUIUtil.SetActive(goAnimation, true);
                // Replays the current state of layer 0 from its start and waits its length before
                // counting begins.
                AnimatorStateInfo animStateInfo = ani.GetCurrentAnimatorStateInfo(0);
                ani.Play(animStateInfo.shortNameHash, -1, 0);
                yield return new WaitForSeconds(animStateInfo.length);
            }

            if (type == fcE_EFFECT_TYPE.OutpostRewardGold)
            {
                SetEffectState(type, ref _effectGold, _imgGold.gameObject, true);

            }
            else if (type == fcE_EFFECT_TYPE.OutpostRewardItem)
            {
                SetEffectState(type, ref _effectItem, _imgHardnium.gameObject, true);
            }

            float abs_orgValue = value;
            float addRate = 1;
            while (value > 0)
            {
                // The step size grows each frame by deltaTime × total difference × 0.3, kept
                // between 1 and 1,000,000. For a difference of 1000 at 60 fps, frames add 6, 11,
                // 16 and so on, so the count speeds up.
                addRate = Mathf.Clamp(addRate + Time.deltaTime * abs_orgValue * 0.3f, 1.0f, 1000000.0f);
                long addValue = (long)(addRate);
                // The last step is trimmed to what remains, so curValue lands exactly on endValue.
                if (addValue > value)
                {
                    addValue = value;
                }

                curValue += addValue;
                value -= addValue;

                if (curValue > endValue)
                {
                    curValue = endValue;
                }

                if (txt)
                {
                    txt.text = fcUIUtil.ConvertNumberAsciiType(fcSingleton<fcPlayerInfo>.Instance.currentCarat_NumberConvertType, curValue);
                }

                if(actionWave)
                {
                    actionWave.PlayAction(true);
                }

                yield return null;
            }
        }

        // The final value is written even when counting was skipped or the difference was 0.
        SetAmount(txt, endValue);
        fcUIUtil.SetActive(goAnimation, false);

        // The effect stays visible for fcConst.DELAY_HALFSECOND after counting ends, then is
        // hidden.
        yield return new WaitForSeconds(fcConst.DELAY_HALFSECOND);




        if (type == fcE_EFFECT_TYPE.OutpostRewardGold)
        {
            SetEffectState(type, ref _effectGold, _imgGold.gameObject, false);

        }
        else if (type == fcE_EFFECT_TYPE.OutpostRewardItem)
        {
            SetEffectState(type, ref _effectItem, _imgHardnium.gameObject, false);
        }
    }

    void SetAmount(Text txt, long amount)
    {
        if (txt)
        {
            txt.text = fcUIUtil.ConvertNumberAsciiType(
                fcSingleton<fcPlayerInfo>.Instance.currentCarat_NumberConvertType,
                amount);
        }
    }

    /// <summary>
    /// Creates the effect under parent only when it is missing and being shown, then sets its scale
    /// to one and marks it non-life-cycle. The ref field keeps the instance for later toggles.
    /// </summary>
    private void SetEffectState(fcE_EFFECT_TYPE type, ref fcEffectObject obj, GameObject parent, bool active)
    {
        if (obj == null && active)
        {
            obj = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(type, parent, 1);
            obj.transform.localScale = Vector3.one;
            obj.isNonLifeCycleEffect = true;
        }

        fcUIUtil.SetActive(obj, active);
    }
}

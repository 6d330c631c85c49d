/*
 * One scroll-list row for an achievement or quest, showing name, description, type icon, progress
 * gauge and count, up to two reward icons with amounts, step markers for achievements, and either
 * a shortcut or a reward button. UpdateItem looks up the quest data by the row key and calls
 * SetData. SetData fetches the player's progress record, fills the texts and gauge, and then calls
 * SetRewardData to fill rewards and choose which buttons show. _questData and _activeQuestInfo are
 * kept so the button handlers act on the row's current quest; both are cleared on destroy.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 업적/퀘스트 정보
/// </summary>
public class fcUI_QuestDragInfo : ScrollItem
{
    [SerializeField] private Image _imgTypeIcon;
    [SerializeField] private Text _txtName;
    [SerializeField] private Text _txtDescription;
    [SerializeField] private Image _imgProgressGauge;
    [SerializeField] private Text _txtProgressNum;
    [SerializeField] private fcUIButton _btnShortcut;
    [SerializeField] private fcUIButton _btnReward;
    [SerializeField] private Image _imgCompleted;

    [SerializeField] private GameObject _goAchievementStep; // 업적 단계 ROOT
    [SerializeField] private GameObject _goAchievementStepGroup; //업적 단계 Group ROOT

    fcDataInfoQuest _questData;
    ActiveQuestInfo _activeQuestInfo;

    /// <summary>
    /// Parallel slots, where index i of both arrays shows reward i of the group; the inspector sets
    /// the actual lengths.
    /// </summary>
    [SerializeField] Image[] _rewardIcons = new Image[2];
    [SerializeField] Text[] _rewardTexts = new Text[2];

    protected override void _OnAwake()
    {
        base._OnAwake();

        if (_btnShortcut)
        {
            _btnShortcut.onClick.AddListener(_OnHandleShortcut);
        }

        if (_btnReward)
        {
            _btnReward.onClick.AddListener(_OnHandleGetReward);
        }
    }

    protected override void _OnDestroy()
    {
        base._OnDestroy();

        _questData = null;
        _activeQuestInfo = null;
    }

    public void SetData(fcDataInfoQuest questData)
    {
        _questData = questData;
        _activeQuestInfo = fcSingleton<fcPlayerInfo>.Instance.GetActiveQuestInfo(_questData._key);

        // The step root is shown only for achievements.
        fcUIUtil.SetActive(_goAchievementStep, _questData._questType == QuestType.Achievement);
        if(_goAchievementStepGroup && _questData._questType == QuestType.Achievement)
        {
            int step = 1;
            // Children are lit in order, so at step 3 the first three children are active and the
            // rest are hidden.
            foreach (Transform child in _goAchievementStepGroup.transform)
            {
                child.gameObject.SetActive(step <= _questData._questGroupStep);

                step++;
            }
        }

        if (_imgTypeIcon)
        {
            _imgTypeIcon.sprite = fcResourceManager.Load<Sprite>(fcUIUtil.GetQuestTypeIconName(_questData._questCondition));
        }

        if (_txtName)
        {
            _txtName.text = _questData._name;
        }

        if (_txtDescription)
        {
            _txtDescription.text = _questData._description;
        }

        // Without a progress record the row shows 0 progress.
        int value = 0;
        if (_activeQuestInfo != null)
        {
            if (questData._questCondition == QuestCondition.Arena_Rank)
            {
                // Arena rank progress is not a count: it shows the full target when completed and
                // 0 otherwise, so a target of 1 reads 0/1 or 1/1.
                value = Mathf.Min(_activeQuestInfo._is_completed ? _questData._questConditionValue : 0, _questData._questConditionValue);
            }
            else
            {
                // Capped at the target, so 12 against 10 shows 10.
                value = Mathf.Min(_activeQuestInfo._value, _questData._questConditionValue);
            }
        }

        if (_imgProgressGauge)
        {
            _imgProgressGauge.fillAmount = Mathf.Clamp((float)value / (float)_questData._questConditionValue, 0.0f, 1.0f);
        }

        if (_txtProgressNum)
        {
            fcGameText.SetText("UI_QuestDragInfo_ProgressNum");
            // When the gauge is full, the target itself is shown as the current value.
            fcGameText.Replace("{currentValue}", fcUIUtil.ConvertNumberAsciiType(NumberConvertType.Small , (_imgProgressGauge.fillAmount >= 1.0f) ? _questData._questConditionValue : value));
            fcGameText.Replace("{needValue}", fcUIUtil.ConvertNumberAsciiType(NumberConvertType.Small , _questData._questConditionValue));

            _txtProgressNum.text = fcGameText.p_temp_text;
        }

        SetRewardData();
    }

    /// <summary>
    /// Every slot is hidden first so a row reused by the scroll list does not keep rewards from a
    /// previous quest.
    /// </summary>
    private void SetRewardData()
    {
        // 리워드 초기화
        for (int i = 0; i < _rewardIcons.Length; ++i)
        {
            if (_rewardIcons[i] != null)
            {
                _rewardIcons[i].gameObject.SetActive(false);
            }
        }

        for (int i = 0; i < _rewardTexts.Length; ++i)
        {
            if (_rewardTexts[i] != null)
            {
                _rewardTexts[i].gameObject.SetActive(false);
            }
        }

        // 리워드 데이터 세팅
        List<fcDataInfoReward> rewardDatas = null;
        if (fcSingleton<fcDataManager>.Instance.GetRewardGroupData(_questData._rewardGroupKey, out rewardDatas))
        {
            int idx = 0;
            // idx advances with i, and the loop stops once both arrays are full, so with three
            // rewards and two slots the third is not shown.
            for (int i = 0; i < rewardDatas.Count; ++i)
            {
                fcDataInfoReward reward = rewardDatas[i];

                if (idx >= _rewardIcons.Length && idx >= _rewardTexts.Length)
                {
                    break;
                }

                if (idx < _rewardIcons.Length)
                {
                    _rewardIcons[idx].gameObject.SetActive(true);
                    _rewardIcons[idx].sprite = fcUIUtil.GetRewardSprite(reward);
                }

                if (idx < _rewardTexts.Length)
                {
                    _rewardTexts[idx].gameObject.SetActive(true);
                    _rewardTexts[idx].text = fcUIUtil.ConvertNumberToString(reward._rewardValue);
                }
                
                idx++;
            }
        }

        // Completed here means the reward has already been claimed.
        if (_imgCompleted)
        {
            _imgCompleted.gameObject.SetActive(_IsCompleted());
        }

        if (_btnReward)
        {
            // The reward button shows when the reward is claimable or already claimed; the
            // shortcut button shows only when neither is true.
            _btnReward.SetActive(_IsGetReward() || _IsCompleted());
        }

        if (_btnShortcut)
        {
            _btnShortcut.SetActive(!_IsGetReward() && !_IsCompleted());
        }
    }

    

    /// <summary>
    /// True only when completed and already rewarded, unlike the main quest popup, where
    /// _IsCompleted means not yet rewarded.
    /// </summary>
    private bool _IsCompleted()
    {
        if (_questData != null && _activeQuestInfo != null)
        {
            return _activeQuestInfo._is_completed && _activeQuestInfo._is_rewarded;
        }

        return false;
    }

    /// <summary>
    /// True when completed but the reward has not yet been claimed.
    /// </summary>
    private bool _IsGetReward()
    {
        if (_questData != null && _activeQuestInfo != null)
        {
            return _activeQuestInfo._is_completed && !_activeQuestInfo._is_rewarded;
        }

        return false;
    }

    /// <summary>
    /// A non-zero stage key takes priority over the shortcut content.
    /// </summary>
    private void _OnHandleShortcut()
    {
        if (_questData != null)
        {
            if(_questData._shortcutStageKey != 0)
            {
                fcSingleton<fcUIManager>.Instance.SetShortcutStage(_questData._shortcutStageKey);
            }
            else
            {
                fcSingleton<fcUIManager>.Instance.SetShortcutContent(_questData._shortcutContent);
            }
        }
    }

    private void _OnHandleGetReward()
    {
        // The request is sent only while the reward is claimable, so pressing the button on a
        // claimed row does nothing.
        if(_IsGetReward() && _questData != null)
        {
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Quest.GetQuestRewardReq(_questData._key);
        }
    }

    public override void UpdateItem(ulong key)
    {
        // The row key is narrowed to int for the quest lookup.
        fcDataInfoQuest data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoQuest>((int)key, fcE_DATAINFO_TYPE.Quest);

        SetData(data);

        UpdateCanvasRenderAlpha();
    }
}

/*
 * Shows one adventure stage as a scroll-list entry: its name, a lock overlay with the unlock
 * condition, a start button and reward slots. On awake the button gets its label and click
 * handler, and one hidden reward view is built under each anchor object. Each SetData overload
 * ends in the stage-data version. That version works out the lock from the player's adventure
 * progress in the stage's region, then fills the reward slots from the stage's reward group. The
 * start handler reloads the stage from the stored key and opens the stage info UI.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class fcUI_Battle_AdventureItem : ScrollItem
{
    private const int MAX_REWARD_COUNT = 3;
    [SerializeField]
    private Text _txtStageName = null;
    [SerializeField]
    private fcUIButton _btnAdventureStart = null;
    [SerializeField]
    private GameObject _goRewardItemPosition = null;
    [SerializeField]
    private GameObject[] _lstRewardItem = new GameObject[MAX_REWARD_COUNT];
    [SerializeField]
    private GameObject _goCompleteMark = null;
    [SerializeField]
    private GameObject _goLock = null;
    [SerializeField]
    private Text _txtLock = null;

    /// <summary>
    /// Set by SetData. The start handler checks it again before opening the stage.
    /// </summary>
    private bool _isLock = false;
    /// <summary>
    /// Only the key is kept, and the start handler reloads the stage data from it.
    /// </summary>
    private int _stageKey = 0;
    /// <summary>
    /// Built once in awake, one view per non-null anchor, in anchor order. SetReward fills these
    /// views by position.
    /// </summary>
    private List<fcUI_RewardCommonItem> _lstReward = new List<fcUI_RewardCommonItem>();

    protected override void _OnAwake()
    {
        base._OnAwake();

        if (_btnAdventureStart)
        {
            fcUIUtil.SetGameTextToChild(_btnAdventureStart.gameObject, "Text", "UI_Battle_WorldBoss_Start");
            _btnAdventureStart.onClick.AddListener(_OnHandleBattleStart);
        }

        for (int i = 0; i < _lstRewardItem.Length; ++i)
        {
            CreateRewardItem(i);
        }
    }

    /// <summary>
    /// Runs the normal setup, then points every reward tooltip at the given position. Null entries
    /// in the list are skipped.
    /// </summary>
    public void SetData(fcDataInfoStage stageData, Vector3 pos)
    {
        SetData(stageData);

        for (int i = 0; i < _lstReward.Count; ++i)
        {
            if (_lstReward[i] != null)
                _lstReward[i].SetPosTooltipPos(pos);
        }
    }


    public void SetData(fcDataInfoStage stageData)
    {
        bool checkTrue = true;

        // A stage starts locked and can be unlocked only when the player has adventure info for
        // its region.
        _isLock = true;
        _stageKey = stageData._key;
        AdventureInfo info = fcSingleton<fcPlayerInfo>.Instance._adventure_info_list.Find(item => item._region == stageData._regionGroupKey);
        if (info != null)
        {
            // Steps up to one past the region level are open. Example: region level 2 opens steps
            // 1 to 3 and locks step 4, since 4 > 3.
            _isLock = stageData._adventureStep > (info._region_level + 1);
        }

        if (_txtStageName)
        {
            _txtStageName.text = stageData._stageName;
        }

        fcUIUtil.SetActive(_goLock, _isLock == checkTrue);
        if (_txtLock != null && _isLock == true)
        {
            // Step 1 uses a first-step condition that names the region, and later steps name the
            // step before them. Example: a locked step 5 shows the condition text with {Value}
            // replaced by 4.
            string result = (stageData._adventureStep == 1) ? fcSingleton<fcGameText>.Instance.GetText("UI_Adventure_FirstStepCondition", true) : fcSingleton<fcGameText>.Instance.GetText("UI_Adventure_Condition", true);
            if (stageData._adventureStep == 1)
            {
                fcDataInfoStageRegion regionData = fcSingleton<fcDataManager>.Instance.GetStageRegionData(stageData._continentGroupKey, stageData._regionGroupKey);

                _txtLock.text = result.Replace("{Value}", regionData._name);
            }
            else
            {
                _txtLock.text = result.Replace("{Value}", (stageData._adventureStep - 1).ToString());
            }
        }
        fcUIUtil.SetActive(_goCompleteMark, false);

        _btnAdventureStart.interactable = !_isLock;

        SetReward(stageData._rewardGroupKey);
    }

    /// <summary>
    /// Creates one reward view under the given anchor. A null anchor adds nothing, so any later
    /// views sit one place earlier in _lstReward.
    /// </summary>
    private void CreateRewardItem(int index)
    {
        if (_lstRewardItem[index] != null)
        {
            GameObject goRewardItem = null;
            GameObject prefab = fcResourceManager.LoadPrefab("UI_RewardCommonItem", fcE_Preload_Type.None, true);
            fcUIUtil.CreateUIInstanceObject(out goRewardItem, prefab, _lstRewardItem[index], string.Empty);

            // Reset after parenting, so the view sits at the anchor's origin at its own scale.
            goRewardItem.transform.localScale = Vector3.one;
            goRewardItem.transform.localPosition = Vector3.zero;

            fcUI_RewardCommonItem rewardItem = goRewardItem.GetComponent<fcUI_RewardCommonItem>();
            if (rewardItem != null)
            {
                rewardItem.AttachToolTip();

                _lstReward.Add(rewardItem);
            }
            // Stays hidden until SetReward places a reward in it.
            fcUIUtil.SetActive(goRewardItem, false);
        }
    }

    /// <summary>
    /// Slots are hidden here first, so a slot shown for a previous stage does not stay visible when the
    /// new group has fewer rewards.
    /// </summary>
    private void SetReward(int reward_group_key)
    {
        for (int i = 0; i < _lstReward.Count; ++i)
        {
            fcUIUtil.SetActive(_lstReward[i], false);
        }

        List<fcDataInfoReward> lstInfoReward = fcSingleton<fcDataManager>.Instance.GetRewardGroupData(reward_group_key);
        // When a group has no data, no rewards are shown.
        if (lstInfoReward == null)
            return;

        // Counts filled slots, not rewards read, because a skipped reward continues the loop
        // before the increment. Example: [NoGain, Gold, Hero_Key with key 0, Item] puts Gold in
        // slot 0 and the item in slot 1.
        int curRewardIndex = 0;
        for (int i = 0; i < lstInfoReward.Count; ++i)
        {
            // Rewards beyond the number of built slots are not shown.
            if (_lstReward.Count <= curRewardIndex)
                break;

            fcDataInfoReward reward = lstInfoReward[i];
            switch (reward._rewardType)
            {
                case fcE_REWARD_TYPE.NoGain: continue;
                case fcE_REWARD_TYPE.Hero_Key:
                    {
                        // A key of 0, or a key with no data entry, is skipped and takes no slot.
                        if (reward._rewardKey == 0) continue;
                        fcDataInfoHero info = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>(reward._rewardKey, fcE_DATAINFO_TYPE.Hero);
                        if (info == null) continue;

                        _lstReward[curRewardIndex].SetData(info, reward._rewardValue);
                    }
                    break;
                case fcE_REWARD_TYPE.Equipment_Key:
                    {
                        if (reward._rewardKey == 0) continue;
                        fcDataInfoEquipment info = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoEquipment>(reward._rewardKey, fcE_DATAINFO_TYPE.Equipment);
                        if (info == null) continue;

                        _lstReward[curRewardIndex].SetData(info, reward._rewardValue);
                    }
                    break;
                case fcE_REWARD_TYPE.Item_Key:
                    {
                        if (reward._rewardKey == 0) continue;
                        fcDataInfoItem info = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(reward._rewardKey, fcE_DATAINFO_TYPE.Item);
                        if (info == null) continue;

                        _lstReward[curRewardIndex].SetData(info, reward._rewardValue);
                    }
                    break;
                case fcE_REWARD_TYPE.Hero_Region:
                case fcE_REWARD_TYPE.Hero_All:
                case fcE_REWARD_TYPE.Equipment_All:
                case fcE_REWARD_TYPE.Equipment_Weapon_All:
                case fcE_REWARD_TYPE.Equipment_Armor_All:
                case fcE_REWARD_TYPE.Equipment_Accessory1_All:
                case fcE_REWARD_TYPE.Equipment_Accessory2_All:
                    {
                        // Random-pool rewards use the random display path instead of a specific
                        // data entry.
                        _lstReward[curRewardIndex].SetData_TypeRandom(reward, true, REWARD_REASON.Max);
                    }
                    break;
                case fcE_REWARD_TYPE.Gold:
                case fcE_REWARD_TYPE.Carat:
                case fcE_REWARD_TYPE.Honor:
                case fcE_REWARD_TYPE.Player_Point:
                case fcE_REWARD_TYPE.Stamina_Arena:
                case fcE_REWARD_TYPE.Stamina_Outpost:
                case fcE_REWARD_TYPE.Stamina_Adventure:
                case fcE_REWARD_TYPE.Stamina_Normal:
                case fcE_REWARD_TYPE.Stamina_NotoriousBoss:
                case fcE_REWARD_TYPE.Guild_Point:
                case fcE_REWARD_TYPE.Stamina_WorldBoss:
                    {
                        // Currency, point and stamina rewards need only their type and amount.
                        _lstReward[curRewardIndex].SetData_Common(reward._rewardType, reward._rewardValue, REWARD_REASON.Max);
                    }
                    break;
            }
            // The slot is shown only after the reward type is checked, so a skipped reward leaves
            // its slot hidden.
            fcUIUtil.SetActive(_lstReward[curRewardIndex], _lstReward.Count > curRewardIndex);
            ++curRewardIndex;
        }
    }

    private void _OnHandleBattleStart()
    {
        // The button is already disabled from this same flag, and this check is a second guard
        // against clicks while locked.
        if (_isLock)
            return;

        fcDataInfoStage info = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoStage>(_stageKey, fcE_DATAINFO_TYPE.Stage);

        fcSingleton<fcUIManager>.Instance.OpenStageInfoUI(info);
    }

    /// <summary>
    /// Loads the stage from its key, then runs the same setup.
    /// </summary>
    public void SetData(int stageKey)
    {
        SetData(fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoStage>(stageKey, fcE_DATAINFO_TYPE.Stage));
    }

    /// <summary>
    /// Treats the scroll key as the stage key, cast down to int.
    /// </summary>
    public override void UpdateItem(ulong key)
    {
        SetData((int)key);
    }
}

/*
 * Shows the player's current main quest in a popup, with its title, description, step number,
 * progress count and slider, the first reward, and a character image that depends on quest state.
 * Opening and closing both go through SetQuestData. It fetches the current main quest from
 * fcPlayerInfo and rebuilds the static texts only when isUpdateData reports a change. It then
 * sends the resulting state to the main bottom panel through SendUIMessage. The reward claim
 * button and the dimmed cover are only active in the battle scene. SetData fills _questKey and
 * _activeQuestInfo, and GetMainQuestState and _CloseWindow read them, so the reported state
 * depends on SetData having run first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class fcUI_MainQuestPopup : fcUI_PopupBase
{
    /// <summary>
    /// Vertical gap left below the cover, scaled by _rtMain's world Y scale; for example, a lossy
    /// scale of 0.5 gives a bottom offset of 75.
    /// </summary>
    private const int COVER_GAPY = 150;

    [SerializeField] private Image _imgCover;
    [SerializeField] private RectTransform _rtCover;
    [SerializeField] private RectTransform _rtMain;
    [SerializeField] private Text _txtQuestTitle;
    [SerializeField] private Text _txtQuestDesc;
    [SerializeField] private Text _txtQueststep;
    [SerializeField] private Image _imgCharacter;
    [SerializeField] private Text _txtQuestActiveCount;
    [SerializeField] private Slider _sldQuestActiveCount;
    [SerializeField] private Text _txtQuestActiveCountDesc;
    [SerializeField] private RectTransform _rtRewardPosition;
    [SerializeField] private GameObject _goCompleteMark = null;
    [SerializeField] private RectTransform _rtTooltipPosition = null;
    [SerializeField] private fcUIButton _btnClose;
    [SerializeField] private fcUIButton _btnCoverClose;
    [SerializeField] private fcUIButton _btnMainQuestComplete;
    [SerializeField] private Image _imgMainQuestComplete;
    [SerializeField] private Text _txtMainQeustComplete;

    /// <summary>
    /// Created lazily by SetRewawrd the first time a reward is shown, then reused for every later
    /// quest, so only one reward item exists under _rtRewardPosition.
    /// </summary>
    private fcUI_RewardCommonItem _rewardItem;
    /// <summary>
    /// Reset to 0 at the start of each SetQuestData and set to the quest key in SetData, so it
    /// stays 0 when there is no current main quest; the bottom-panel messages send _questKey == 0
    /// as their last argument.
    /// </summary>
    private int _questKey;
    private int _questValue;
    /// <summary>
    /// Key of the quest whose texts and reward were last built; isUpdateData compares against it so
    /// the same quest is not rebuilt.
    /// </summary>
    private int _shownQuestKey;
    private int _shortcutStageKey;
    /// <summary>
    /// Count acts as a placeholder until SetData copies the quest's own shortcut content.
    /// </summary>
    private ShortcutContent _shortcutContent = ShortcutContent.Count;

    private ActiveQuestInfo _activeQuestInfo;

    public override fcE_UI_Type p_ui_type
    {
        get
        {
            return fcE_UI_Type.Popup_Hero_Lobby_MainQuest;
        }
    }

    protected override void OnAwake()
    {
        base.OnAwake();

        if (_btnClose)
        {
            _btnClose.onClick.AddListener(_CloseWindow);
        }

        if (_btnCoverClose)
        {
            _btnCoverClose.onClick.AddListener(_CloseWindow);
        }

        if (_btnMainQuestComplete)
        {
            _btnMainQuestComplete.onClick.AddListener(GetQuestReward);
        }

        if (_rtCover)
        {
            // Sets the cover's bottom offset once on wake; UpdateCoverSize recomputes it after
            // each open.
            _rtCover.offsetMin = new Vector2(0, _rtMain.lossyScale.y * COVER_GAPY);
        }
    }

    protected override void _OpenUI(object param)
    {
        base._OpenUI(param);

        // Runs before _isFirstOpen is set, so the state computed and sent here uses whatever value
        // the flag held before this open, which is false after _CloseWindow.
        SetQuestData();

        _isFirstOpen = true;

        bool isSceneActive = fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.BattleScene;
        if (_btnMainQuestComplete)
        {
            _btnMainQuestComplete.gameObject.SetActive(isSceneActive);
        }

        // Started by string name; the coroutine recomputes the cover offset from _rtMain's scale
        // once opening has settled.
        StartCoroutine("UpdateCoverSize");   // 뇌피셜 특정조건에서 Cover 이 작아지는거 보정
    }

    private IEnumerator UpdateCoverSize()
    {
        // Waits one fixed-update step so _rtMain.lossyScale is read after the popup has opened
        // rather than during the open call.
        yield return new WaitForFixedUpdate();

        if (_rtCover)
        {
            _rtCover.offsetMin = new Vector2(0, _rtMain.lossyScale.y * COVER_GAPY);
        }
    }

    /// <summary>
    /// With isClose true, as called from _CloseWindow, the data is refreshed but the delayed
    /// completion effect, the character sprite and the bottom-panel message are skipped;
    /// _CloseWindow sends its own message after the base close.
    /// </summary>
    public void SetQuestData(bool isClose = false)
    {
        fcDataInfoQuest mainQuest = fcSingleton<fcPlayerInfo>.Instance.GetCurrentMainQuest();
        _questKey = 0;
        if (mainQuest != null)
        {
            SetData(mainQuest, isClose);
        }

        bool isSceneActive = fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.BattleScene;

        if (_imgCover)
        {
            // Half-transparent black (alpha 125 of 255) in the battle scene, fully transparent in
            // any other scene.
            _imgCover.color = new Color32(0, 0, 0, (byte)(isSceneActive ? 125 : 0));
        }

        if (_btnMainQuestComplete)
        {
            _btnMainQuestComplete.gameObject.SetActive(isSceneActive);
        }

        if (!isClose)
        {
            // Computed after SetData so it reflects the freshly fetched _activeQuestInfo and
            // _questKey.
            fcUI_Define.UI_MainQuestState.StateType currentState = GetMainQuestState();
            SetChracterImg(currentState);
            fcUIManager.SendUIMessage(fcE_UI_Type.Panel_Main_Bottom
                    , (int)fcUI_Global_Bottom.fcE_Sub_Type.UpdateMainQuest
                    , (int)currentState, _questKey == 0);
        }

    }

    /// <summary>
    /// True when the static texts and reward need rebuilding: no progress record yet, reward
    /// already taken, a different quest than last shown, or progress differs from _questValue.
    /// </summary>
    bool isUpdateData(fcDataInfoQuest questInfo)
    {
        if (_activeQuestInfo == null)
        {
            return true;
        }

        if (_activeQuestInfo != null && _activeQuestInfo._is_rewarded)
        {
            return true;
        }

        // SetData always passes a non-null quest, so a change of quest key always forces a
        // rebuild.
        if (questInfo != null && _shownQuestKey != questInfo._key)
        {
            return true;
        }

        if (_activeQuestInfo != null && _questValue != _activeQuestInfo._value)
        {
            return true;
        }

        return false;
    }

    private void SetData(fcDataInfoQuest questData, bool isClose = false)
    {
        _questKey = questData._key;
        _shortcutContent = questData._shortcutContent;
        _shortcutStageKey = questData._shortcutStageKey;

        // Fetched before isUpdateData, which decides from this record whether the texts need
        // rebuilding.
        _activeQuestInfo = fcSingleton<fcPlayerInfo>.Instance.GetActiveQuestInfo(questData._key);

        if (isUpdateData(questData))
        {
            // Recorded before building, so the next call for the same key can skip this block.
            _shownQuestKey = questData._key;
            List<fcDataInfoReward> reward;
            // Only the first reward of the group is shown; a missing or empty group leaves the
            // reward item showing what it showed before.
            if (fcSingleton<fcDataManager>.Instance.GetRewardGroupData(questData._rewardGroupKey, out reward) && reward.Count > 0)
            {
                SetRewawrd(reward[0]);
            }

            if (_txtQuestTitle)
            {
                _txtQuestTitle.text = questData._name;
            }

            if (_txtQuestDesc)
            {
                _txtQuestDesc.text = questData._description;
            }

            if (_txtQuestActiveCountDesc)
            {
                _txtQuestActiveCountDesc.text = fcSingleton<fcGameText>.Instance.GetText("UI_MainQuestProgressText");
            }

            if (_txtQueststep)
            {
                string text = fcSingleton<fcGameText>.Instance.GetText("UI_MainQuest_StepNumber");
                // The step is zero-padded to four digits, so step 12 becomes "0012".
                text = text.Replace("{Value}", questData._questGroupStep.ToString("0000"));

                _txtQueststep.text = text;
            }


        }


        // Progress is refreshed on every call, even when the static texts were not rebuilt; with
        // no progress record it counts as 0.
        int value = _activeQuestInfo != null ? _activeQuestInfo._value : 0;
        int currentValue = 0;

        // Capped at the target, so a value of 15 against a target of 10 shows 10/10 and a full
        // slider.
        currentValue = Mathf.Min(value, questData._questConditionValue);

        if (_txtQuestActiveCount)
        {
            // SetText and Replace work on a shared temporary text read back through p_temp_text,
            // so these calls and the read must stay together in this order.
            fcGameText.SetText("UI_QuestDragInfo_ProgressNum");
            fcGameText.Replace("{currentValue}", fcUIUtil.ConvertNumberAsciiType(NumberConvertType.Small, currentValue));
            fcGameText.Replace("{needValue}", fcUIUtil.ConvertNumberAsciiType(NumberConvertType.Small, questData._questConditionValue));

            _txtQuestActiveCount.text = fcGameText.p_temp_text;
        }

        if (_sldQuestActiveCount)
        {
            // Fraction of the target reached; for example, 3 of 10 sets the slider to 0.3.
            _sldQuestActiveCount.value = Mathf.Clamp((float)currentValue / (float)questData._questConditionValue, 0.0f, 1.0f);
        }

        if(_goCompleteMark)
        {
            // Hidden on every refresh; CompleteQuest shows it again after a delay when the quest
            // is completed but not yet rewarded.
            _goCompleteMark.SetActive(false);
        }

        if (_IsCompleted(questData) && !isClose)
        {
            // Called by name after 0.3 seconds; the popup may have been hidden by then, which
            // CompleteQuest checks.
            Invoke("CompleteQuest", 0.3f);
        }
    }

    void CompleteQuest()
    {
        // Skips the mark and the sound if the popup was hidden during the delay.
        if (!IsActiveSelf)
        {
            return;
        }

        if(_goCompleteMark)
        {
            _goCompleteMark.SetActive(true);

            // The completion sound only plays when a complete mark is assigned.
            fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.COMMON_QUESTCOMPLETE_1, true);
        }
    }



    private void SetRewawrd(fcDataInfoReward reward)
    {
        if (_rewardItem == null)
        {
            // Instantiated once under _rtRewardPosition; later calls only replace the reward data.
            _rewardItem = CreateItem(AssetName.Prefab.REWARD_COMMON_ITEM, _rtRewardPosition.gameObject);
        }

        if (reward != null)
        {
            _rewardItem.SetData_RewardData(reward, true);
        }
    }

    fcUI_RewardCommonItem CreateItem(string prefabName, GameObject parent)
    {
        GameObject itemObject = null;
        // Loads the prefab by name and instantiates it as a child of parent before the item
        // component is taken from it.
        fcUIUtil.CreateUIInstanceObject(out itemObject, fcResourceManager.LoadPrefab(prefabName), parent);
        var item = fcUIUtil.CreateComponent<fcUI_RewardCommonItem>(itemObject);
        if (item)
        {
            item.AttachToolTip();
            // Anchors the item's tooltip at _rtTooltipPosition's local position.
            item.SetPosTooltipPos(_rtTooltipPosition.localPosition);

            item.gameObject.SetActive(true);
        }

        return item;
    }

    /// <summary>
    /// A non-zero stage key takes priority; the shortcut content is used only when the stage key is
    /// 0. Afterwards the bottom panel is told the state is Normal.
    /// </summary>
    public void SetShortCutContent()
    {
        if (_shortcutStageKey != 0)
        {
            fcSingleton<fcUIManager>.Instance.SetShortcutStage(_shortcutStageKey);
        }
        else
        {
            fcSingleton<fcUIManager>.Instance.SetShortcutContent(_shortcutContent);
        }

        fcUIManager.SendUIMessage(fcE_UI_Type.Panel_Main_Bottom
                , (int)fcUI_Global_Bottom.fcE_Sub_Type.UpdateMainQuest
                , (int)fcUI_Define.UI_MainQuestState.StateType.Normal, false);
    }

    public void GetQuestReward()
    {
        // Requests the reward for _questKey, which is 0 if no main quest was found on the last
        // refresh.
        fcSingleton<fcNetManager>.Instance.m_packetHandler_Quest.GetQuestRewardReq(_questKey);
    }

    /// <summary>
    /// Returns the progress text SetData last wrote, or an empty string when no count text is
    /// assigned.
    /// </summary>
    public string GetQuestValueText()
    {
        if (_txtQuestActiveCount)
        {
            return _txtQuestActiveCount.text;
        }

        return string.Empty;
    }

    /// <summary>
    /// End means there is no main quest, and Complete means _questKey is 0. A completed quest gives
    /// ReceiveReward while the object is active and Reward otherwise. Any other quest gives
    /// ShortCutContent while active, and otherwise Normal or Complete depending on _isFirstOpen.
    /// The result depends on activeSelf at call time, so the call in _CloseWindow after
    /// base._CloseWindow may get a different state than calls made while open.
    /// </summary>
    private fcUI_Define.UI_MainQuestState.StateType GetMainQuestState()
    {
        fcDataInfoQuest mainQuest = fcSingleton<fcPlayerInfo>.Instance.GetCurrentMainQuest();

        if (mainQuest == null)
        {
            return fcUI_Define.UI_MainQuestState.StateType.End;
        }

        if (_questKey == 0)
        {
            return fcUI_Define.UI_MainQuestState.StateType.Complete;
        }

        if (_activeQuestInfo != null && _activeQuestInfo._is_completed)
        {
            return gameObject.activeSelf ? fcUI_Define.UI_MainQuestState.StateType.ReceiveReward : fcUI_Define.UI_MainQuestState.StateType.Reward;
        }
        else
        {
            fcUI_Define.UI_MainQuestState.StateType stateType = _isFirstOpen ? fcUI_Define.UI_MainQuestState.StateType.Normal : fcUI_Define.UI_MainQuestState.StateType.Complete;
            return gameObject.activeSelf ? fcUI_Define.UI_MainQuestState.StateType.ShortCutContent : stateType;
        }
    }

    private bool _IsCompleted(fcDataInfoQuest questData)
    {
        if (questData != null && _activeQuestInfo != null)
        {
            // True only while the quest is completed and its reward has not yet been claimed.
            return _activeQuestInfo._is_completed && !_activeQuestInfo._is_rewarded;
        }

        return false;
    }

    /// <summary>
    /// ReceiveReward and ShortCutContent each pick their own sprite, and every other state uses the
    /// default sprite.
    /// </summary>
    private void SetChracterImg(fcUI_Define.UI_MainQuestState.StateType state)
    {
        string imgName = string.Empty;
         if (state == fcUI_Define.UI_MainQuestState.StateType.ReceiveReward)
        {
            imgName = "UI_NPC_Silvia03";
        }
        else if (state == fcUI_Define.UI_MainQuestState.StateType.ShortCutContent)
        {
            imgName = "UI_NPC_Silvia05";
        }
        else
        {
            imgName = "UI_NPC_Silvia01";
        }

        if ( _imgCharacter && imgName != string.Empty)
        {
            _imgCharacter.sprite = fcResourceManager.Load<Sprite>(imgName);
        }
    }

    /// <summary>
    /// Clears _isFirstOpen and closes the tooltip. It then refreshes with isClose true so no
    /// delayed completion effect is scheduled, closes the base window, and only then sends the
    /// state computed after closing.
    /// </summary>
    protected override void _CloseWindow()
    {
        _isFirstOpen = false;

        fcUI_PlayerTooltip.p_instance.CloseTooltip(true);

        SetQuestData(true);

        base._CloseWindow();

        fcUIManager.SendUIMessage(fcE_UI_Type.Panel_Main_Bottom
            , (int)fcUI_Global_Bottom.fcE_Sub_Type.UpdateMainQuest
            , (int)GetMainQuestState(), _questKey == 0);
    }

    public enum ToolTipType
    {
        Hero,
        Equipment,
        Item,
        Count
    }
}

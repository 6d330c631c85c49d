/*
 * A popup that spends time-leap items (item key 101) and stamina to clear the stage in
 * TimeLeapData several times without playing it. _OpenUI stores the data, resets the amount slider
 * and calls SetTimeLeapCount, which turns the slider value into item and stamina costs, colours
 * the labels and enables the button only when both are affordable. _OnTimeLeap checks the same
 * costs again, plus difficulty, equipment and (for Adventure) jewel limits, before sending the
 * item-use request. _BindFunction takes the later UI messages that redraw the costs or open the
 * result popup. Two coroutines size the description text and then copy that size into the scroll
 * content.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class fcUI_TimeLeapPopup : fcUI_PopupBase
{
    [SerializeField]
    fcUIButton _btnCover;
    [SerializeField]
    ScrollRect _scroll_rect;
    [SerializeField]
    Text _txtDesc;
    [SerializeField]
    Text _txtAdventureDesc;
    [SerializeField]
    Slider _sldAmount;
    [SerializeField]
    Text _txtAmount;
    [SerializeField]
    Text _txtStamina;
    [SerializeField]
    Text _txtTimeLeapStamina;
    [SerializeField]
    fcUIButton _btnTimeLeap;
    [SerializeField]
    Text _txtTimeLeapAmount;
    [SerializeField]
    GameObject _goTimeLeapPlus;

    /// <summary>
    /// The stack value of this item is read as the player's time-leap count by _timeLeapCount,
    /// SetTimeLeapCount and _OnTimeLeap.
    /// </summary>
    const int TIMELEAP_ITEMKEY = 101;

    /// <summary>
    /// Sub-message codes read in _BindFunction.
    /// </summary>
    public enum fcE_Sub_Type
    {
        Refresh = 0,
        OpenResult,
    }

    public override fcE_UI_Type p_ui_type { get { return fcE_UI_Type.Popup_TimeLeap; } }

    TimeLeapData _timeLeapData;
    /// <summary>
    /// Only SetTimeLeapCount sets these, and _OnTimeLeap reads them. _applyCount is the number of
    /// repetitions from the slider, and _useCount is that number times the item rate for the stage
    /// type.
    /// </summary>
    int _applyCount;
    int _useCount;


    /// <summary>
    /// Reads the item on every access, so a spent or missing item shows up at once; a missing item
    /// counts as 0.
    /// </summary>
    private int _timeLeapCount
    {
        get
        {
            ItemInfo item = fcSingleton<fcPlayerInfo>.Instance.GetItemInfoByItemKey(TIMELEAP_ITEMKEY);
            return item == null ? 0 : (int)item._value;
        }
    }

    protected override void OnAwake()
    {
        if (_btnCover) _btnCover.onClick.AddListener(_CloseWindow);

        if (_sldAmount) _sldAmount.onValueChanged.AddListener(_InValidateOnChangeAmountSlide);

        if (_btnTimeLeap)
        {
            fcUIUtil.SetGameTextToChild(_btnTimeLeap.gameObject, "Text", "UI_TimeLeapTitle");

            _btnTimeLeap.onClick.AddListener(_OnTimeLeap);
        }

        fcUIUtil.SetGameTextToChild(gameObject, "MyTimeLeapDesc", "UI_TimeLeap_MyTimeLeapAmountDesc");
    }

    protected override void OnStart()
    {
        StartCoroutine(SetText());
    }

    protected override void _OpenUI(object param = null)
    {
        base._OpenUI(param);

        // The caller must pass a TimeLeapData, because the code below dereferences _timeLeapData
        // with no null check.
        _timeLeapData = param as TimeLeapData;

        if (_sldAmount)
        {
            // The slider fires onValueChanged only when its value changes. The explicit call below
            // therefore refreshes the labels even when the slider already sat at its minimum.
            _sldAmount.value = _sldAmount.minValue;
        }

        SetTimeLeapCount((int)_sldAmount.minValue);

        fcBattleManager.Instance.SetSelectStageKey(_timeLeapData._stageData._key);

        // Exactly one of the two descriptions is shown, chosen by whether the stage is Adventure.
        fcUIUtil.SetActive(_txtDesc, _timeLeapData._stageData._stageType != StageType.Adventure);
         fcUIUtil.SetActive(_txtAdventureDesc, _timeLeapData._stageData._stageType == StageType.Adventure);

        StartCoroutine(_SetTextByStageType());
    }

    IEnumerator _SetTextByStageType()
    {
        // The delay gives SetText, which resizes the text rects after waiting one frame, time to
        // finish before their size is copied into the scroll content.
        yield return new WaitForSeconds(0.1f);

        if (_scroll_rect)
        {
            if(_timeLeapData._stageData._stageType == StageType.Adventure)
            {
                if (_txtAdventureDesc)
                {
                    _scroll_rect.content.sizeDelta = _txtAdventureDesc.rectTransform.sizeDelta;
                }
            }
            else
            {
                if (_txtDesc)
                {
                    _scroll_rect.content.sizeDelta = _txtDesc.rectTransform.sizeDelta;
                }
            }
        }
    }

    IEnumerator SetText()
    {
        if (_txtDesc) _txtDesc.text = fcSingleton<fcGameText>.Instance.GetText("UI_TimeLeapDesc");
        if (_txtAdventureDesc) _txtAdventureDesc.text = fcSingleton<fcGameText>.Instance.GetText("UI_TimeLeap_ExpeditionDesc");

        // Waits one frame so the cachedTextGenerator has laid out the new text. Summing the line
        // heights gives the rect height: three lines of 24 each give 72.
        yield return null;

        if (_txtDesc)
        {
            float textSize = 0f;

            for (int i = 0; i < _txtDesc.cachedTextGenerator.lineCount; i++)
            {
                textSize += _txtDesc.cachedTextGenerator.lines[i].height;
            }


            _txtDesc.rectTransform.sizeDelta = new Vector2(_txtDesc.rectTransform.sizeDelta.x, textSize);
        }

        if (_txtAdventureDesc)
        {
            float textSize = 0f;

            for (int i = 0; i < _txtAdventureDesc.cachedTextGenerator.lineCount; i++)
            {
                textSize += _txtAdventureDesc.cachedTextGenerator.lines[i].height;
            }
            _txtAdventureDesc.rectTransform.sizeDelta = new Vector2(_txtAdventureDesc.rectTransform.sizeDelta.x, textSize);
        }

    }

    void _InValidateOnChangeAmountSlide(float value)
    {
        SetTimeLeapCount((int)value);
    }

    void SetTimeLeapCount(int count)
    {
        int useCount = 0;
        // If the stage type has no entry, useCount stays 0. That makes _useCount 0, which counts
        // as not enough below and disables the button.
        fcSingleton<fcDataManager>.Instance._other_data.p_timeLeapUseValue.TryGetValue(_timeLeapData._stageData._stageType, out useCount);

        _applyCount = count;
        _useCount = count * useCount;

        // Example: slider at 3 with a rate of 2 gives _useCount 6, so 5 items fail. A cost of 0 is
        // also treated as not enough.
        bool bEnoughStage = _timeLeapCount >= _useCount && _useCount != 0;
        bool bEnoughStamina = fcSingleton<fcPlayerInfo>.Instance.CurrentStamina >= _timeLeapData._stageData._staminaValue * _applyCount ? true : false;

        if (_txtAmount)
        {
            string text = fcSingleton<fcGameText>.Instance.GetText("UI_TimeLeapUseCount");
            // The amount label turns green only when both the item and stamina checks pass. The
            // {Value} placeholder becomes the repetition count.
            _txtAmount.text = string.Format("<color=#{0}>{1}</color>", bEnoughStage && bEnoughStamina ? "92FF00FF" : "FF0000FF", text.Replace("{Value}", _applyCount.ToString()));
        }

        if (_txtStamina)
        {
            _txtStamina.text = string.Format("<color=#{0}>{1}</color>", bEnoughStamina ? "FEFFB2FF" : "FF0000FF", _timeLeapData._stageData._staminaValue * _applyCount); 
        }

        if (_txtTimeLeapStamina)
        {
            // Each cost label turns red only for its own shortage: the stamina label for stamina,
            // this one for items.
            _txtTimeLeapStamina.text = string.Format("<color=#{0}>{1}</color>", bEnoughStage ? "FEFFB2FF" : "FF0000FF", _useCount);
        }

        if (_btnTimeLeap)
        {
            _btnTimeLeap.interactable = bEnoughStage && bEnoughStamina;
        }

        ItemInfo timeLeapItem = fcSingleton<fcPlayerInfo>.Instance.GetItemInfoByItemKey(TIMELEAP_ITEMKEY);
        // Same lookup as _timeLeapCount, cast to uint for the number formatter.
        uint timeLeapCount = (uint)(timeLeapItem == null ? 0 : (int)timeLeapItem._value);

        if (_txtTimeLeapAmount) _txtTimeLeapAmount.text = fcUIUtil.ConvertNumberAsciiType(NumberConvertType.Medium, timeLeapCount);

        fcUIUtil.SetActive(_goTimeLeapPlus, false);
    }

    void _OnTimeLeap()
    {
        // The result info is reset and given the deck before any check, so this still happens when
        // a check below returns early.
        fcBattleManager.Instance.battleResultInfo.Reset();
        fcBattleManager.Instance.battleResultInfo.SetDeck(_timeLeapData._deckIndex);

        ItemInfo itemInfo = fcSingleton<fcPlayerInfo>.Instance.GetItemInfoByItemKey(TIMELEAP_ITEMKEY);
        // The costs are checked again at click time against freshly read counts. This check,
        // unlike the button state, does not reject a cost of 0.
        if (_timeLeapCount < _useCount)
        {
            string text = fcSingleton<fcGameText>.Instance.GetText("UI_TimeLeap_NotEnoughCount");
            fcSingleton<fcUIManager>.Instance.ShowMessageBox(text, fcE_MESSAGEBOX_TYPE.OK);

            return;
        }

        if (fcSingleton<fcPlayerInfo>.Instance.CurrentStamina < _timeLeapData._stageData._staminaValue * _applyCount)
        {
            fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_TimeLeap_NotEnoughStamina"), fcE_MESSAGEBOX_TYPE.OK);
            return;
        }

        int difficulty = _timeLeapData._stageData._difficulty;

        // A difficulty with no entry in the table is not limited. Otherwise the request is refused
        // when the table value is lower than the difficulty asked for.
        if (fcSingleton<fcDataManager>.Instance._other_data._dicTimeLeapDifficulty.ContainsKey(difficulty))
        {
            if (fcSingleton<fcDataManager>.Instance._other_data._dicTimeLeapDifficulty[difficulty] < _timeLeapData._difficulty)
            {
                fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_TimeLeap_NotEnoughStageDifficulty"), fcE_MESSAGEBOX_TYPE.OK);
                return;
            }
        }

        // These checks return false to abort; this method adds no message of its own.
        if (!fcSingleton<fcPlayerInfo>.Instance.CheckEquipmentCount(_timeLeapData._stageData))
        {
            return;
        }

        if (_timeLeapData._stageData._stageType == StageType.Adventure && !fcSingleton<fcPlayerInfo>.Instance.CheckJewelCount(_timeLeapData._stageData))
        {
            return;
        }

        fcSingleton<fcPlayerInfo>.Instance.SetContentUseHeroDeckIndex(_timeLeapData._stageData._stageType, _timeLeapData._deckIndex, true);

        // The stage key is narrowed to ushort and the deck and preset indexes to byte. The request
        // carries the repetition count, not the item cost.
        fcSingleton<fcNetManager>.Instance.m_packetHandler_Item.UseTimeLeapItemReq((ushort)_timeLeapData._stageData._key, (byte)_timeLeapData._deckIndex, (byte)_timeLeapData._presetIndex, itemInfo._serial_no, (uint)_applyCount);
    }

    protected override void _BindFunction(fcUIMessage_Basic ui_info)
    {
        base._BindFunction(ui_info);

        switch ((fcE_Sub_Type)ui_info._sub_type)
        {
            case fcE_Sub_Type.Refresh:
                // Redraws with the slider's current value rather than resetting it, so the chosen
                // amount survives a change in counts.
                SetTimeLeapCount((int)_sldAmount.value);
                break;

            case fcE_Sub_Type.OpenResult:
                // The mission minimap is told to update before the result popup opens with the
                // same TimeLeapData.
                fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Mission_Minimap, (int)fcUI_Battle_Mission.fcE_Sub_Type.UpdateAll);
                fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_TimeLeapResult, _timeLeapData);
                break;
        }
    }
}

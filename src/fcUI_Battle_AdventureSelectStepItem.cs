/*
 * Shows one adventure step as a button labelled with its step number. A step is enabled and
 * highlighted when its number is at most the highest enterable level, and greyed out otherwise. A
 * click sends the step number to the adventure slide UI as a step selection.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcUI_Battle_AdventureSelectStepItem : ScrollItem
{
    [SerializeField]
    private fcUIButton _btnBattleStart = null;
    [SerializeField]
    private Text _txtStep = null;
    
    private int _stageKey = 0;
    private int _curStep = 0;
    private int _maxEnterCount = 0;

    protected override void _OnAwake()
    {
        base._OnAwake();

        if (_btnBattleStart)
        {
            _btnBattleStart.onClick.AddListener(_OnHandler_SelectStep);
        }
    }

    public void SetData(fcDataInfoStage stageData, int maxEnterLevel)
    {
        // Kept for later refreshes. UpdateItem reloads only the stage, so the last level passed
        // here is reused.
        _maxEnterCount = maxEnterLevel;
        _SetData(stageData);
    }

    private void _SetData(fcDataInfoStage stageData)
    {
        _curStep = stageData._adventureStep;

        // Example: with a level of 3, steps 1 to 3 are enabled, while step 4 is grey and cannot be
        // clicked.
        bool isActive = _curStep <= _maxEnterCount;

        if (_btnBattleStart)
        {
            _btnBattleStart.interactable = isActive;
        }

        if(_txtStep)
        {
            _txtStep.text = fcSingleton<fcGameText>.Instance.GetText("UI_Outpost_Step", true);
            // The localized template's {Step} placeholder is replaced with the step number.
            _txtStep.text = _txtStep.text.Replace("{Step}", _curStep.ToString());

            if (isActive)
            {
                _txtStep.color = new Color32(254, 255, 178, 255);
            }
            else
            {
                _txtStep.color = Color.gray;
            }
        }
    }

    void _OnHandler_SelectStep()
    {
        // Sends the step number, not the stage key.
        fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Mission_Adventure, (int)fcUI_Battle_Adventure.fcE_Sub_Type.SelectStep, _curStep);
    }

    public override void UpdateItem(ulong key)
    {
        fcDataInfoStage info = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoStage>((int)key, fcE_DATAINFO_TYPE.Stage);
        this._SetData(info);
    }
}

/*
 * Shows one toggle per fcGameManager.Alarm value and keeps it in step with fcUserConfig's
 * _optionInfo._alarm_check array. Awake labels each row from its enum name, UpdateOption copies
 * the stored flags into the toggles, and each toggle change writes its flag back.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcUI_GameOptionAlarm : fcUI_GameOptionBase
{
    [SerializeField]
    Text    _sub_title         = null;

    /// <summary>
    /// 항목이름
    /// </summary>
    [SerializeField]
    Text[]    _label_alarm     = null;

    [SerializeField]
    Toggle[]  _toggle_alarm    = null;

    void Awake()
    {
        fcUI_TextExtend.SetTextKey(_sub_title, "UI_GameOption_Alarm_Title");

        for(int i = 0; i < (int)fcGameManager.Alarm.Count; ++i)
        {
            // The label key is the prefix plus the enum member name, so row i's text follows the
            // Alarm enum order.
            fcUI_TextExtend.SetTextKey(_label_alarm[i], "UI_GameOption_" + ((fcGameManager.Alarm)(i)).ToString());
        }
    }

    protected override void SetListener()
    {
        for(int i = 0; i < _toggle_alarm.Length && i < (int)fcGameManager.Alarm.Count; ++i)
        {
            // Copying i gives each lambda its own index; capturing the shared loop variable would
            // leave every listener with the final value.
            int index = i;

            _AddListener(_toggle_alarm[i], (bool isOn) => {_ChangeOption(index, isOn);});
        }
    }

    public override void UpdateOption()
    {
        for(int i = 0; i < (int)fcGameManager.Alarm.Count; ++i)
        {
            _toggle_alarm[i].isOn = fcSingleton<fcUserConfig>.Instance._optionInfo._alarm_check[i];
        }
    }

    private void _ChangeOption(int index, bool isOn)
    {
        fcSingleton<fcUserConfig>.Instance._optionInfo._alarm_check[index] = isOn;
    }
}

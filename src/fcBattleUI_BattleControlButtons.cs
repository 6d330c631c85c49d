/*
 * Drives the battle's auto-play button. Its visibility follows the user config, and its sprite,
 * spinning icon and two captions follow the battle manager's auto-play flag. A click starts a
 * cooldown fill animation and sends an auto-play request through the net manager. The flag is not
 * changed here; the button refreshes only when the matching sync acknowledgement arrives through
 * the binding. Other code can obtain the button object through GetBattleControlButton.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class fcMessage_GetBattleControlButton
{
    public GameObject _goAutoBattleButton;
    public bool _isVerticalMode;
}

public class fcBattleUI_BattleControlButtons : fcMonoSync
{
    private fcUIButton _btnAutoBattle;
    private Image _imgAutoBattle;

    private GameObject _autoReplayRotate;
    private Text _autoText;
    private Text _autoProgressingText;

    private Image _coolTimeBG;
    private Coroutine _CoolTime_BG_Co = null;

    protected override void Inner_Bind()
    {
        // Auto-play acknowledgements arrive through this binding, and Inner_UnBind removes the
        // same handler.
        Bind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Battle_UI_UseAutoPlay, _NotifyAutoPlayAck);
    }

    protected override void Inner_UnBind()
    {
        UnBind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Battle_UI_UseAutoPlay, _NotifyAutoPlayAck);
    }

    protected override void _OnAwake()
    {
        fcUIUtil.FindComponent<fcUIButton>(gameObject, "Btn_Auto", ref _btnAutoBattle);
        fcUIUtil.FindComponent<Image>(gameObject, "Btn_Auto", ref _imgAutoBattle);
        _autoReplayRotate = fcUIUtil.FindChild(gameObject, "RoundIcon");    


        if (_btnAutoBattle)
        {
            // This interval is also what _ToggleAutoBattle passes to the cooldown animation.
            _btnAutoBattle.p_inputSkipInterval = 1.0f;
            _btnAutoBattle.onClick.AddListener(_ToggleAutoBattle);
            fcUIUtil.FindComponent<Text>(_btnAutoBattle.gameObject, "Text", ref _autoText);
            fcUIUtil.FindComponent<Text>(_btnAutoBattle.gameObject, "Text2", ref _autoProgressingText);

            _autoText.text = fcSingleton<fcGameText>.Instance.GetText("UI_BATTLE_AutoBattleBtn", true);
            _autoProgressingText.text = fcSingleton<fcGameText>.Instance.GetText("UI_BATTLE_AutoBattleBtn_Progress", true);

            _coolTimeBG = fcUIUtil.FindComponent<Image>(_btnAutoBattle.gameObject, "CoolTimeBG");
        }
    }

    void Start()
    {
        // Sets the initial visuals from the current config and flag before any acknowledgement has
        // arrived.
        _UpdateAutoBattleState();
    }

    private void _UpdateAutoBattleState()
    {
        if (_btnAutoBattle)
        {
            // The button's visibility follows only the user setting, whether or not auto-play is
            // currently on.
            _btnAutoBattle.gameObject.SetActive(fcSingleton<fcUserConfig>.Instance._isEnableAutoBattle);
        }

        if (_imgAutoBattle)
        {
            _imgAutoBattle.sprite = fcSingleton<fcBattleManager>.Instance.isAutoPlay
                ? fcResourceManager.Load<Sprite>("UIB_AutoBtn", fcE_Preload_Type.None)
                : fcResourceManager.Load<Sprite>("UIB_AutoBtn2", fcE_Preload_Type.None);
        }

       

        if (_autoReplayRotate)
        {
            _autoReplayRotate.SetActive(fcSingleton<fcBattleManager>.Instance.isAutoPlay);
        }

        // Exactly one caption is visible at a time: the normal label when auto-play is off, the
        // progress label when it is on.
        if (_autoText)
        {
            _autoText.gameObject.SetActive(!fcSingleton<fcBattleManager>.Instance.isAutoPlay);
        }

        if (_autoProgressingText)
        {
            _autoProgressingText.gameObject.SetActive(fcSingleton<fcBattleManager>.Instance.isAutoPlay);
        }
    }

    private void _ToggleAutoBattle()
    {
        if (_coolTimeBG != null)
        {
            // A quick second click stops the running animation first, so two coroutines never
            // write fillAmount at once and the new one restarts from full.
            if (_CoolTime_BG_Co != null)
            {
                StopCoroutine(_CoolTime_BG_Co);
                _CoolTime_BG_Co = null;
            }

            _CoolTime_BG_Co = StartCoroutine(_coolTimeBG_Ani(_btnAutoBattle.p_inputSkipInterval));
            
        }
        // The local flag is left as is; _NotifyAutoPlayAck refreshes the visuals once the
        // acknowledgement comes back.
        fcSingleton<fcNetManager>.Instance.m_packetHandler_Battle.UseAutoPlayReq();
    }

    public void GetBattleControlButton(fcMessage_GetBattleControlButton messageInfo)
    {
        if (_btnAutoBattle)
        {
            // Leaves the field untouched when the button was not found, and never sets
            // _isVerticalMode.
            messageInfo._goAutoBattleButton = _btnAutoBattle.gameObject;
        }
    }

    private void _NotifyAutoPlayAck(fcSyncSendInfo_Basic ack)
    {
        _UpdateAutoBattleState();
    }


    private IEnumerator _coolTimeBG_Ani(float time)
    {
        _coolTimeBG.gameObject.SetActive(true);
        _coolTimeBG.fillAmount = 1.0f;

        fcSimpleTimer timer = new fcSimpleTimer();
        while (true)
        {
            // The fill is 1 minus the timer's elapsed value, so it drains linearly and reaches
            // zero when Get_Elapse reaches 1. For example, 0.25 elapsed gives a fill of 0.75.
            var setValue = 1.0f - (float)timer.Get_Elapse();
            _coolTimeBG.fillAmount = setValue;

            if (setValue <= 0.0f)
            {
                // Clamps any overshoot below zero and hides the overlay before the coroutine ends.
                _coolTimeBG.fillAmount = 0.0f;
                _coolTimeBG.gameObject.SetActive(false);

                break;
            }

            yield return null;
        }
    }
}

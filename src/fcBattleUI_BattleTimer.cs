/*
 * Shows battle time as mm:ss, either the elapsed time or the time remaining from the battle
 * manager, refreshed every frame. Outside debug mode it starts hidden and registers with the
 * battle UI manager. ShowTimer then makes it visible and picks the direction. It stops updating
 * once the manager reports the battle finished.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 배틀매니저로 진행시간, 남은시간 가져오기//시간 재기 진행
/// </summary>
public class fcBattleUI_BattleTimer : MonoBehaviour
{
    public Text             _targetTimeText;
    public bool             _isDebugMode;

    private bool _isReverseFlow;

    void Awake()
    {
        // Debug instances stay visible and do not register.
        if (!_isDebugMode)
        {
            this.gameObject.SetActive(false);

            fcBattleUIManager.instance._BattleTimerUI = this;
        }
    }

    private void OnDestroy()
    {
        if( _isDebugMode == false )
        {
            if( fcBattleUIManager.instance != null )
                fcBattleUIManager.instance._BattleTimerUI = null;
        }
    }

    void Update()
    {
        // Without a manager, or after the battle ends, the text keeps its last value.
        if( _isDebugMode == false )
            if (fcBattleUIManager.instance == null || fcBattleUIManager.instance.IsBattleFinish)
                return;

        if( _isReverseFlow )
        {
            // 지난 시간 표시
            TimeSpan playTime = TimeSpan.FromSeconds(fcSingleton<fcBattleManager>.Instance.p_BattleTime);
            // Only the minutes and seconds parts are used, so 75 seconds shows as "01:15" and any
            // whole hours are dropped.
            _targetTimeText.text = string.Format("{0}:{1}",
                    playTime.Minutes.ToString("00"),
                    playTime.Seconds.ToString("00"));
        }
        else
        {
            // 남은 시간 표시
            var remainTime = fcSingleton<fcBattleManager>.Instance.RemainBattleTime;
            if ( 0 < remainTime )
            {
                // Converts the remaining seconds into a TimeSpan. For example, 125 seconds shows
                // as "02:05".
                TimeSpan playTime = DateTime.Now.AddSeconds( remainTime ) - DateTime.Now;
                _targetTimeText.text = string.Format("{0}:{1}",
                        playTime.Minutes.ToString("00"),
                        playTime.Seconds.ToString("00"));
            }
            else
            {
                // Zero or negative remaining time is shown as "00:00".
                _targetTimeText.text = "00:00";
            }
        }
    }

    /// <summary>
    /// With reverseFlow true, the timer counts up elapsed time. Otherwise it counts down the
    /// remaining time.
    /// </summary>
    public void ShowTimer(bool reverseFlow = false)
    {
        this.gameObject.SetActive(true);

        _isReverseFlow = reverseFlow;
    }

    public void CloseTimer()
    {
        this.gameObject.SetActive(false);
    }
}

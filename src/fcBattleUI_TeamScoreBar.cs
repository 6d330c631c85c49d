/*
 * Shows the damage score of both teams from the battle manager, either as two separate bars scaled
 * against _scoreBarMaxValue or as one shared gauge split by share, as chosen by _isTotalGauge.
 * InitializeScore snaps the displayed scores to the manager's totals. Each score update event
 * starts coroutines that count the displayed values up to the new totals frame by frame.
 * _UpdateGauge redraws the bars from the displayed values after every step.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class fcBattleUI_TeamScoreBar : fcMonoSync {
    [SerializeField] GameObject _goNormalScore = null;
    [SerializeField] Image _imgOurTeamScoreBar = null;
    [SerializeField] Text _txtOurTeamScoreValue = null;
    [SerializeField] Image _imgEnemyTeamScoreBar = null;
    [SerializeField] Text _txtEnemyTeamScoreValue = null;

    [SerializeField] GameObject _goTotalScore = null;
    [SerializeField] Image _imgTotalOurTeamScoreBar = null;
    [SerializeField] Image _imgTotalEnemyTeamScoreBar = null;
    [SerializeField] Image _imgHalfIcon = null;

    [SerializeField] bool _isTotalGauge = false;

    /// <summary>
    /// Score at which a separate bar is full; with 50000, a score of 25000 fills half the bar.
    /// </summary>
    [SerializeField] float _scoreBarMaxValue           = 50000f;

    float _currentOurTeamScore = 0f;
    float _currentEnemyTeamScore = 0f;

    #region Monobehaviour and Sync
    protected override void Inner_Bind() {
        Bind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Battle_UI_TeamScoreUpdate, _UpdateScore);
    }

    protected override void Inner_UnBind() {
        UnBind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Battle_UI_TeamScoreUpdate, _UpdateScore);
    }

    protected override void _OnAwake() {
        // A zero or negative maximum would divide by zero or flip the fill, so it falls back to 1.
        if(_scoreBarMaxValue <= 0f) {
            _scoreBarMaxValue = 1f;
        }        

        fcUIUtil.SetActive(_goNormalScore, false);
        fcUIUtil.SetActive(_goTotalScore, false);
    }

    void Start()
    {
        InitializeScore();
    }

    public void InitializeScore() {
        // Count-up coroutines are stopped first so they cannot keep adding onto the values reset
        // below.
        StopAllCoroutines();

        _currentOurTeamScore = fcSingleton<fcBattleManager>.Instance.playerTeamTotalDamageScore;
        _currentEnemyTeamScore = fcSingleton<fcBattleManager>.Instance.enemyTeamTotalDamageScore;

        if(_txtOurTeamScoreValue) {
            // The truncated value decides, so any score under 1 shows "--".
            if((int)_currentOurTeamScore == 0) {
                _txtOurTeamScoreValue.text = "--";
            } else {
                _txtOurTeamScoreValue.text = fcUIUtil.ConvertNumberToString<int>((int)_currentOurTeamScore);
            }

        }

        if(_txtEnemyTeamScoreValue) {
            if((int)_currentEnemyTeamScore == 0) {
                _txtEnemyTeamScoreValue.text = "--";
            } else {
                _txtEnemyTeamScoreValue.text = fcUIUtil.ConvertNumberToString<int>((int)_currentEnemyTeamScore);
            }

        }

        _UpdateGauge();

        if(_imgOurTeamScoreBar) {            
            _imgOurTeamScoreBar.fillAmount = Mathf.Clamp(_currentOurTeamScore / _scoreBarMaxValue, 0, 1);
        }

        if(_imgEnemyTeamScoreBar) {
            _imgEnemyTeamScoreBar.fillAmount = Mathf.Clamp(_currentEnemyTeamScore / _scoreBarMaxValue, 0, 1);
        }
    }

    void _UpdateScore(fcSyncSendInfo_Basic sendinfo) {

        // Only growth is animated: a positive gap between the manager's total and the shown score
        // starts a count-up, and a drop leaves the shown score as it is. A new event during a
        // count-up starts another one for the whole gap, and the Mathf.Min cap in the coroutines
        // keeps the combined result from passing the total.
        var ourTeamRemainScore   = fcSingleton<fcBattleManager>.Instance.playerTeamTotalDamageScore - _currentOurTeamScore;
        var enemyTeamRemainScore = fcSingleton<fcBattleManager>.Instance.enemyTeamTotalDamageScore - _currentEnemyTeamScore;

        if(ourTeamRemainScore > 0) {
            StartCoroutine("_PlayUpdateScoreOurTeam", ourTeamRemainScore);
        }

        if(enemyTeamRemainScore > 0) {
            StartCoroutine("_PlayUpdateScoreEnemyTeam", enemyTeamRemainScore);
        }
    }
    #endregion

    /// <summary>
    /// Waits one frame, then adds a step each frame that grows by three times the frame time. At 60
    /// fps the steps go about 1.05, 1.1, 1.15, so the count speeds up until value is used up.
    /// </summary>
    IEnumerator _PlayUpdateScoreOurTeam(float value) {
        yield return null;

        var addRate = 1f;

        while(value > 0f) {
            addRate += (Time.deltaTime * 3);

            var addValue = addRate;

            if(addRate > value) {
                addRate = value;
            }

            _currentOurTeamScore = Mathf.Min(_currentOurTeamScore + addValue, fcSingleton<fcBattleManager>.Instance.playerTeamTotalDamageScore);

            if(_txtOurTeamScoreValue) {
                _txtOurTeamScoreValue.text = fcUIUtil.ConvertNumberToString<int>((int)_currentOurTeamScore);
            }

            _UpdateGauge();   

            value -= addValue;

            yield return null;
        }
    }

    /// <summary>
    /// Waits two frames, then adds a step of 1 each frame until value is used up, capped at the
    /// manager's enemy total.
    /// </summary>
    IEnumerator _PlayUpdateScoreEnemyTeam(float value) {
        yield return null;
        yield return null;

        var addRate = 1f;

        while(value > 0f) {
            var addValue = addRate;

            if(addRate > value) {
                addRate = value;
            }

            _currentEnemyTeamScore = Mathf.Min(_currentEnemyTeamScore + addValue, fcSingleton<fcBattleManager>.Instance.enemyTeamTotalDamageScore);

            if(_txtEnemyTeamScoreValue) {
                _txtEnemyTeamScoreValue.text = fcUIUtil.ConvertNumberToString<int>((int)_currentEnemyTeamScore);
            }

            _UpdateGauge();

            value -= addValue;

            yield return null;
        }
    }

    /// <summary>
    /// Both gauge objects are toggled on every call, so a change to _isTotalGauge shows on the next
    /// redraw.
    /// </summary>
    void _UpdateGauge() {

        fcUIUtil.SetActive(_goNormalScore, !_isTotalGauge);
        fcUIUtil.SetActive(_goTotalScore,   _isTotalGauge);

        if(_isTotalGauge) {
            var totalScore  = _currentOurTeamScore + _currentEnemyTeamScore;

            // Our share of the combined score is held between 0.1 and 0.9 so neither side
            // vanishes, and is 0.5 when both scores are zero. Example: 3000 against 1000 gives
            // 0.75, while 100 against 9900 gives 0.01, which is raised to 0.1. The enemy bar takes
            // the rest.
            var currentScore = (totalScore == 0) ? 0.5f : Mathf.Clamp(_currentOurTeamScore / totalScore, 0.1f, 0.9f);
            var otherScore   = 1f - currentScore;

            if(_imgTotalOurTeamScoreBar) {
                _imgTotalOurTeamScoreBar.fillAmount = currentScore;

                if(_imgHalfIcon) {
                    var changePos = _imgHalfIcon.rectTransform.anchoredPosition3D;

                    // The marker moves to the split point: a bar 400 wide at share 0.75 puts it at
                    // x 300.
                    changePos.x = _imgTotalOurTeamScoreBar.rectTransform.sizeDelta.x * currentScore;
                    _imgHalfIcon.rectTransform.anchoredPosition3D = changePos;
                }
            }

            if(_imgTotalEnemyTeamScoreBar) {
                _imgTotalEnemyTeamScoreBar.fillAmount = otherScore;
            }
        } else {
            if(_imgOurTeamScoreBar) {
                _imgOurTeamScoreBar.fillAmount = Mathf.Clamp(_currentOurTeamScore / _scoreBarMaxValue, 0, 1);
            }

            if(_imgEnemyTeamScoreBar) {
                _imgEnemyTeamScoreBar.fillAmount = Mathf.Clamp(_currentEnemyTeamScore / _scoreBarMaxValue, 0, 1);
            }
        }
    }
}

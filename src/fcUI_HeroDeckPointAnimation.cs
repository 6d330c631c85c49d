/*
 * Shows a hero point count in a text label and animates it from the shown value toward a new
 * target, counting up or down with growing steps while a coloured signed difference label appears
 * and is hidden again when the fade tween ends. _curPoint holds the value on screen and
 * _schedulePoint the target. SetHeroDeckPoint jumps straight to a value, and
 * PlayAnimationHeroDeckPoint animates only after a first SetHeroDeckPoint has marked the display
 * ready. Every text update also passes the shown value to the callback from SetEndFunction.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class fcUI_HeroDeckPointAnimation : fcMono {
    [SerializeField] private Text _txtHeroPoint = default;
    [SerializeField] private GameObject _goHeroPointAdjust = default;
    [SerializeField] private Text _txtHeroPointAdjust = default;
    [SerializeField] private fcTweenCanvasGroupFade _tweenFade = default;

    private System.Action<int> _endFuntion = null;
    public bool isAnimationReady {
        get { return _isAnimationReady; }
        set { _isAnimationReady = value; }
    }

    private bool _isAnimationReady = false;

    private int _curPoint = 0;
    private int _schedulePoint = 0;
    private bool _isMinus = false;

    private Coroutine _coPlayAnimationDeckPoint = null;

    private void Awake() {
        // When the fade tween finishes, the difference label is switched off.
        if(_tweenFade)
            _tweenFade.AddEndEventCallback(() => SetActiveDeckPoint(false));

        isAnimationReady = false;
        SetActiveDeckPoint(false);
    }

    private void OnDisable() {
        // If the object is disabled mid-animation, the count snaps to the target so it is not left
        // stuck between values.
        if(_curPoint != _schedulePoint)
            SetHeroDeckPoint(_schedulePoint);
    }

    public void SetEndFunction(System.Action<int> action) {
        _endFuntion = action;
    }

    public void SetHeroDeckPoint(int point) {
        isAnimationReady = true;
        _schedulePoint = point;
        _curPoint = point;

        SetDeckPointText(_curPoint);
        SetActiveDeckPoint(false);
    }

    public void PlayAnimationHeroDeckPoint(int point) {
        if (_schedulePoint == point)
            return;

        _schedulePoint = point;

        // Before the first SetHeroDeckPoint there is no shown value to count from, so the target
        // is set directly.
        if(!isAnimationReady) {
            SetHeroDeckPoint(point);
            return;
        }
        
        // Signed distance left to count, e.g. shown 100 and target 70 gives -30 and a minus label.
        var value = point - _curPoint;

        if (value == 0) {
            if(_coPlayAnimationDeckPoint != null) {
                StopCoroutine(_coPlayAnimationDeckPoint);
            }
            SetHeroDeckPoint(point);
            return;
        }
        
        _isMinus = value < 0;
        PlayAnimationHeroDeckPointAdjust(value);

        if(_coPlayAnimationDeckPoint != null) {
            StopCoroutine(_coPlayAnimationDeckPoint);
        }
        // When IsActive is false, no count runs and the value jumps to the target.
        if (IsActive) {
            _coPlayAnimationDeckPoint = StartCoroutine(PlayAnimationDeckPoint_Co(value, point));
        }
        else {
            SetHeroDeckPoint(point);
        }
    }

    private void PlayAnimationHeroDeckPointAdjust(int point) {
        if (_txtHeroPointAdjust) {
            var textValue = fcUIUtil.ConvertNumberToString(point);
            // Losses are tinted orange and gains green with a leading "+"; no "+" is added for
            // negatives.
            var text = $"<color=\"#{(_isMinus ? "FF6D0FFF" : "4BFF3CFF")}\">{(_isMinus ? string.Empty : "+")}{textValue}</color>";

            _txtHeroPointAdjust.text = text;
        }

        SetActiveDeckPoint(false);
        SetActiveDeckPoint(true); // 다시 켜야 정상적으로 컬러 값이 적용된다.
    }

    private IEnumerator PlayAnimationDeckPoint_Co(int value, int curValue) {
        // The starting distance sets how fast the step grows, so large changes finish in about as
        // much time as small ones.
        float abs_orgValue = value < 0 ? value * -1 : value;

        float addRate = 1;
        while (value != 0) {
            int abs_value = value < 0? value * -1 : value;

            // addRate grows by deltaTime × distance × 0.3 each step; with distance 100 and
            // deltaTime 0.02 it gains 0.6 per step, so steps go 1, 2, 2, 3…
            addRate = Mathf.Clamp(addRate + (Time.deltaTime * abs_orgValue * 0.3f), 1, 1000000f);
            int addValue = (int)addRate;

            // The step is capped at the remaining distance so value reaches exactly zero and the
            // loop ends.
            if (addValue > abs_value)
                addValue = abs_value;

            if (value > 0) {
                _curPoint += addValue;
                value -= addValue;
                if (_curPoint > curValue) {
                    _curPoint = curValue;
                }
            }
            else {
                _curPoint -= addValue;
                value += addValue;
                if (_curPoint < curValue) {
                    _curPoint = curValue;
                }
            }

            SetDeckPointText(_curPoint);

            yield return new WaitForFixedUpdate();
        }

        SetDeckPointText(_curPoint);
    }

    private void SetDeckPointText(int value) {
        if (_txtHeroPoint) {
            // Fetches the localized template and puts the formatted number in place of "{Value}".
            string text = fcSingleton<fcGameText>.Instance.GetText("UI_HEROINFO_HeroPointValue");
            text = text.Replace("{Value}", fcUIUtil.ConvertNumberToString(value));
            _txtHeroPoint.text = text;
        }

        // Runs on every count step, not just at the end, and even when no text label is assigned.
        if (_endFuntion != null)
            _endFuntion(value);
    }

    private void SetActiveDeckPoint(bool active) {
        if (_goHeroPointAdjust && _goHeroPointAdjust.activeSelf != active)
            _goHeroPointAdjust.SetActive(active);
    }
}

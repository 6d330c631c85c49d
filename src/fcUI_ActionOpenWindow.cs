/*
 * Pops a window open whenever the object is enabled. ReplayAnimation zeroes the scale and restarts
 * the _PlayAnimation coroutine. The coroutine drives a progress value from 0 to 1 using the shared
 * global delta time, and maps it through a sine ease-out onto the scale axes and, when a
 * CanvasGroup exists, onto alpha. Awake must run first so the default scale is captured before it
 * is zeroed.
 */
using System.Collections;

using UnityEngine;

public class fcUI_ActionOpenWindow : MonoBehaviour
{
    public float _animationSpeed = 3f;
    public bool _isAnimationScaleX = true;
    public bool _isAnimationScaleY = true;
    public bool _isAlphaAnimation = true;

    private Vector3 _defaultScale = new Vector3();
    private Vector3 _animationScale = new Vector3();
    private Vector2 _currentAnimationRate = new Vector2();
    private float _currentAnimationValue;
    private CanvasGroup _canvasGroup;
    /// <summary>
    /// Exact equality holds because Mathf.Min clamps progress to exactly 1.
    /// </summary>
    public bool isAnimationDone { get { return _currentAnimationValue == 1f; } }

    private void Awake()
    {
        _defaultScale = gameObject.transform.localScale;
        _animationScale = Vector3.zero;
        _canvasGroup = gameObject.GetComponent<CanvasGroup>();
    }

    private void Start()
    {
        // Start runs after the first OnEnable has already started the coroutine, so this resets
        // progress to zero and the open simply begins again.
        _currentAnimationValue = 0;
        _currentAnimationRate = Vector2.zero;
        _animationScale = Vector3.zero;
        gameObject.transform.localScale = _animationScale;
        if (_canvasGroup && _isAlphaAnimation)
        {
            _canvasGroup.alpha = 0;
        }
    }

    private IEnumerator _PlayAnimation()
    {
        while (_currentAnimationValue != 1f)
        {
            float delta_time = fcGlobalObject.p_GlobalObject.p_delta_time;

            _currentAnimationValue = Mathf.Min(1f, _currentAnimationValue + _animationSpeed * delta_time);

            // Quarter-sine ease-out: with speed 3 and a 0.1 s step, progress 0.3 gives sin(27°) ≈
            // 0.45.
            _currentAnimationRate.x = Mathf.Sin(_currentAnimationValue * (Mathf.Deg2Rad) * 90);
            _currentAnimationRate.y = Mathf.Sin(_currentAnimationValue * (Mathf.Deg2Rad) * 90);

            // The 0.1 floor keeps each axis from collapsing to zero; z follows the smaller of x
            // and y.
            _animationScale.x = Mathf.Max(0.1f, _isAnimationScaleX ? _defaultScale.x * _currentAnimationRate.x : _defaultScale.x);
            _animationScale.y = Mathf.Max(0.1f, _isAnimationScaleY ? _defaultScale.y * _currentAnimationRate.y : _defaultScale.y);
            _animationScale.z = Mathf.Min(_animationScale.x, _animationScale.y);

            gameObject.transform.localScale = _animationScale;
            if (_canvasGroup && _isAlphaAnimation)
            {
                _canvasGroup.alpha = _currentAnimationValue * 1f;
            }

            yield return null;
        }

        yield break;
    }

	private void OnEnable()
	{
        ReplayAnimation();
	}

	public void ReplayAnimation()
	{
		_currentAnimationValue = 0;
		_animationScale = Vector3.zero;
		gameObject.transform.localScale = _animationScale;

		StopCoroutine("_PlayAnimation");
		StartCoroutine("_PlayAnimation");
	}
}

/*
 * Pops a UI marker above the screen point of a world position. Over _scrollEnd/_scrollSpeed
 * seconds it fades in, rises and falls on a sine of the progress, and grows and shrinks on a
 * second sine. Once progress reaches _scrollEnd an optional hide action waits _hideActionDelay,
 * then sinks and shrinks the marker as _hideActionFrame goes to 1; with _isLoop the cycle then
 * restarts. Position and scale can go to separate transforms, and OnEnable restarts the cycle.
 */
using UnityEngine;

public class fcUI_ScrollActionDynamic : MonoBehaviour 
{
    /// <summary>
    /// 타켓오브젝트
    /// </summary>
    private Vector3 _targetPosition = Vector3.zero;

    /// <summary>
    /// 시작위치 
    /// </summary>
    private Vector3 _startPosition = Vector3.zero;

    /// <summary>
    /// 스크롤 종료점 0.0 ~ 1.0
    /// </summary>
    [SerializeField]
    private float _scrollEnd = 0.7f;

    /// <summary>
    /// 스크롤 속도
    /// </summary>
    [SerializeField]
    private float _scrollSpeed = 1f;

    /// <summary>
    /// 스크롤 시 증가치
    /// </summary>
    [SerializeField]
    private float _scrollHeight = 50f;
    public float scrollHeight 
    { 
        get { return _scrollHeight; }
        set{ _scrollHeight = value; } 
    }
    [SerializeField]
    private Transform _positionTarget;
    [SerializeField]
    private Transform _scaleTarget;
    [SerializeField]
    private Transform _parent;

    [SerializeField]
    private bool _isLoop;

    /// <summary>
    /// 스크롤시 보정값
    /// </summary>
    [SerializeField]
    private float _scrollFixedScaleRate = 1.0f;
    /// <summary>
    /// Scale기본값
    /// </summary>
    [SerializeField]
    private float _defaultScale = 2f;

    /// <summary>
    /// 숨김 동작 활성화 여부
    /// </summary>
    [SerializeField]
    private bool _isEnableHideAction = true;

    /// <summary>
    /// 숨김 동작 딜레이
    /// </summary>
    [SerializeField]
    private float _hideActionDelay = 0.3f;

    /// <summary>
    /// 숨김 동작 프레임 변화 속도
    /// </summary>
    [SerializeField]
    private float _hideActionFrameSpeed = 3.0f;

    /// <summary>
    /// 숨김 동작 스케일 변화치
    /// </summary>
    [SerializeField]
    private float _hideActionScaleRate = 0.5f;

    /// <summary>
    /// 숨김 동작 높이 변화치
    /// </summary>
    [SerializeField]
    private float _hideActionHeight = -80f;

    [SerializeField]
    private float _paddingTop = 70f;
    /// <summary>
    /// 현재 스크롤 진행도
    /// </summary>
    private float _currentScroll = 0.0f;

    private float _currentScrollDegree = 0.0f;

    /// <summary>
    /// 숨김 동작 프레임(0.0 ~ 1.0)
    /// </summary>
    private float _hideActionFrame = 0.0f;

    /// <summary>
    /// 숨김 동작 딜레이 진행도 
    /// </summary>
    private float _hideActionDelayElapsedTime = 0.0f;

    private CanvasGroup _canvasGroup;

    /// <summary>
    /// Rise offset is _scrollHeight times the parent's y scale times the sine of 360·progress; at
    /// progress 0.25 the angle is 90° and the offset is the full _scrollHeight times parent y
    /// scale.
    /// </summary>
    private float ComputeScrollHeight
    {
        get
        {
            float parentHeight = 1.0f;

            if (_parent)
            {
                parentHeight = _parent.localScale.y;
            }

            return (_scrollHeight * parentHeight * Mathf.Sin(Mathf.Deg2Rad * _currentScrollDegree));
        }
    }

    /// <summary>
    /// Goes from 1 down to 1 − _hideActionScaleRate as the hide frame runs from 0 to 1; down to 0.5
    /// with the default.
    /// </summary>
    private float HideActionScaleRate { get { return (1.0f - _hideActionScaleRate * (_hideActionFrame / 1.0f)); } }
    private float HideActionHeight 
    {
        get 
        {
            float parentHeight = 1.0f;
            
            if (_parent)
            {
                parentHeight = _parent.localScale.y;
            }
            
            return _hideActionHeight * parentHeight * _hideActionFrame; 
        }
    }
    private float _ScrollRate { get { return (_scrollEnd == 0.0f)?0.0f:(_currentScroll / _scrollEnd); } }
    /// <summary>
    /// Scale follows one sine period over the run; at rate 0.25 with a fix rate of 1 the angle is
    /// 90°, giving _defaultScale, 2 by default.
    /// </summary>
    private float _ScrollScale { get { return Mathf.Sin(Mathf.Deg2Rad * (_ScrollRate * _scrollFixedScaleRate * 360f)) * _defaultScale; } }

    private float _ScrollSinValue { get { return Mathf.Sin(Mathf.Deg2Rad * _currentScrollDegree); } }

    void Start()
    {
        _canvasGroup = gameObject.GetComponent<CanvasGroup>();
        if(_canvasGroup == null)
        {
            _canvasGroup = gameObject.AddComponent<CanvasGroup>();
        }

        // Starts invisible; Update sets alpha from progress.
        _canvasGroup.alpha = 0.0f;
    }

    // Update is called once per frame
    void Update()
    {
        if (Camera.main == null)
        {
            return;
        }

        // The exact equality checks work because Clamp and Min return the bound itself once it is
        // reached.
        if (_isLoop && _currentScroll == _scrollEnd)
        {
            // When the hide action is enabled, a loop restart waits until it has finished.
            if (_isEnableHideAction == false || (_isEnableHideAction == true && _hideActionFrame == 1.0f))
            {
                _currentScroll = 0.0f;
                _hideActionFrame = 0.0f;
                _hideActionDelayElapsedTime = 0.0f;
            }
        }
        
        if (_currentScroll == _scrollEnd && _isEnableHideAction == true)
        {
            _hideActionDelayElapsedTime = Mathf.Min(_hideActionDelay, _hideActionDelayElapsedTime + Time.deltaTime);

            // With the defaults the marker holds for 0.3 s, then the hide frame reaches 1 after a
            // third of a second at speed 3.
            if (_hideActionDelayElapsedTime == _hideActionDelay)
            {
                _hideActionFrame = Mathf.Min(1.0f, _hideActionFrame + Time.deltaTime * _hideActionFrameSpeed);
            }
        }

        // Progress advances after the end checks, so a restart shows progress 0 plus this frame's
        // step.
        _currentScroll = Mathf.Clamp(_currentScroll + (((Time.deltaTime)) * _scrollSpeed), 0.0f, _scrollEnd);
        // The angle is 360 per unit of progress, not per _scrollEnd; with the default 0.7 it stops
        // at 252°.
        _currentScrollDegree = 360.0f * _currentScroll;

        _startPosition = Camera.main.WorldToScreenPoint(_targetPosition);
        _startPosition.z = 0;
        _startPosition.y += ComputeScrollHeight + HideActionHeight;

        if (_paddingTop != 0.0f)
        {
            // Keeps the marker at least _paddingTop below the top of the screen; 0 turns the cap
            // off.
            _startPosition.y = Mathf.Min(_startPosition.y, Screen.height - _paddingTop);
        }

        if (_positionTarget)
        {
            _positionTarget.localPosition = _startPosition;
        }
        else
        {
            gameObject.transform.localPosition = _startPosition;
        }

        if (_scaleTarget)
        {
            _scaleTarget.localScale = new Vector3(_ScrollScale * HideActionScaleRate, _ScrollScale * HideActionScaleRate, _ScrollScale * HideActionScaleRate);
        }
        else
        {
            gameObject.transform.localScale = new Vector3(_ScrollScale*HideActionScaleRate, _ScrollScale * HideActionScaleRate, _ScrollScale * HideActionScaleRate);
            
        }

        // Alpha equals progress over _scrollEnd, so the marker is fully opaque only at the end of
        // the run.
        _canvasGroup.alpha = _ScrollRate;
    }

    void OnEnable()
    {
        // Re-enabling restarts from progress 0 with no hide action pending.
        _currentScroll = 0.0f;
        _hideActionFrame = 0.0f;
        _hideActionDelayElapsedTime = 0.0f;
    }

    public void SetData(Vector3 targetPosition)
    {
        // Only the target changes; progress is not reset here.
        _targetPosition = targetPosition;
    }
}

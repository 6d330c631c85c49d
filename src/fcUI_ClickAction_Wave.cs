/*
 * Gives a button or toggle a wobbling scale response. Start wires PlayAction to a linked
 * fcUIButton click or fcUIToggle change, or, with _isClickEventSelf, to this object's own pointer
 * click. PlayAction restarts the _UpdateFrame coroutine, which swings the target scale around
 * _originalScale with an amplitude that shrinks as the remaining duration counts down, then
 * restores _originalScale. Pointer down and up can also press the target to 95% and release it.
 * PlayAction, the coroutine and OnDisable share _isPlayAnimationDone to track whether a run is in
 * progress.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using System.Collections;


public class fcUI_ClickAction_Wave : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
                                                  , IPointerClickHandler
{
    /// <summary>
    /// Press shrink factor: 1 − 0.05 leaves the target at 95% of its original scale while held.
    /// </summary>
    private const float _kScaleRate = 0.05f;

    public bool _isClickEventSelf;
    public bool _isEnableClickScale;

    [SerializeField]
    private Component _inputComponent;
    private fcUIButton _targetButton;
    private fcUIToggle _targetToggle;

	public GameObject _targetObject = null;
	public bool _isZigZag = false;
	public bool _isAutoPlayOnEnable = false;
	public float _duration = 0.2f;
	public float _updateDelay = 0f;
    public float _startDelay = 0f;
	public float _updatePower = 0.3f;
	public float _updateSpeed = 0.1f;
	private float _currentDuration = 0f;
	private float _currentAngle = 0f;
	private float _updateDelayElapsedTime = 0f;
	private float _startDelayElapsedTime = 0f;
    /// <summary>
    /// This is the rest scale for both the wobble and the press effect; Awake copies it from the
    /// target, and originalscale lets callers replace it.
    /// </summary>
    private Vector3 _originalScale = Vector3.one;
	private Vector3 _updateScale = Vector3.one;

    private bool _isPlayAnimationDone = true;

    private Button.ButtonClickedEvent _onClick = new Button.ButtonClickedEvent();

    public Vector3 originalscale
    {
        get { return _originalScale; }
        set { _originalScale = value; }
    }

    /// <summary>
    /// Also true before the first play, since the duration starts at zero.
    /// </summary>
    public bool isAnimationEnded { get { return _currentDuration == 0; } }

	void Awake()
	{
		if (_targetObject == null)
		{
			_targetObject = gameObject;
		}

		_originalScale = new Vector3(_targetObject.transform.localScale.x, _targetObject.transform.localScale.y, _targetObject.transform.localScale.z);

        if(_inputComponent)
        {
            _targetButton = _inputComponent as fcUIButton;
            _targetToggle = _inputComponent as fcUIToggle;
        }
	}

    private void Start()
    {
        if (!_isClickEventSelf)
        {
            if (_targetButton != null)
            {
                _targetButton.onClick.AddListener(() => PlayAction());
            }
            else if (_targetToggle != null)
            {
                _targetToggle.onValueChanged.AddListener((isOn) =>
                {
                    if (isOn && isOn != _targetToggle.isOn)
                    {
                        PlayAction();
                    }
                });
            }
            else
            {
                // Without a linked control the target object is searched, and a button found there
                // wins over a toggle because of the return.
                _targetButton = _targetObject.GetComponent<fcUIButton>();
                if (_targetButton)
                {
                    _targetButton.onClick.AddListener(() => PlayAction());
                    return;
                }

                _targetToggle = _targetObject.GetComponent<fcUIToggle>();
                if (_targetToggle)
                    _targetToggle.onValueChanged.AddListener((isOn) =>
                    {
                        if (isOn && isOn != _targetToggle.isOn)
                        {
                            PlayAction();
                        }
                    });
            }
        }
        else
        {
            // In self mode, OnPointerClick below fires _onClick.
            if (_onClick != null)
            {
                _onClick.AddListener(() => { PlayAction(); });
            }
        }
    }

	public void PlayAction(bool isCheckPlaying = false)
	{
        // With isCheckPlaying set, calls made while a run is still going are ignored; otherwise
        // each call restarts from the full duration.
        if (!isCheckPlaying || (isCheckPlaying && _isPlayAnimationDone == true))
        {
            _currentDuration = _duration;
            _currentAngle = 0f;
            _updateDelayElapsedTime = 0;
            _startDelayElapsedTime = 0;
            // On an inactive object the values are reset but no coroutine is started, since Unity
            // cannot start coroutines there; _isPlayAnimationDone keeps its value.
            if (gameObject.activeInHierarchy)
            {
                _isPlayAnimationDone = false;
                StopCoroutine("_UpdateFrame");
                StartCoroutine("_UpdateFrame");
            }
        }
	}

	private void OnEnable()
	{
		if (_isAutoPlayOnEnable)
			PlayAction();
	}

	private void OnDisable()
    {
        // Deactivation stops the coroutine before it can set this flag, so it is set here to keep
        // checked PlayAction calls from being blocked.
        _isPlayAnimationDone = true;
    }

	void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
	{
        if(!_isClickEventSelf)
        {
            // Presses on a linked control that is not interactable or not enabled leave the scale
            // alone; self mode skips this check.
            if ((_targetButton != null && (_targetButton.interactable == false || _targetButton.enabled == false)) ||
                (_targetToggle != null && (_targetToggle.interactable == false || _targetToggle.enabled == false)))
            {
                return;
            }
        }

        if(_isEnableClickScale)
        {
            SetTargetScale(_originalScale * (1 - _kScaleRate));
        }
	}

    void IPointerUpHandler.OnPointerUp(PointerEventData eventData)
    {
        if (!_isClickEventSelf)
        {
            if ((_targetButton != null && (_targetButton.interactable == false || _targetButton.enabled == false)) ||
                (_targetToggle != null && (_targetToggle.interactable == false || _targetToggle.enabled == false)))
            {
                return;
            }
        }

        if (_isEnableClickScale)
        {
            SetTargetScale(_originalScale);
        }
    }

    public void SetTargetScale(Vector3 scale)
    {
        _targetObject.transform.localScale = scale;
    }

	
    void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
    {
        if(_onClick != null)
            _onClick.Invoke();
    }

    IEnumerator _UpdateFrame()
	{
		while (_currentDuration > 0)
		{
            if (_startDelay > 0 && _startDelayElapsedTime < _startDelay)
            {
                _startDelayElapsedTime += Time.deltaTime;
                // Waits one frame-length in real seconds each pass, and skips the step below
                // until the delay has passed.
                yield return new WaitForSeconds(Time.deltaTime);
                continue;
            }

			_updateDelayElapsedTime += Time.deltaTime;
			// _updateDelay throttles how often the angle steps; with the defaults, speed 0.1 and a
			// 0.02 s frame advance it by 0.72 per step.
			if (_updateDelayElapsedTime >= _updateDelay)
			{
				_updateDelayElapsedTime = 0;
				_currentAngle += 360f * _updateSpeed * Time.deltaTime;
				if (_currentAngle >= 360f)
				{
					_currentAngle -= 360f;
				}
			}

			if (_isZigZag)
			{
                // X and z follow the cosine and y the sine, so width and height swing out of step.
                // The amplitude is _updatePower × remaining duration: 0.3 × 0.2 = 0.06 at the
                // start with defaults, falling to zero.
                _updateScale.Set(_originalScale.x + _originalScale.x * Mathf.Cos(_currentAngle) * _updatePower * _currentDuration, _originalScale.y + _originalScale.y * Mathf.Sin(_currentAngle) * _updatePower * _currentDuration, _originalScale.x + _originalScale.x * Mathf.Cos(_currentAngle) * _updatePower * _currentDuration);
                _targetObject.transform.localScale = _updateScale;
			}
			else
			{
				_targetObject.transform.localScale = _originalScale + _originalScale * Mathf.Cos(_currentAngle) * _updatePower * _currentDuration;
			}

			if (_currentDuration > 0f)
			{
				_currentDuration = Mathf.Max(0f, _currentDuration - Time.deltaTime);
			}

			yield return null;
		}

		// Once the duration reaches zero, the target returns exactly to its rest scale and the run
		// is marked done.
		_updateScale = _originalScale;
		_targetObject.transform.localScale = _updateScale;
        _isPlayAnimationDone = true;
	}
}

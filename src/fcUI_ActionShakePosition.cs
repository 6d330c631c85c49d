/*
 * Jitters the object around its starting position. Awake records the anchored position, or the
 * local position when there is no RectTransform. StartAction sets the shake strength to 1. Each
 * FixedUpdate past _updateDelay then places the object at a random offset within ±_shakePower
 * times that strength. Without _isLoop the strength decays to zero, which leaves the object back
 * at its start; with _isLoop it does not decay.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class fcUI_ActionShakePosition : MonoBehaviour
{
	public Vector3 _shakePower = Vector3.zero;
	public float _updateRate = 1f;
	public float _updateDelay = 0.05f;
	public bool _isOnEnableAutoAction = false;
	public bool _isLoop = false;
    
	private Vector3 _originalPosition = Vector3.zero;
	private float _currentShakePower = 0f;
	private float _updateDelayElapsedTime = 0;

	private RectTransform _rectTransform = null;

	void Awake()
	{
        _rectTransform = gameObject.GetComponent<RectTransform>();
        if (_rectTransform != null)
            _originalPosition = _rectTransform.anchoredPosition3D;
        else
            _originalPosition = gameObject.transform.localPosition;
	}

    private void OnEnable()
    {
		if (_isOnEnableAutoAction)
        {
			StartAction();
        }
    }

    void FixedUpdate()
	{
		_updateDelayElapsedTime += Time.fixedDeltaTime;
		if(_updateDelayElapsedTime < _updateDelay)
        {
			return;
        }
		// The timer restarts after every placement, so _updateDelay is the gap between jumps, not
		// a one-off start delay.
		_updateDelayElapsedTime = 0;

		if (_rectTransform)
			_rectTransform.anchoredPosition3D = _originalPosition + new Vector3(Random.Range(_shakePower.x, -_shakePower.x) * _currentShakePower, Random.Range(_shakePower.y, -_shakePower.y) * _currentShakePower, Random.Range(_shakePower.z, -_shakePower.z) * _currentShakePower);
		else
			gameObject.transform.localPosition = _originalPosition + new Vector3(Random.Range(_shakePower.x, -_shakePower.x) * _currentShakePower, Random.Range(_shakePower.y, -_shakePower.y) * _currentShakePower, Random.Range(_shakePower.z, -_shakePower.z) * _currentShakePower);

		if(!_isLoop)
        {
			// Strength decays by _updateRate per second of fixed time; at 1 the shake fades out
			// over one second.
			_currentShakePower = Mathf.Max(0, _currentShakePower - Time.fixedDeltaTime * _updateRate);
			if (_currentShakePower == 0 && _isLoop)
				_currentShakePower = 1f;
		}
	}

	public void ResetPosition()
    {
		if (_rectTransform)
			_rectTransform.anchoredPosition3D = _originalPosition;
        else
			gameObject.transform.localPosition = _originalPosition;
	}

	public void StartAction()
	{
		_currentShakePower = 1f;
		_updateDelayElapsedTime = 0;
	}
}

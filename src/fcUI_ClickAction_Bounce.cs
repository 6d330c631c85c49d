/*
 * Makes the target (this object unless one is set) bounce. PlayAction sets a scale multiplier to
 * _power. Each Update applies it to the scale cached in Start and moves it back toward 1 at
 * _updateScaleRate per second.
 */
using UnityEngine;

/// <summary>
/// 버튼 클릭 시 Bounce Action
/// </summary>
public class fcUI_ClickAction_Bounce : MonoBehaviour
{
    public GameObject _targetObject = null;
	public float _power = 1.25f;
	public float _updateScaleRate = 1f;
	public bool _isAutoPlayOnEnable = false;
	public float _playDelaySec = 0f;

	private float _currentScaleRate = 1f;
	private float _playDelayElapsedTime = 0;
	private Vector3 _originalScale;
	
	private void Start()
    {
        if(_targetObject == null)
        {
			_targetObject = gameObject;
        }

		_originalScale = new Vector3(_targetObject.transform.localScale.x, _targetObject.transform.localScale.y, _targetObject.transform.localScale.z);
	}

	// Update is called once per frame
	void Update ()
    {
		if(_playDelaySec > 0f)
        {
			_playDelayElapsedTime += Time.deltaTime;
			// The delay timer also runs before any PlayAction; PlayAction resets it, so each
			// bounce waits _playDelaySec.
			if (_playDelaySec > _playDelayElapsedTime)
				return;
		}

		_targetObject.transform.localScale = _originalScale * _currentScaleRate;
		if (_currentScaleRate > 1)
        {
			// With the defaults 1.25 and 1 the bounce settles in 0.25 s; a multiplier below 1
			// recovers upward the same way.
			_currentScaleRate = Mathf.Max(1, _currentScaleRate - Time.deltaTime * _updateScaleRate);
        }
        else if(_currentScaleRate < 1)
        {
			_currentScaleRate = Mathf.Min(1, _currentScaleRate + Time.deltaTime * _updateScaleRate);
		}
	}

	public void PlayAction()
    {
		_currentScaleRate = _power;
		_playDelayElapsedTime = 0;
    }

	private void OnEnable()
	{
		if (_isAutoPlayOnEnable)
			PlayAction();
	}
}

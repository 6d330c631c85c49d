/*
 * Plays a closing pop: after an optional delay it records the current scale, then over one unit of
 * progress (time × _updateSpeed) grows the object from zero to _actionScaleRateMax times that
 * scale and shrinks it back to zero. OnEnable rewinds only the progress, not the delay or the
 * recorded scale.
 */
using UnityEngine;
public class fcUI_ActionClose : MonoBehaviour
{
	private const float _kEndUpdateTime = 1f;
	private const float _kReachMaxSizeRate = 0.3f;

	public float _updateSpeed = 1f;
	public float _actionDelayTime = 0.5f;
	public float _actionScaleRateMax = 1.5f;
	float _elapsedTime = 0;
	float _actionDelayElapsedTime = 0;
	private Vector3 _startActionScale = Vector3.zero;
	private bool _isStartedAction = false;

	public float _UpdateRate
	{
		get { return _elapsedTime / _kEndUpdateTime; }
	}

	      
	void Update()
	{
		if (!_isStartedAction)
		{
            if (_actionDelayTime > 0)
            {
				_actionDelayElapsedTime += Time.deltaTime;
				_isStartedAction = _actionDelayElapsedTime >= _actionDelayTime;
			}
			else
            {
				_isStartedAction = true;
			}

			if (_isStartedAction)
            {
				_startActionScale = new Vector3(gameObject.transform.localScale.x, gameObject.transform.localScale.y, gameObject.transform.localScale.z);
			}

			return;
		}

        _elapsedTime = Mathf.Min(_kEndUpdateTime, _elapsedTime + Time.deltaTime * _updateSpeed);

		// The first 30% of progress ramps up and the rest ramps down; e.g. rate 0.15 gives 1.5 ×
		// 0.5 = 0.75 of the start scale, and rate 0.65 gives 1.5 × (1 − 0.35/0.7) = 0.75 too.
		if(_UpdateRate <= _kReachMaxSizeRate)
        {
			gameObject.transform.localScale = _startActionScale * _actionScaleRateMax * (_UpdateRate / _kReachMaxSizeRate);
		}
		else
        {
			gameObject.transform.localScale = _startActionScale * _actionScaleRateMax * (1f - ((_UpdateRate - _kReachMaxSizeRate) / (1f - _kReachMaxSizeRate)));
        }
	}

	void OnEnable()
	{
		_elapsedTime = 0;
	}
}

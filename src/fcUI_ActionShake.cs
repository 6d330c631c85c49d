/*
 * Rocks the object about z. Start tilts it by _shakingDegree; after _updateDelay it flips between
 * plus and minus that angle every _updateTime seconds until _updateLimitCount flips.
 */
using UnityEngine;

public class fcUI_ActionShake : MonoBehaviour
{
	public float _updateTime = 0.5f;
	public float _updateDelay = 0.25f;
	public float _shakingDegree;
	public int _updateLimitCount;
	float _elapsedTime = 0;
	int _updateCount = 0;
	private Vector3 _eularDegree = Vector3.zero;
	float _delayElapsedTime = 0;

	RectTransform _rectTranform;
	void Awake()
	{
		_rectTranform = gameObject.GetComponent<RectTransform>();
		_eularDegree = new Vector3(0, 0, _shakingDegree);
	}

	void Start()
	{
		_rectTranform.Rotate(_eularDegree);
	}

	void Update()
	{
		if (_updateLimitCount > 0 && _updateCount >= _updateLimitCount)
        {
			return;
		}

		_delayElapsedTime += Time.deltaTime;
		if(_delayElapsedTime < _updateDelay)
        {
			return;
        }

		_elapsedTime += Time.deltaTime;
		if(_elapsedTime >= _updateTime)
		{
			_elapsedTime = 0;         
			_eularDegree.z = _eularDegree.z > 0 ? -_shakingDegree : _shakingDegree;
			_rectTranform.rotation = Quaternion.Euler(_eularDegree);
			++_updateCount;
			// With a limit of 0 the clamp holds the count at 0, so the check at the top never
			// stops the shaking.
			_updateCount = Mathf.Min(_updateCount, _updateLimitCount);
		}
	}
}

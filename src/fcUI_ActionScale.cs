/*
 * Pulses the object's uniform scale between _scaleMin and _scaleMax. Each frame a cycle rate
 * advances by frame or fixed time × _actionSpeed and wraps into 0..1.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class fcUI_ActionScale : MonoBehaviour
{
    private const float _kDoublePI = Mathf.PI * 2f;

    public bool _isUsingFixedTime = true;
	public float _actionSpeed = 1f;
	public float _scaleMin = 0.5f;
	public float _scaleMax = 1f;

	private float _currentActionRate = 0;

    private float _ComputeUpdateScale
    {
        // The absolute cosine peaks twice per cycle: with the default limits, rate 0 gives 1.0 and
        // rate 0.25 gives 0.5.
        get { return _scaleMin + Mathf.Abs( ( _scaleMax - _scaleMin ) * Mathf.Cos( _kDoublePI * _currentActionRate ) ); }
    }

	// Update is called once per frame
	void Update ()
    {
		if (_isUsingFixedTime)
			_currentActionRate += Time.fixedDeltaTime * _actionSpeed;
		else
			_currentActionRate += Time.deltaTime * _actionSpeed;

		if (_currentActionRate >= 1f)
			_currentActionRate -= (int)_currentActionRate;

		gameObject.transform.localScale = new Vector3(_ComputeUpdateScale, _ComputeUpdateScale, _ComputeUpdateScale);
	}
}

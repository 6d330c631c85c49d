/*
 * Spins the object around z by _rotatePower × 360 degrees times the fixed step or frame time, each
 * frame.
 */
using UnityEngine;

public class fcUI_ActionRotate : MonoBehaviour
{
	public bool _isUsingFixedTime = true;
	public float _rotatePower = 1f;

    void Update()
    {
		if (_isUsingFixedTime)
			gameObject.transform.Rotate(0, 0, Time.fixedDeltaTime * _rotatePower * 360f);
		else
			gameObject.transform.Rotate(0, 0, Time.deltaTime * _rotatePower * 360f);
    }
}

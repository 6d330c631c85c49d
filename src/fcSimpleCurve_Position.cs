/*
 * Each frame, offsets the object's local position from where it sat at Start by values read from
 * three optional curves at the current game time; a null curve keeps that axis at its start value.
 */
using UnityEngine;

public class fcSimpleCurve_Position : MonoBehaviour 
{
	public AnimationCurve _curve_pos_x = null;
	public AnimationCurve _curve_pos_y = null;
	public AnimationCurve _curve_pos_z = null;
	private Transform _transform = null;
	private Vector3 _local_pos = Vector3.zero;
	// Use this for initialization
	void Start () 
	{
		_transform = gameObject.transform;
		_local_pos = _transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () 
	{
		Vector3 pos = Vector3.zero;
		if (_curve_pos_x != null)	pos.x = _curve_pos_x.Evaluate(Time.time);
		if (_curve_pos_y != null)	pos.y = _curve_pos_y.Evaluate(Time.time);
		if (_curve_pos_z != null)	pos.z = _curve_pos_z.Evaluate(Time.time);
		
		// Adding to the cached start position keeps offsets from piling up: start x 1 plus curve
		// 0.5 gives 1.5.
		_transform.localPosition = _local_pos + pos;
	}
}

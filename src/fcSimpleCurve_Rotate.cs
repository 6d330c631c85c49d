/*
 * Each frame, sets the local rotation to the Start rotation followed by Euler angles in degrees
 * read from three optional curves at game time; a null curve adds zero.
 */
using UnityEngine;

public class fcSimpleCurve_Rotate : MonoBehaviour 
{
	public AnimationCurve _curve_rot_x = null;
	public AnimationCurve _curve_rot_y = null;
	public AnimationCurve _curve_rot_z = null;
	private Transform _transform = null;
	private Quaternion _local_rot;
	// Use this for initialization
	void Start () 
	{
		_transform = gameObject.transform;
		_local_rot = _transform.localRotation;
	}
	
	// Update is called once per frame
	void Update () 
	{
		Vector3 rot = Vector3.zero;
		if (_curve_rot_x != null)	rot.x = _curve_rot_x.Evaluate(Time.time);
		if (_curve_rot_y != null)	rot.y = _curve_rot_y.Evaluate(Time.time);
		if (_curve_rot_z != null)	rot.z = _curve_rot_z.Evaluate(Time.time);

		// Right-multiplying applies the curve angles in the object's own axes, relative to its
		// start rotation, without accumulating.
		_transform.localRotation = _local_rot * Quaternion.Euler(rot);
	}
}

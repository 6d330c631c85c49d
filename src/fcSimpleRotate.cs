/*
 * Spins the object around the chosen axes at RotateSpeed degrees per second and optionally moves
 * it by MovePosition units per second, each in world or local space; ExecuteInEditMode lets this
 * also run in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class fcSimpleRotate : MonoBehaviour 
{
	public float RotateSpeed = 20f;
	public bool RotateX = true;
	public bool RotateY = false;
	public bool RotateZ = false;
	private Transform _transform = null;
	public bool Move = false;
	public Vector3 MovePosition = Vector3.zero;
	public bool World_Rotation = false;
	public bool World_Move = false;
	// Use this for initialization
	void Start () 
	{
		_transform = gameObject.transform;
	}
	
	// Update is called once per frame
	void Update () 
	{
		Vector3 rotate = Vector3.zero;
		// Scaling by deltaTime keeps speed independent of frame rate: at 20 and a 0.05 second
		// frame, the object turns 1 degree.
		if (RotateX)	rotate.x = Time.deltaTime * RotateSpeed;
		if (RotateY)	rotate.y = Time.deltaTime * RotateSpeed;
		if (RotateZ)	rotate.z = Time.deltaTime * RotateSpeed;
		
		if (World_Rotation)
		{
			_transform.Rotate(rotate, Space.World);
		}
		else	_transform.Rotate(rotate, Space.Self); 
		
		if (Move) 
		{
			if (World_Move) 
			{
				_transform.position += MovePosition * Time.deltaTime;
			}
			else	_transform.localPosition += MovePosition * Time.deltaTime;
		}
	}
}

/*
 * Sets the attached camera's orthographic size every frame while _isOrthogrpahic is set. The size
 * is either a fixed value or the screen height times a multiplier; at the default 0.5, a height of
 * 1080 gives 540.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class fcUICameraControl : MonoBehaviour {
	Camera _camera;
	
	// 항상 고정된 오쏘사이즈를 사용할 것인지?
	public bool _isFixedOrthographic = false;
	float _fixedOrthographicValue =0;
	
	public bool _isOrthogrpahic =true;
	float _multipleValue = 0.5f;
	
	#region property
	public float orthographicSize
	{
		get
		{
			if ( _isFixedOrthographic == true )
			{
				return _fixedOrthographicValue;
			}
			
			return Screen.height*_multipleValue; 
		}
	}
	#endregion
	void Awake()
	{
		_camera = gameObject.GetComponent<Camera>();
		// This captures Screen.height times the multiplier only when _isFixedOrthographic is false
		// here; if it is already true, the property returns this field's current 0.
		_fixedOrthographicValue = orthographicSize;
	}
	// Update is called once per frame
	void Update () 	
	{
		if ( _isOrthogrpahic )
		{
			if ( _isFixedOrthographic )
			{
				_camera.orthographicSize = _fixedOrthographicValue;
			}
			else
			{
				_camera.orthographicSize = orthographicSize;
			}
		}
	}
	
	public void SetFixedOrthographicValue( float value )
	{
		_fixedOrthographicValue = value;
	}
	
	public void SetMultipleValue( float mul )
	{
		_multipleValue = mul;
	}
}

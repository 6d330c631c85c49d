/*
 * Free-flight tool camera: W/S, A/D and E/C move along the camera's forward, right and up axes,
 * Shift raises speed, and dragging with the right mouse button turns the camera by yaw and pitch.
 */
using UnityEngine;

/// <summary>
/// Tools CameraController
/// </summary>
public class fcToolCameraController : MonoBehaviour 
{
	
	#region class variables

	Camera _camera;
	bool _cameraRotateStarted = false;
	Vector3 _cameraRotatePreMousePosition = Vector3.zero;
	/// <summary>
	/// Euler angles kept across frames while dragging, so turning builds on them rather than
	/// reading the rotation back.
	/// </summary>
	Vector3 _cameraAngle = Vector3.zero;
	
	#endregion class variables


	#region Mono functions
	
	void Awake()
	{
		this._camera = this.gameObject.GetComponent<Camera>();
	}
	
	void Update()
	{
		if( null == this._camera )
		{	
			return;
		}
				
		Vector3 t_camera_position = this._camera.transform.position;
		Vector3 t_camera_forward = this._camera.transform.forward;
		Vector3 t_camera_right = this._camera.transform.right;
		Vector3 t_camera_up = this._camera.transform.up;
		
		bool t_exist_shiftKey = (Input.GetKey( KeyCode.RightShift ) == true || Input.GetKey( KeyCode.LeftShift ) == true);
		// 2 units per second, or 10 with Shift held.
		float t_moveSpeed = Time.deltaTime * (t_exist_shiftKey == true ? 10.0f : 2.0f);
		
		// When both keys of a pair are held, the first one tested wins.
		if( Input.GetKey( KeyCode.W ) == true )
		{
			t_camera_position += t_moveSpeed * t_camera_forward;
		}
		else if(Input.GetKey( KeyCode.S ) == true )
		{
			t_camera_position -= t_moveSpeed * t_camera_forward;
		}
		
		if( Input.GetKey( KeyCode.A ) == true )
		{
			t_camera_position -= t_moveSpeed * t_camera_right;
		}
		else if(Input.GetKey( KeyCode.D ) == true )
		{
			t_camera_position += t_moveSpeed * t_camera_right;
		}
		
		if( Input.GetKey( KeyCode.E ) == true )
		{
			t_camera_position += t_moveSpeed * t_camera_up;
		}
		else if(Input.GetKey( KeyCode.C ) == true )
		{
			t_camera_position -= t_moveSpeed * t_camera_up;
		}			
		
		
		this._camera.transform.position = t_camera_position;
		
		if( Input.GetMouseButton( 1 ) == true )
		{
			// Example: a 20 pixel drag in one frame at 60 fps without Shift turns 20 × 10 / 60 ≈
			// 3.3 degrees.
			float t_rotateSpeed = Time.deltaTime * (t_exist_shiftKey == true ? 50.0f : 10.0f);
			
			Vector3 t_currentMousePosition = Input.mousePosition;
			
			// On the first frame of a drag the mouse position and current angles are captured, so
			// the view does not jump.
			if( this._cameraRotateStarted == false )
			{
				this._cameraRotateStarted = true;
				this._cameraRotatePreMousePosition = t_currentMousePosition;
				this._cameraAngle = this._camera.transform.localRotation.eulerAngles;
			}
			
			
			this._cameraAngle.y += (t_currentMousePosition.x - this._cameraRotatePreMousePosition.x) * t_rotateSpeed;
			// Mouse up turns the camera up, since the pitch delta is previous y minus current y.
			this._cameraAngle.x += (this._cameraRotatePreMousePosition.y - t_currentMousePosition.y) * t_rotateSpeed;
			
			this._cameraRotatePreMousePosition = t_currentMousePosition;
			
			this._camera.transform.localRotation = Quaternion.Euler(this._cameraAngle);
		}
		// Releasing the right button ends the drag, so the next press captures fresh angles.
		if( Input.GetMouseButtonUp( 1 ) == true )
		{
			this._cameraRotateStarted = false;
		}
	}
	#endregion Mono functions
}

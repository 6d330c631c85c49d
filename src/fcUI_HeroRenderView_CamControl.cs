/*
 * Turns pointer input into preview controls for a character seen through a separate camera.
 * Horizontal drags spin the character, and a two-finger pinch or the mouse wheel changes the
 * camera's field of view within 30 to 50 degrees. Set_CamControl must be called first with a
 * camera and a character: it resets the field of view to 45, resets the character's rotation and
 * places the camera. Drag begin and end events keep the pointer ids that Update checks before it
 * reads a pinch.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;

[RequireComponent(typeof(fcUI_HeroRenderView_Costume))]
public class fcUI_HeroRenderView_CamControl : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
	Camera			_render_camera =null;
	GameObject		_character_object =null;
	fcUI_DragObject _dragObject =null;

	/// <summary>
	/// Ids of the pointers now dragging on this component; a pinch is read only while at least two
	/// are held here.
	/// </summary>
	List<int>		_lst_point_id =new List<int> ();
	bool			_use_zoom =true;
	bool			_use_rotation =true;
	public void SetDragObject( fcUI_DragObject dragObject )
	{
		// Only the first drag object is bound and later calls are ignored, so the listener is
		// never added twice.
		if( _dragObject ==null )
		{
			_dragObject =dragObject;
			_dragObject.eventListenerOnDrag.AddListener( OnDragFromDragObject );
		}
	}
	public void Set_CamControl( Camera camera, GameObject character, bool use_zoom, bool use_rotation )
	{
		_lst_point_id.Clear ();

		_use_zoom =use_zoom;
		_use_rotation =use_rotation;

		if( camera && character )
		{
			_render_camera =camera;
			_character_object =character;
			_render_camera.fieldOfView =45f;

			_character_object.transform.localRotation =Quaternion.identity;
			SetRenderCamera ();
		}
	}

	void SetRenderCamera()
	{
		if( _render_camera && _character_object )
		{
			CapsuleCollider cap =_character_object.GetComponent<CapsuleCollider> ();
			Vector3 center =Vector3.zero;
			float capsule_height =1.5f;
			if( cap )
			{
				// Distance is the larger of height and diameter plus one unit. For example, height
				// 2 and radius 0.4 give max(2, 0.8)+1 = 3. With no collider the camera sits 1.5
				// units back at height zero.
				capsule_height =Mathf.Max( cap.height, cap.radius *2f )+1f;
				center =cap.center;
			}

			_render_camera.transform.localPosition =new Vector3( 0f, center.y *1.1f, capsule_height );
			_render_camera.transform.LookAt( _character_object.transform.position +center );
		}
	}
	void OnDragFromDragObject( PointerEventData eventData )
	{
		Character_Rotation( eventData.delta );
	}
	public void OnBeginDrag (PointerEventData _EventData)
	{
		_lst_point_id.Add( _EventData.pointerId );

		return;
	}

	public void OnDrag (PointerEventData _EventData)
	{
		if( _use_rotation )
		{
			Character_Rotation( _EventData.delta );
		}

		return;
	}
	void Update()
	{
		if( _use_zoom )
		{
			// 핀치.
			if( 2 <=_lst_point_id.Count
			&& 2 <=Input.touchCount )
			{
				Touch touchZero =Input.GetTouch( 0 );
				Touch touchOne =Input.GetTouch( 1 );

				// Find the position in the previous frame of each touch.
				Vector2 touchZeroPrevPos =touchZero.position -touchZero.deltaPosition;
				Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

				// Find the magnitude of the vector (the distance) between the touches in each frame.
				float prevTouchDeltaMag =(touchZeroPrevPos -touchOnePrevPos).magnitude;
				float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;

				// Find the difference in the distances between each frame.
				Camera_ZoomIn( prevTouchDeltaMag -touchDeltaMag );
			}
			// 휠.
			else
			{
				Camera_ZoomIn( Input.mouseScrollDelta.y );
			}
		}
	}
	public void OnEndDrag (PointerEventData _EventData)
	{
		_lst_point_id.Remove( _EventData.pointerId );

		return;
	}
	void Character_Rotation( Vector2 delta )
	{
		if( _character_object )
		{
			// A drag 10 pixels to the right turns the character -10 degrees about its local up
			// axis.
			_character_object.transform.Rotate( Vector3.up, -delta.x );
		}
		return;
	}

	void Camera_ZoomIn( float add_fov )
	{
		if( _character_object )
		{
			_render_camera.fieldOfView =Mathf.Clamp( _render_camera.fieldOfView +add_fov, 30f, 50f );
		}
	}
}

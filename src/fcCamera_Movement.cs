using UnityEngine;

[RequireComponent(typeof(Camera))]
public class fcCamera_Movement : MonoBehaviour
{
	public GameObject _focus_character;

	private Vector3 _center;

	public GameObject _front_character;

	public Vector3 _front_view_offset;

	public Vector3 _focus_view_offset;

	public float _fadein_speed;

	public fcEffectMarker.eMarkingPosition _marking_position;

	public float _dtime;

	public void Test_FrontCharacterView(GameObject front_character, Vector3 front_view_offset, Vector3 focus_view_offset, float fadein_speed, fcEffectMarker.eMarkingPosition marking_position)
	{
		_front_character = front_character;
		_front_view_offset = front_view_offset;
		_focus_view_offset = focus_view_offset;
		_marking_position = marking_position;
		_fadein_speed = fadein_speed;
		_dtime = 0f;
	}

	public void FocusCharacter(GameObject go)
	{
		if (!(go == null))
		{
			Collider focusCollider = go.GetComponent<Collider>();
			if (!(focusCollider == null))
			{
				_focus_character = go;
				// Stores the collider centre as an offset from the pivot so the orbit follows the
				// character as it moves.
				_center = focusCollider.bounds.center - _focus_character.transform.position;
				Vector3 position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 2, Camera.main.nearClipPlane));
				// Shifts the camera so the screen centre lands on the collider centre, then backs
				// off 5 units along its view direction.
				base.transform.position += _focus_character.transform.position + _center - position;
				base.transform.position -= base.transform.forward * 5f;
			}
		}
	}

	private void Update()
	{
		if ((bool)_front_character)
		{
			// _dtime grows by _fadein_speed per second and is passed on each frame unclamped.
			_dtime += _fadein_speed * Time.deltaTime;
			fcBattleCamera.UpdateBattleCamera_FrontCharacterView(Camera.main, _front_character, _marking_position, _front_view_offset, _focus_view_offset, _dtime);
		}
		if (Input.GetMouseButtonDown(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hitInfo = default(RaycastHit);
			if (Physics.Raycast(ray, out hitInfo, float.PositiveInfinity, fcLayer.p_mask_character_all))
			{
				FocusCharacter(hitInfo.collider.gameObject);
			}
		}
		float speedScale = 1f;
		if (Input.GetKey(KeyCode.LeftShift))
		{
			// Holding Left Shift halves the speed of zoom, orbit and pan.
			speedScale = 0.5f;
		}
		float axis = Input.GetAxis("Mouse ScrollWheel");
		base.transform.position += base.transform.forward * axis * Time.deltaTime * 200f * speedScale;
		if (Input.GetMouseButton(1))
		{
			if ((bool)_focus_character)
			{
				Vector3 orbitCenter = _focus_character.transform.position + _center;
				// Looking back along -forward gives the angles of the target-to-camera direction,
				// so the camera orbits at a fixed distance.
				Vector3 eulerAngles = Quaternion.LookRotation(-base.transform.forward, base.transform.up).eulerAngles;
				float distance = Vector3.Distance(orbitCenter, base.transform.position);
				float yawDelta = Input.GetAxis("Mouse X") * Time.deltaTime * 300f * speedScale;
				float pitchDelta = Input.GetAxis("Mouse Y") * Time.deltaTime * 300f * speedScale;
				Quaternion rotation = Quaternion.Euler(pitchDelta + eulerAngles.x, yawDelta + eulerAngles.y, 0f);
				base.transform.position = rotation * (Vector3.forward * distance) + orbitCenter;
				base.transform.LookAt(orbitCenter);
			}
			else
			{
				float pitch = base.transform.localEulerAngles.x;
				float yaw = base.transform.localEulerAngles.y;
				yaw += Input.GetAxis("Mouse X") * Time.deltaTime * 300f * speedScale;
				pitch -= Input.GetAxis("Mouse Y") * Time.deltaTime * 300f * speedScale;
				base.transform.localEulerAngles = new Vector3(pitch, yaw, 0f);
			}
		}
		else if (Input.GetMouseButton(2))
		{
			base.transform.position -= base.transform.right * Input.GetAxis("Mouse X") * Time.deltaTime * 10f * speedScale;
			base.transform.position -= base.transform.up * Input.GetAxis("Mouse Y") * Time.deltaTime * 10f * speedScale;
			// Panning drops the focus, so right-drag returns to free look.
			_focus_character = null;
		}
	}
}

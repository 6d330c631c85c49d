/*
 * Simulates a springy bone tip with Verlet integration and rotates the bone toward it. Awake
 * stores the rest rotation, Start places the tip at the child or at spring length along forward,
 * and UpdateSpring, called each frame by the manager, adds stiffness, drag, gravity and wind
 * forces. It holds the tip at spring length, pushes it out of the given sphere colliders, and
 * blends the bone rotation toward the tip by _dynamic_rate.
 */
using UnityEngine;

public class fcSpringBone : MonoBehaviour {
	public Transform _child_transform;
	
	public float _dynamic_rate = 0.5f;
	public Vector3 _bone_axis = new Vector3(-1.0f, 0.0f, 0.0f);
	public float _bone_radius = 0.05f;
	public float _spring_length = 0.1f;

	public Vector3 _spring_force = new Vector3(0.0f, -0.0001f, 0.0f);

	public float _stiffness_force = 0.01f;
	public float _drag_force = 0.4f;
	
	private Transform _local_transform;
	private Quaternion _local_rotation;
	private Vector3 _curr_tip_pos;
	private Vector3 _prev_tip_pos;
	private Transform _org_transform;

	void Awake () {
		_local_transform = this.transform;
		_local_rotation = this.transform.localRotation;
	}
	
	// Use this for initialization
	void Start () {
		
		if (_child_transform == null)
		{
			// With no child the tip sits _spring_length ahead along the bone's forward.
			_curr_tip_pos = _local_transform.position + _local_transform.forward * _spring_length;
			_prev_tip_pos = _curr_tip_pos;
		}
		else
		{
			// With a child, the spring length becomes the real bone length.
			_spring_length = Vector3.Distance(_local_transform.position, _child_transform.position);
			_curr_tip_pos = _child_transform.position;
			_prev_tip_pos = _curr_tip_pos;
		}
	}
	
	public void UpdateSpring (fcSpringCollider[] colliders) {
		
		// Each force is divided by dt squared here and multiplied by it in the step, so the values
		// act as per-step offsets whatever the frame time.
		float time = Time.deltaTime * Time.deltaTime;
		_org_transform = _local_transform;
		
		// Resets the bone to its rest local rotation so the stiffness axis is measured from rest
		// each frame.
		_local_transform.localRotation = Quaternion.identity * _local_rotation;
		
		//DYNAMIC
		Vector3 force = _local_transform.rotation * (_bone_axis * _stiffness_force) / time;
		force += (_prev_tip_pos - _curr_tip_pos) * _drag_force / time;
		force += (_spring_force + fcSpringWind.GetWindForce()) / time;
		
		
		Vector3 tempTipPos = _curr_tip_pos;
		// Verlet step: next tip equals current plus (current minus previous) plus force times dt
		// squared.
		_curr_tip_pos = _curr_tip_pos - _prev_tip_pos + _curr_tip_pos + force * time;
		// Pulls the tip back onto a sphere of _spring_length around the bone root.
		_curr_tip_pos = (_curr_tip_pos - _local_transform.position).normalized * _spring_length + _local_transform.position;
		
		
		// COLLISION
		if (colliders != null)
		{
			for (int j=0 ; j<colliders.Length ; j++)
			{
				// A tip inside a collider's radius plus the bone radius is moved to that surface
				// along the line from the collider center, then held at bone length again.
				if (Vector3.Distance(_curr_tip_pos, colliders[j].transform.position) <= _bone_radius + colliders[j]._collider_radius)
				{
					Vector3 normal = (_curr_tip_pos - colliders[j].transform.position).normalized;
					_curr_tip_pos = colliders[j].transform.position + normal * (_bone_radius + colliders[j]._collider_radius);
					_curr_tip_pos = (_curr_tip_pos - _local_transform.position).normalized * _spring_length + _local_transform.position;
				}
			}
		}
		
		// The tip from before this step becomes the previous tip, which sets velocity for the next
		// step.
		_prev_tip_pos = tempTipPos;
		
		// Rotation
		Vector3 applyRotation = _local_transform.TransformDirection(_bone_axis);

		// Finds the turn from the bone's axis to the root-to-tip direction.
		Quaternion appliedRot = Quaternion.FromToRotation(applyRotation, _curr_tip_pos - _local_transform.position);
		// At the default 0.5, the bone moves halfway from its current rotation to the
		// spring-driven one.
		_local_transform.rotation = Quaternion.Lerp(_org_transform.rotation, appliedRot * _local_transform.rotation, _dynamic_rate);
		
	}
	
}

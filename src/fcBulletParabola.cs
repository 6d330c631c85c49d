/*
 * Flies a projectile along a quadratic Bezier arc toward a target position that is fetched again
 * each frame. Once the planned flight time runs out, it switches to straight travel at constant
 * speed. _Init must run first, because it fixes the control point and flight time that _Update
 * reads.
 */
using UnityEngine;


public class fcBulletParabola : fcBulletBase
{
	protected float			_dest_time;		//감속 도달 시간.
	protected float			_acc_time;		//경과 시간.
	protected Vector3		_handle_point	= Vector3.zero;

	public fcBulletParabola() 
	{
	}

	protected override void _Init()
	{
		float angle = _bullet_info._angle;

		Vector3 dist = _target_position - _start_position;

		// The control point sits halfway along the straight line from start to target, raised by
		// that half-length times tan(angle); e.g. start (0,0,0), target (10,0,0) and angle 45 give
		// a handle of (5,5,0).
		float height = dist.magnitude * 0.5f;
		float gab = Mathf.Tan(angle * Mathf.Deg2Rad);

		Vector2 dist2 = new Vector2(_target_position.x, _target_position.z) - new Vector2(_start_position.x, _start_position.z);

		float speed = _speed;
		// Flight time uses only the horizontal distance, so a height difference does not lengthen
		// the arc.
		_dest_time = dist2.magnitude / speed;

		float gravity = height * gab;
		dist = dist.normalized * height;
		_handle_point = dist + Vector3.up * gravity;		
		_handle_point += _start_position;

		_acc_time = 0.0f;
	}
	
	protected override bool _Update()
	{
		if (_effect_object == null)
			return false;

		if (_attack_info == null)
			return false;

		Vector3 target_pos = _UpdateTargetPosition();

		// Remaining distance is measured before this frame's move, and it stays 0 when the bullet
		// already sits on the target, which ends it at once.
		float remain_dist = 0;
		Vector3 dist = target_pos - _effect_object.gameObject.transform.position;
		if (dist != Vector3.zero)
		{
			if (_bullet_info._isTerrainPosition)
				dist.y = 0.0f;

			remain_dist = dist.magnitude;
		}

		_acc_time += Time.deltaTime;

		if ( _acc_time <= _dest_time ) //가속버전.
		{
			float weight = _acc_time / _dest_time;
			if (weight > 1.0f)
				weight = 1.0f;

			// The three Bernstein weights always sum to 1; at weight 0.5 they are 0.25, 0.5 and
			// 0.25, so the handle pulls the midpoint hardest.
			float factor0 = (1.0f-weight) * (1.0f-weight);
			float factor1 = 2.0f * weight * (1.0f-weight);
			float factor2 = weight * weight;

			_effect_object.gameObject.transform.position = _start_position * factor0 + _handle_point * factor1 + target_pos * factor2;
		}
		else //등속버전.
		{
			_effect_object.gameObject.transform.position = Vector3.MoveTowards(_effect_object.gameObject.transform.position, target_pos, Time.deltaTime * _speed);
		}

		if (_follow_target)
			remain_dist -= _attack_info.target.radiusSize;

		if (remain_dist < 0.1f)
			return false;

		return true;
	}
}

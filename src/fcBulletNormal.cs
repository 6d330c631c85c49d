/*
 * Straight-flying projectile that stops at its target or once it has passed it.
 */
using UnityEngine;

public class fcBulletNormal : fcBulletBase
{
	public fcBulletNormal()
	{
	}

	protected override void	_Init()
	{
		_start_dir = _target_position - _start_position;
		_start_dir.Normalize();
		// y is zeroed after normalizing, so the vector can be shorter than 1; only the sign of its
		// dot product is used.
		_start_dir.y = 0;
	}

	protected override bool _Update()
	{
		if (_effect_object == null)
			return false;

		if (_attack_info == null)
			return false;

		Vector3 target_position = _UpdateTargetPosition();

		// 방향과 거리를 구한다.
		float distance = 0.0f;

		Vector3 dir = target_position - _effect_object.gameObject.transform.position;
		if (dir != Vector3.zero)
		{
			if(_bullet_info._isTerrainPosition)
				dir.y = 0.0f;
			
			distance = dir.magnitude;
			dir.Normalize();

			_effect_object.gameObject.transform.forward = dir;
		}

		// 진행
		float move_size = Time.deltaTime * _speed;
		_effect_object.gameObject.transform.position = Vector3.MoveTowards(_effect_object.gameObject.transform.position, target_position, move_size);
		
		Vector3 result_pos = Vector3.zero;
		if(_bullet_info._isTerrainPosition)
		{
			if(fcSingleton<fcStageManager>.Instance.GetTerrainPosition(_effect_object.transform.position, out result_pos, fcE_SetPosType.Terrain))
				_effect_object.transform.position = result_pos;
		}

		// 도착 판정.
		if (_follow_target)
		{
			// Following bullets arrive at the target's edge: with radiusSize 0.5, a distance of
			// 0.55 leaves 0.05, which is under 0.1.
			distance -= _attack_info.target.radiusSize;
		}

		dir.y = 0.0f;
		// A negative dot product means the target now lies behind the launch direction on the
		// ground plane, so a bullet that has passed it stops.
		if(distance < 0.1f || Vector3.Dot(dir, _start_dir) < 0.0f)
		{
			return false;
		}

		return true;
	}

	private Vector3 _start_dir = Vector3.zero;
}

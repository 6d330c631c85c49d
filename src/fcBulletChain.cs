/*
 * Chain-hop projectile that moves straight toward its target and records where it stopped in
 * p_last_position. The manager starts the next hop from that point at a third of the speed.
 */
using UnityEngine;

public class fcBulletChain : fcBulletBase
{
	public fcBulletChain()
	{
	}

	public Vector3 p_last_position	{ get { return _last_position; } }

	public void SetLastPosition(Vector3 last_position)
	{
		if (_effect_object == null)
			return;

		_start_position = last_position;
		_effect_object.gameObject.transform.position = last_position;
	}

	public void SetNextSlowSpeed()
	{
		// Example: a bullet speed of 12 gives 4 for the next hop.
		_speed = _bullet_info._speed / 3.0f;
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
		if (distance < 0.1f)
		{
			// Distance is measured before this update's move, so arrival is seen on the update
			// after the bullet gets within 0.1; unlike fcBulletNormal, the target radius isn't
			// subtracted.
			_last_position = _effect_object.transform.position;
			return false;
		}		

		return true;
	}

	private Vector3 _last_position = Vector3.zero;
}

/*
 * Alternates a roaming creature between idling for three seconds and walking in a straight line to
 * a random point inside a rotated box taken from its stage data, snapping each step to the
 * terrain. Awake makes sure an animation controller exists and starts the idle animation. Update
 * drives the two-state cycle and calls _SetRandomPosition on each switch to Move. SetData must be
 * called before the first move, because both _SetRandomPosition and Update read _data.
 */
using UnityEngine;
using UnityEngine.UI;

//-------------------------------------------------------------------------
public class fcGoldenFrogUpdater : fcMono
{
	//-------------------------------------------------------------------------
	private enum fcE_State
	{
		Idle = 0,
		Move,
	}
	
	//-------------------------------------------------------------------------
	private fcE_State				_state				= fcE_State.Idle;
	private fcStageGoldenFrog		_data				= null;
	private fcAnimationController	_controller			= null;
	
	private Quaternion				_rotation			= Quaternion.identity;
	private Vector3					_target_position	= Vector3.zero;
	private Vector3					_start_position		= Vector3.zero;
	private float					_accum_time			= 0.0f;
	private float					_distance			= 0.0f;
	/// <summary>
	/// Seconds spent idle before each move. In Move the same accumulator is divided by the path
	/// length, so the walk speed is one world unit per second.
	/// </summary>
	private const float				_next_time			= 3.0f;
	
	//-------------------------------------------------------------------------
	private void Awake()
	{
		_controller = gameObject.GetComponent<fcAnimationController>();
		if(_controller == null)
		{
			_controller	= gameObject.AddComponent<fcAnimationController>();
		}
		
		_state = fcE_State.Idle;
		_controller.Play("Idle", "BattleIdle");
	}
	
	//-------------------------------------------------------------------------
	private void Update()
	{
		switch(_state)
		{
		case fcE_State.Idle:
			_accum_time	+= Time.deltaTime;
			if(_accum_time >= _next_time)
			{
				_accum_time	= 0.0f;
				_state		= fcE_State.Move;
				
				_SetRandomPosition();
				
				_controller.Play("Fear", "BattleIdle");
			}
			break;
			
		case fcE_State.Move:
			_accum_time				+= Time.deltaTime;
			
			// t is elapsed seconds over path length; for a 6-unit path, 3 seconds in gives t =
			// 0.5, the midpoint. With a zero-length path t becomes infinite, so the walk ends on
			// its first frame.
			float		t			= _accum_time / _distance;
			Vector3		position	= Vector3.Lerp(_start_position, _target_position, t);
			Vector3		get_pos		= Vector3.zero;
			
			// When the terrain query succeeds its point replaces the interpolated one; otherwise
			// the interpolated point is used unchanged, at the height the walk started from.
			if(fcSingleton<fcStageManager>.Instance.GetTerrainPosition(position, out get_pos, _data._set_pos_type) == true)
			{
				position	= get_pos;
			}
			
			transform.position	= position;
			
			// Vector3.Lerp clamps t to 0..1, so the frame that passes 1 places the frog exactly on
			// the target before it returns to Idle.
			if(t >= 1.0f)
			{
				_accum_time	= 0.0f;
				_state		= fcE_State.Idle;
				
				_controller.Play("Idle", "BattleIdle");
			}
			break;
		}
	}
	
	//-------------------------------------------------------------------------
	public void SetData(fcStageGoldenFrog frog_data)
	{
		_data		= frog_data;
		// The facing is cached as a rotation so each random offset is turned to the area's
		// orientation.
		_rotation	= Quaternion.LookRotation(_data._forward);
	}
	
	//-------------------------------------------------------------------------
	private void _SetRandomPosition()
	{
		_start_position			= transform.position;
		
		// The offset is picked in the area's local space, within half the box size on each side of
		// its centre on x and z.
		_target_position.x		= Random.Range(-_data._bound_size.x * 0.5f, _data._bound_size.x * 0.5f);
		_target_position.z		= Random.Range(-_data._bound_size.z * 0.5f, _data._bound_size.z * 0.5f);
		_target_position.y		= 0.0f;
		
		// Rotate the local offset into world space and move it to the area centre. Then y is
		// forced to the current height, so the path and its length stay horizontal.
		_target_position		= _rotation * _target_position + _data._position;
		_target_position.y		= transform.position.y;
		
		var	pos					= _target_position - _start_position;
		
		_distance				= pos.magnitude;
		// Face the direction of travel.
		transform.forward		= pos.normalized;
	}
}

using UnityEngine;

/// <summary>
/// Jump between stages: a ballistic arc from the start point to the next terrain point, with extra
/// apex height.
/// </summary>
public class fcCharacterStateJump : fcCharacterState
{
	private enum Step
	{
		Start,
		Jump,
		Land,
		End,
	};

	bool _arrived = false;
	
	const float NEXT_STAGE_GRAVITY	= 30.0f;
		
	Vector3 _start_position			= Vector3.zero;
	Vector3 _next_position			= Vector3.zero;
	Vector2 _parabola_velocity		= Vector2.zero;
	
	fcE_SetPosType _start_set_pos_type;
	fcE_SetPosType _next_set_pos_type;

	float _parabola_time			= 0.0f;
	float _flight_duration			= 0.0f;
	float _add_height				= 10.0f;
	float _jump_gravity				= NEXT_STAGE_GRAVITY;
	
	Step _step;
    
	//프로퍼티
	public override fcE_Character_State p_state{ get{ return fcE_Character_State.Jump; } }

	// 도착 했는지 체크
	public bool p_arrived{ get{ return _arrived; } }



	// 생성자
	public fcCharacterStateJump(fcCharacter character) : base(character){}

	// 처음 시작할때 1번 실행
	protected override void _Start ()
	{
		_arrived = false;
		
		// 시작 포지션 보정
		_character.SetPositionV3(_start_position, _start_set_pos_type);
		
		Vector3 terrain_position = Vector3.zero;
		fcSingleton<fcStageManager>.Instance.GetTerrainPosition(_next_position, out terrain_position, _next_set_pos_type);
		
		
		// 도착 포지션
		_start_position = _character.p_position;
		_next_position = terrain_position;

		// The arc height is the drop or rise plus the extra height, so even a level jump has an
		// arc.
		float height = Mathf.Abs(_start_position.y - _next_position.y) + _add_height;
		
		if (_parabola_time != 0.0f)
		{
			_parabola_time = 0.0f;
		}
		
		_jump_gravity = NEXT_STAGE_GRAVITY;

		// 가는 데까지 걸리는 거리
		float distance = Vector3.Distance(_start_position, _next_position);

		// Launch angle from height over distance, then speed from the range formula R = v² sin 2θ
		// / g. Distance 20 and height 10 give about 26.6 degrees and v² of 750.
		float t_angle = Mathf.Atan2(height, distance);
		float speedSquared = distance / (Mathf.Sin(2 * t_angle) / _jump_gravity);   

		// The square root of speedSquared is the launch speed, split into horizontal and
		// vertical parts.
		_parabola_velocity.x = Mathf.Sqrt(speedSquared) * Mathf.Cos(t_angle);
		_parabola_velocity.y = Mathf.Sqrt(speedSquared) * Mathf.Sin(t_angle);
		// The flight time only counts horizontal motion, so landing depends on horizontal
		// progress.
		_flight_duration = distance / _parabola_velocity.x;

		// 점프 모션 지원시에는 시작 점프 모션을
		// 그렇지 않으면 일반 이동 모션 + 수평 점프 구현
		if(_character.animation.findJumpClip)
		{
			_character.animation.Play("Jump_S", "Jump_ing");
			_step = Step.Start;
		}
		else
		{
			_character.animation.Play("Move", "BattleIdle");
			_step = Step.Jump;
		}
	}

	// 매 프레임마다 실행되는 함수
	public override void Update()
	{
		// 직접 셋팅하는 캐릭터의 경우에는 MonoBehaviour를 쓰지 않으므로 Destroy 되면 오브젝트도 null이 된다.
		if (_character.characterObject == null)
		{
			_arrived = true;
			return;
		}


		// 현재 상태
		switch(_step)
		{
			case Step.Start:{
				AnimatorStateInfo info = _character.animation.GetCurrentAnimatorStateInfo();
				
				// The jump starts moving halfway through the Jump_S take-off clip.
				if(info.fullPathHash == fcAnimationController.HashJump_S
					&& info.normalizedTime > 0.5f)
				{
					_step = Step.Jump;
				}
				break;
			}
			case Step.Jump:{
				// 체공 시간이 플라이트 듀레이션에 거의 다다르면
				// 착지 모션으로 전환한다.
				if(_flight_duration < _parabola_time + 0.2f)
				{
					if(_character.animation.findJumpClip)
					{
						_character.animation.Play("Jump_E", "BattleIdle");
					}
					_step = Step.Land;
				}

				break;
			}
			case Step.Land:{
				// 만약 체공 시간이 플라이트 듀레이션을 넘어간다면
				// 정지 모션으로 전환하고 위치를 도착 포지션으로 보정한다.
				if(_flight_duration < _parabola_time)
				{
					_character.animation.Play("BattleIdle", "BattleIdle");
					// Snaps to the exact end point, hiding any drift from frame-step integration.
					_character.SetPositionV3(_next_position, fcE_SetPosType.Terrain);
					_arrived = true;
					
					_step = Step.End;
				}

				break;
			}
			case Step.End:{

				break;
			}
		}

		// 점프 처리
		if(_step == Step.Jump || _step == Step.Land)
		{    
			Vector3 pos = _next_position - _start_position;
			pos.Normalize();
			
			if (pos != Vector3.zero)
			{
				_character.p_transform.rotation = Quaternion.LookRotation(pos);
			}
			
			// 캐릭터 포물선 운동 시작
			_character.p_transform.Translate(0.0f, (_parabola_velocity.y - _jump_gravity * _parabola_time) * UnityEngine.Time.deltaTime
				, _parabola_velocity.x * Time.deltaTime);
			
			// 수학 공식으로 이동하느라 forward가 땅 아래로 향하는 값을 반환하므로 y값만 치환하여 forward의 방향을 조정함
			if (pos != Vector3.zero)
			{
				// The facing is flattened so the character stays upright during the arc.
				pos.y = 0.0f;
				pos.Normalize();
			
				_character.p_transform.rotation = Quaternion.LookRotation(pos);
			}
			
			// 체공 시간 가산
			_parabola_time += Time.deltaTime;
		}
	}
	
	// 연출용 점프 셋팅~!
	public void SetJump(Vector3 start_position, fcE_SetPosType start_set_pos_type
		, Vector3 next_position, fcE_SetPosType next_set_pos_type, float add_height = 10.0f)
	{
		_start_position = start_position;
		_next_position = next_position;

		_start_set_pos_type	= start_set_pos_type;
		_next_set_pos_type = next_set_pos_type;

		_add_height = add_height;
	}
}

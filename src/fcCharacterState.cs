using UnityEngine;

/// <summary>
/// Base for one behaviour state of a character; the owner calls Start on entry, Update every frame
/// and End on exit.
/// </summary>
public abstract class fcCharacterState
{
	protected fcE_Character_State  _prev_state = fcE_Character_State.Count;
	
	protected float _lerp_speed = 1.0f;
	protected fcCharacter 	 	_character;			// Character
	protected HeroStateInfo		_info;				// 스킬 정보
	protected bool				_is_lerp_direction;	// 보간 방향 체크
	protected fcE_LerpDirection_Type	_direction_type; // 보간 회전 방향 타입	
	
	// 현재 상태 체크해서 반환하기
	public abstract fcE_Character_State p_state{ get; }
	// 매 프레임 갱신
	public abstract void Update();
	
	// 생성자
	public fcCharacterState(fcCharacter character)
	{
		_character = character;
	}
	
	// 상태 시작 했을때 호출되는 함수
	public void Start(HeroStateInfo info, fcE_Character_State prev_state)
	{
		_info = info;
		_prev_state = prev_state;
		
		if(_info != null)
		{
			Vector3 targetPosition = new Vector3(_info.target_pos_x, 0.0f, _info.target_pos_z);
			_character.targetPosition = targetPosition;
		}
		
		_Start();
	}
	// 상태 끝났을때 호출되는 함수
	public void End()
	{
		_End();
	}
	
	// 상태는 하위 클래스를 상속받아서 오버라이드만 해준다
	protected virtual void _Start(){}
	protected virtual void _End(){}

	// 회전 때리기
	public void SetLerpDirection(fcE_LerpDirection_Type lerp_direction, float lerp_speed)
	{
		_direction_type = lerp_direction;
		_lerp_speed = lerp_speed;
	}
}

/*
 * Keeps a character swinging its normal attack. Start reads the attack skill key, target and lerp
 * position from the state info and computes the swing interval as the clip's total time divided by
 * the attack speed. Each Update adds elapsed time and, once a full interval has passed and the
 * target lives, replays the attack clip, then turns toward the target or lets frame data drive the
 * turn. The interval is rebuilt whenever the attack speed changes, position is lerped toward the
 * info position, and a swing the battle manager reports as missing is closed with EndAttack once.
 */
using UnityEngine;

// 공격 상태를 계속 유지할 클래스 정의.
public class fcCharacterStateAttack : fcCharacterState
{
	/// <summary>
	/// Time gathered since the last swing; Start sets it equal to _attack_time so the first Update
	/// fires a swing at once.
	/// </summary>
	float _normal_attack_speed_delay = 0.0f;
	
	Vector2 _lerp_position				= Vector2.zero;
	
	float 	_attack_time;
	float 	_current_normal_attack_speed;
	
	bool	_fireCheck;
	public override fcE_Character_State p_state{ get{ return fcE_Character_State.Attack; } }
	
	public fcCharacterStateAttack(fcCharacter character) : base(character){}
	// Start 부분
	protected override void _Start ()
	{
		_character.useSkillKey				= _character.characterInfo.p_Data_character._normalAttack._key;
		// Example: a 1.2 s attack clip at speed 2.0 gives 0.6 s between swings.
		_normal_attack_speed_delay			= _character.characterData._normalAttack._anim_time_total / _character.p_normalAttackSpeed;
		
		// 최초 공격의 시작부터 공격 시작
		_attack_time = _normal_attack_speed_delay;
		_current_normal_attack_speed		= _character.p_normalAttackSpeed;
		
		fcCharacter target					= null;
		
		if(_info != null)
		{
			target							= fcSingleton<fcBattleManager>.Instance.GetCharacter(_info.target_battle_id);
			_lerp_position.x 				= _info.pos_x;
			_lerp_position.y				= _info.pos_z;
		}
		
		// Clear turning left from an earlier state; it is set again only if the clip's frame data
		// holds direction lerp entries.
		_direction_type						= fcE_LerpDirection_Type.None;
		_is_lerp_direction					= false;
		string animation_name				= _character.GetNormalAttackAnimation();
		
		if( _character.animation.p_frameData != null)
		{
			fcFrameAnim t_frameAnim 		= _character.animation.p_frameData.GetFrameAnim(animation_name);
			if(t_frameAnim != null
				&& t_frameAnim.p_lerp_direction_list.Count > 0)
			{
				_is_lerp_direction			= true;
			}
		}
		
		if( target != null )
		{
			_character.targetCharacter		= target;
		}
		
		_fireCheck							= false;
	}
	
	// Update 부분
	public override void Update ()
	{
		// While isAttack is false the timer is frozen and no turning, position lerp or miss check
		// runs.
		if(_character.isAttack == false)
		{
			return;
		}
		
		_normal_attack_speed_delay 			+= Time.deltaTime;
		
		if (_attack_time <= _normal_attack_speed_delay)
		{
			// Resets on every interval even when the target is dead, so a swing waits one more
			// full interval.
			_normal_attack_speed_delay		= 0.0f;
			
			if( _character.targetCharacter != null)
			{
				if(_character.targetCharacter.isLive)
				{
					string animation_name	= _character.GetNormalAttackAnimation();
					_character.animation.Play(animation_name, _character.GetBattleIdleAnimation());
					
					_character.animation.SetSpeed(fcAnimationController.fcE_Speed_Type.Immediately, animation_name, _character.p_normalAttackSpeed);
					
					_direction_type			= fcE_LerpDirection_Type.None;
					_is_lerp_direction		= false;
					
					_fireCheck				= true;
					
					if( _character.animation.p_frameData != null)
					{
						fcFrameAnim t_frameAnim 	= _character.animation.p_frameData.GetFrameAnim(animation_name);
						if(t_frameAnim != null
							&& t_frameAnim.p_lerp_direction_list.Count > 0)
						{
							_is_lerp_direction		= true;
						}
					}
				}
				
				// 포지션을 돌려준다!!
				if(_character.battleId != _character.targetCharacter.battleId
					&& _is_lerp_direction == false
					&& _character.targetPosition != Vector3.zero)
				{
					_character.SetTargetPositionDir( _character.targetPosition, true );
				}
				
			}
		}
		
		// CompareTo tests exact float inequality, so any speed change rebuilds the interval;
		// leaving the timer equal to the interval makes the next Update swing at once.
		if(_current_normal_attack_speed.CompareTo(_character.p_normalAttackSpeed) != 0)
		{
			string animation_name	= _character.GetNormalAttackAnimation();
			_character.animation.SetSpeed(fcAnimationController.fcE_Speed_Type.Immediately, animation_name, _character.p_normalAttackSpeed);
			
			_normal_attack_speed_delay 			= _character.characterData._normalAttack._anim_time_total / _character.p_normalAttackSpeed;
			
			// 최초 공격의 시작부터 공격 시작
			_attack_time						= _normal_attack_speed_delay;
			_current_normal_attack_speed		= _character.p_normalAttackSpeed;
		}
		
		if(_is_lerp_direction)
		{
			_character.LerpDirection(_direction_type, _lerp_speed);
		}
		
		if(_info != null)
		{
			_character.LerpPosition(_lerp_position);
		}
		
		// _fireCheck limits EndAttack to one call per played swing.
		if(_fireCheck == true
			&& fcSingleton<fcBattleManager>.Instance.ExistMissingNormalAttack(_character))
		{
			_fireCheck	= false;
			fcSingleton<fcBattleManager>.Instance.EndAttack(_character.battleId, _character.characterData._normalAttack._key, true);
		}
	}
}

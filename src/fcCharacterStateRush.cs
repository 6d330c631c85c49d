/*
 * Runs a rushing skill, moving the character toward its target at the skill's rush speed while the
 * skill's looping clip plays. If the skill needs casting, Start hands the same info to the Casting
 * state first. Turning follows the clip's frame data when it has direction lerp entries, otherwise
 * a single turn toward the target position is made.
 */
using UnityEngine;

public class fcCharacterStateRush : fcCharacterStateSkillBase
{
	float _rush_speed = 1.0f;
	
	public override fcE_Character_State p_state{ get{ return fcE_Character_State.Rush; } }
	
	public fcCharacterStateRush(fcCharacter character) : base(character){}

	protected override void _Start ()
	{
		int skill_key = 0;
		if(_info != null)
		{
			skill_key = _info.skill_key;
		}
		
		// With no info key 0 is used; missing data leaves the state without setup.
		fcDataInfoSkill skill_data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>(skill_key, fcE_DATAINFO_TYPE.Skill);
		
		if(skill_data == null)
		{
			return;
		}

		// Hands off before base._Start, so the skill base setup runs only for a rush that starts
		// now.
		if(_IsCasting(skill_data))
		{
			_character.ChangeState(fcE_Character_State.Casting, _info);
			return;
		}

		base._Start();
		
		// The rush clip is the skill's clip name with the suffix _ing.
		string rush_animation_clip 			= skill_data._animation_name + "_ing";
		
		_rush_speed 						= skill_data._rushSpeed;
		
		_character.skillCastingTime 		= 0.0f;
		
		_character.animation.Play(rush_animation_clip, "BattleIdle");
		
		_CheckSpecialSkill_FrameIndex(skill_data, rush_animation_clip);
		
		_is_lerp_direction					= false;
		_direction_type						= fcE_LerpDirection_Type.None;
		
		if( _character.animation.p_frameData != null)
		{
			fcFrameAnim t_frameAnim 		= _character.animation.p_frameData.GetFrameAnim(rush_animation_clip);
			
			if(t_frameAnim != null
				&& t_frameAnim.p_lerp_direction_list.Count > 0)
			{
				_is_lerp_direction			= true;
			}
		}
		
		if(_character.targetCharacter != null && _character.battleId != _character.targetCharacter.battleId && _is_lerp_direction == false
			&& _character.targetPosition != Vector3.zero)
		{
			_character.SetTargetPositionDir(_character.targetPosition, true);
		}
	}
	
	public override void Update()
	{
		// Turning still runs while movement is blocked.
		if(_is_lerp_direction)
		{
			_character.LerpDirection(_direction_type, _lerp_speed);
		}
		
		if( _character.isMove == false )
		{
			return;
		}
		
		// The arrival result is ignored, so the clip keeps playing after the target is reached.
		_character.MoveToTarget(false, _rush_speed, false);
	}
}

/*
 * Plays a skill's casting clip for the skill's casting time, counting that time down each frame
 * and then switching to SkillAttack with the same state info. Turning follows the clip's frame
 * data when it has direction lerp entries, otherwise a single turn toward the target position is
 * made at start.
 */
using UnityEngine;

public class fcCharacterStateCasting : fcCharacterStateSkillBase
{
	float _casting_time;

	public override fcE_Character_State p_state{ get{ return fcE_Character_State.Casting; } }

	public fcCharacterStateCasting(fcCharacter character) : base(character){}

	protected override void _Start ()
	{
		base._Start();
		
		// With no info the lookup uses key 0.
		int skill_key = 0;
		if(_info != null)
		{
			skill_key = _info.skill_key;
		}

		fcDataInfoSkill skill_data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>(skill_key, fcE_DATAINFO_TYPE.Skill);

		// With no skill data the animation, timer and turning setup are skipped.
		if(skill_data == null)
		{
			return;
		}

		_casting_time						= skill_data._casting_time;
		
		// Restarts the character's shared casting timer for this cast.
		_character.skillCastingTime			= 0.0f;
		
		_character.animation.Play(skill_data._casting_animation_name, _character.GetBattleIdleAnimation());
		_character.animation.SetSpeed(fcAnimationController.fcE_Speed_Type.ClipToData, skill_data._casting_animation_name, _casting_time);
		
		_CheckSpecialSkill_FrameIndex(skill_data, skill_data._casting_animation_name);
		
		_is_lerp_direction					= false;
		_direction_type						= fcE_LerpDirection_Type.None;
		
		if( _character.animation.p_frameData != null)
		{
			fcFrameAnim t_frameAnim 		= _character.animation.p_frameData.GetFrameAnim(skill_data._casting_animation_name);
			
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
		// The base update runs before this state's own turning and countdown.
		base.Update();
		
		if(_is_lerp_direction)
		{
			_character.LerpDirection(_direction_type, _lerp_speed);
		}
		
		_casting_time -= Time.deltaTime;
		
		// The same _info is handed on, so SkillAttack sees the same skill key and targets.
		if(_casting_time <= 0.0f)
		{
			_character.ChangeState(fcE_Character_State.SkillAttack, _info);
		}
	}
}

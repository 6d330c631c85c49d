/*
 * Character state that starts an attack or skill. It resolves the skill data, hands off to Casting
 * when needed, runs the shared skill setup in the base class, and plays the animation with battle
 * idle queued after it. It turns the character toward its target unless frame data drives the
 * direction.
 */
using UnityEngine;

public class fcCharacterStateSkillAttack : fcCharacterStateSkillBase
{
	public fcCharacterStateSkillAttack( fcCharacter character )
		: base( character ) {}
	
	public override fcE_Character_State	p_state { get { return fcE_Character_State.SkillAttack; } }

	protected override void _Start()
	{
		// A skill key of -1 starts nothing, not even the base setup.
		if( _info != null && _info.skill_key == -1 )
		{
			return;
		}
		
		int skill_key = 0;
		// Without info, the skill key stays 0.
		if( _info != null )
		{
			skill_key = _info.skill_key;
		}
		
		fcDataInfoSkill skilldata = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>( skill_key, fcE_DATAINFO_TYPE.Skill );
		if( skilldata == null )
		{
			return;
		}
		
		// Checked before base._Start, so the shared setup there is skipped here when Casting takes
		// over.
		if( _IsCasting( skilldata ) == true )
		{
			_character.ChangeState( fcE_Character_State.Casting, _info );
			return;
		}
		
		base._Start();
		
		string animation_name = string.Empty;
		string idle_anim_name = _character.GetBattleIdleAnimation();
		if( skilldata != null && skilldata._skill_type == fcE_SKILL_TYPE.NormalAttack )
		{
			animation_name = _character.GetNormalAttackAnimation();
		}
		else
		{
			animation_name = skilldata._animation_name;
			// Characters under ChangeMode play the "C_" variant of the skill animation, for example "Skill1"
			// becomes "C_Skill1".
			if( 0 < _character.abnormalCount[(int)fcE_ABNORMAL_TYPE.ChangeMode] )
			{
				animation_name = "C_" + animation_name;
			}
		}
		_character.animation.Play( animation_name, idle_anim_name );
		// Registers the special-skill start frame, which the animation controller applies when the
		// new state is reported.
		_CheckSpecialSkill_FrameIndex( skilldata, animation_name );
		_direction_type = fcE_LerpDirection_Type.None;
		_is_lerp_direction = false;
		if( _character.animation.p_frameData != null )
		{
			fcFrameAnim skillFrameAnim = _character.animation.p_frameData.GetFrameAnim( animation_name );
			if( skillFrameAnim != null )
			{
				if( skillFrameAnim.p_lerp_direction_list.Count > 0 )
				{
					_is_lerp_direction = true;
				}
			}
		}
		// Faces the stored target position only when the target is another character, the position
		// is non-zero and no lerp-direction frames apply.
		if( _character.targetCharacter != null && _character.battleId != _character.targetCharacter.battleId && 
		   !_is_lerp_direction && _character.targetPosition != Vector3.zero )
		{
			_character.SetTargetPositionDir( _character.targetPosition );
		}
	}
	
	public override void	Update()
	{
		base.Update();
		
		if( _is_lerp_direction )
		{
			_character.LerpDirection( _direction_type, _lerp_speed );
		}
	}
	
	protected override void		_End()
	{
		base._End();
		
		if( _character.isWorldBoss )
		{
			fcSingleton<fcBattleManager>.Instance.DestroyTargetEffect(_character.targetCharacter);
		}
	}
}

/*
 * Idle state that shows the battle idle, or an abnormal-status animation when one applies, and
 * keeps the character facing its target.
 */
using UnityEngine;

public class fcCharacterStateWait : fcCharacterState
{
	public fcCharacterStateWait( fcCharacter character )
		: base( character ) {}
	
	public override fcE_Character_State	p_state { get { return fcE_Character_State.Wait; } }
	
	protected override void		_Start()
	{
		string idle_anim_name = _character.GetBattleIdleAnimation();
		string abnormal_name = _character.GetAbnormalAnimation();
		// A non-empty abnormal animation name takes the place of the idle.
		if( abnormal_name.Length > 0 )
		{
			idle_anim_name = abnormal_name;
		}
		// Skipped when that animation is already playing, so entering Wait again does not restart
		// it.
		if( _character.animation.p_CurrentAnimName != idle_anim_name )
		{
			_character.animation.Play( idle_anim_name, _character.GetBattleIdleAnimation() );
		}

		_direction_type = fcE_LerpDirection_Type.None;
		_is_lerp_direction = false;
		if( _character.animation.p_frameData != null )
		{
			fcFrameAnim skillFrameAnim = _character.animation.p_frameData.GetFrameAnim( idle_anim_name );
			if( skillFrameAnim != null )
			{
				if( skillFrameAnim.p_lerp_direction_list.Count > 0 )
				{
					_is_lerp_direction = true;
				}
			}
		}

		// Same facing rule as SkillAttack: the character turns to the stored target position only
		// when no lerp-direction frames steer the idle.
		if( _character.targetCharacter != null && _character.battleId != _character.targetCharacter.battleId &&
		   !_is_lerp_direction && _character.targetPosition != Vector3.zero )
		{
			_character.SetTargetPositionDir( _character.targetPosition );
		}
	}
	
	public override void		Update()
	{
		if( _is_lerp_direction )
		{
			_character.LerpDirection( _direction_type, _lerp_speed );
		}
	}
}

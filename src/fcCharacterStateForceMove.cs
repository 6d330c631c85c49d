/*
 * Plays a hit reaction for a forced move caused by a skill, chosen from the skill's abnormal
 * entries, then drives the move each frame with ForceMoveToPosition. The first entry picks the
 * Upper clip, any entry with zero height and negative distance turns the move to a stun, and the
 * first entry with nonzero height sets a parabola from the info positions. If a target is known,
 * the character faces the target position and stores that target.
 */
using UnityEngine;

public class fcCharacterStateForceMove : fcCharacterState
{
	protected Vector3 _lerp_position = Vector3.zero;

	public override fcE_Character_State p_state{ get{ return fcE_Character_State.ForceMove; } }
	
	public fcCharacterStateForceMove(fcCharacter character) : base(character){}
	protected override void _Start ()
	{
		string upper_animation		= string.Empty;
		
		int skill_key = 0;
		if(_info != null)
		{
			skill_key = _info.skill_key;
		}
		
		fcDataInfoSkill skill_data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>(skill_key, fcE_DATAINFO_TYPE.Skill);
		
		if(skill_data != null)
		{
			// Only the first abnormal entry picks the clip; a value outside these cases leaves the
			// name empty.
			switch(skill_data._list_skill_abnormal[0]._upperAnimation)
			{
				case UPPER_ANIMATION.None:
				case UPPER_ANIMATION.UpperA:
				{
					upper_animation	= "Upper_A";
					break;
				}
				case UPPER_ANIMATION.UpperB:
				{
					upper_animation	= "Upper_B";
					break;
				}
				case UPPER_ANIMATION.UpperC:
				{
					upper_animation	= "Upper_C";
					break;
				}
			}
		}
		else
		{
			upper_animation = "Upper_A";
		}
		
		// Starts as true and becomes false when any entry has zero height and negative distance,
		// which also replaces the clip with Stun below.
		_character._reversForceMove = true;

		if(skill_data != null)
		{
			for(int i = 0; i < skill_data._list_skill_abnormal.Count; ++i)
			{
				if(skill_data._list_skill_abnormal[i] != null
					&& skill_data._list_skill_abnormal[i]._forceHeight == 0.0f
					&& skill_data._list_skill_abnormal[i]._forceDistance < 0.0f)
				{
					_character._reversForceMove = false;
					break;
				}
			}
			
			// The parabola flag is cleared first, so it stays off unless an entry with nonzero
			// height is found.
			_character._isParabola = false;
			_character._parabolaTime = 0.0f;
			
			for(int i = 0; i < skill_data._list_skill_abnormal.Count; ++i)
			{
				if(skill_data._list_skill_abnormal[i] != null
					&& skill_data._list_skill_abnormal[i]._forceHeight != 0.0f)
				{
					
					if(_info != null)
					{
						_character._SetParabola(skill_data._list_skill_abnormal[i]._forceHeight, _info.target_pos_x, _info.target_pos_z, _info.pos_x, _info.pos_z);
					}
					
					// Only the first entry with nonzero height sets the parabola.
					break;
				}
			}
		}
		
		if(_character._reversForceMove == false)
		{
			upper_animation			= "Stun";
		}
		
		_character.animation.Play(upper_animation, _character.GetBattleIdleAnimation());
		
		
		fcCharacter target		= null;
		
		if(_info != null)
		{
			target				= fcSingleton<fcBattleManager>.Instance.GetCharacter(_info.target_battle_id);
			_lerp_position.x		= _info.pos_x;
			_lerp_position.z		= _info.pos_z;
		}

		if( target != null )
		{
			// World bosses and a zero target position skip the turn; the target is still stored.
			if(_character.battleId != target.battleId
				&& _character.isWorldBoss == false
				&& _character.targetPosition != Vector3.zero)
			{

				_character.SetTargetPositionDir( _character.targetPosition, true );
			}
			
			_character.targetCharacter		= target;
		}
	}
	public override void Update()
	{
		// 자연스럽게 움직이도록 수정
		_character.ForceMoveToPosition(false, 5.0f);
	}
}

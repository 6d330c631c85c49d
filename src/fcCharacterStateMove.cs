/*
 * Walks the character along its path toward its target at its move speed, going to battle idle on
 * arrival. Start picks the clip, where an abnormal clip wins over move or idle, and stores and
 * faces the target given in the state info.
 */
using UnityEngine;

public class fcCharacterStateMove : fcCharacterState
{
	protected Vector3 _lerp_position = Vector3.zero;
	public override fcE_Character_State p_state{ get{ return fcE_Character_State.Move; } }
	
	public fcCharacterStateMove(fcCharacter character) : base(character){}
	protected override void _Start ()
	{
		string animation_name				= _character.GetMoveAnimaion();
		
		// A path of fewer than two points has nothing to walk, so idle is played.
		if(_character.p_pathPositions.Count < 2)
		{
			animation_name 				= _character.GetBattleIdleAnimation();
		}
		// 일단 Move 모션 실행
		// 어빌은 필요할때 실행시킨다.
		string abnormal_animation	= _character.GetAbnormalAnimation();
		// A non-empty abnormal clip overrides both move and idle.
		if(abnormal_animation.Length > 0)
		{
			animation_name			= abnormal_animation;
		}
		
		_character.animation.Play(animation_name, _character.GetBattleIdleAnimation());
		
		fcCharacter target	= null;
		
		if(_info != null)
		{
			target			= fcSingleton<fcBattleManager>.Instance.GetCharacter(_info.target_battle_id);
			_lerp_position.x	= _info.pos_x;
			_lerp_position.z	= _info.pos_z;
		}
		
		if( target != null )
		{
			// Not done for world bosses, a target that is the character itself, or a zero target
			// position.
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
		if(_character.isMove == false)
		{
			return;
		}
		
		// MoveToTarget returns true on arrival, which swaps in the idle clip.
		if(_character.MoveToTarget(false, _character.p_moveSpeed, false))
		{
			_character.animation.Play(_character.GetBattleIdleAnimation(), "BattleIdle");
		}
	}
}

/*
 * Launches a dying character with the Upper_A clip and moves it along a forced path, switching to
 * death positioning once the move reports done.
 */
using UnityEngine;

public class fcCharacterStateDieForceMove : fcCharacterState
{
	public override fcE_Character_State p_state{ get{ return fcE_Character_State.DieForceMove; } }
	
	public fcCharacterStateDieForceMove(fcCharacter character) : base(character){}
	protected override void _Start ()
	{
		_character.animation.Play("Upper_A", string.Empty);
		
		// Only enemy characters that carry info get a parabola of height 1 from the info
		// positions.
		if( _character.isOurTeam == false
			&& _info != null)
		{
			_character._SetParabola(1.0f, _info.target_pos_x, _info.target_pos_z, _info.pos_x, _info.pos_z);
		}
		
		_character.OnDead();

	}
	public override void Update()
	{
		// DeathPosition is applied only on frames where the forced move returns true.
		if(_character.ForceMoveToPosition(false, 5.0f))
		{
			_character.DeathPosition();
		}
	}
}

/*
 * Plays the Fear clip and walks the character toward its target at a fixed slow speed, going to
 * battle idle on arrival.
 */
using UnityEngine;

public class fcCharacterStateFearMove : fcCharacterState
{
	const float FEAR_MOVE_SPEED = 2.0f;

	public override fcE_Character_State p_state{ get{ return fcE_Character_State.FearMove; } }

	public fcCharacterStateFearMove(fcCharacter character) : base(character){}

	protected override void _Start ()
	{
		_character.animation.Play("Fear", _character.GetBattleIdleAnimation());
	}

	public override void Update ()
	{
		// While the character may not move, the walk is paused.
		if(_character.isMove== false)
		{
			return;
		}

		// MoveToTarget returns true on the frame it arrives, which swaps in the idle clip.
		if(_character.MoveToTarget(false, FEAR_MOVE_SPEED, false))
		{
			_character.animation.Play(_character.GetBattleIdleAnimation(), "BattleIdle");
		}
	}

	protected override void _End ()
	{
	}
}

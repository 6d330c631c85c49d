/*
 * Has no setup and an empty Update, so a character in this state only runs the base start and end.
 */
using UnityEngine;

public class fcCharacterStateFleeAttack : fcCharacterState
{
	public override fcE_Character_State p_state{ get{ return fcE_Character_State.FleeAttack; } }

	public fcCharacterStateFleeAttack(fcCharacter character) : base(character){}

	public override void Update ()
	{
	}
}

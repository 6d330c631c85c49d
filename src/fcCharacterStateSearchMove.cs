/*
 * Search-move character state that keeps fcCharacterStateMove's behaviour and reports SearchMove
 * as its state.
 */
using UnityEngine;

public class fcCharacterStateSearchMove : fcCharacterStateMove
{
	public fcCharacterStateSearchMove( fcCharacter character )
	: base( character ) {}
	
	public override fcE_Character_State	p_state { get { return fcE_Character_State.SearchMove; } }
	
	public override void	Update()
	{
		base.Update();
	}
}

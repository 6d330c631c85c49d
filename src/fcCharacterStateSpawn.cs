/*
 * Spawn state that plays the Appear animation once, with the character's battle idle queued after
 * it; its Update does nothing.
 */
using UnityEngine;

public class fcCharacterStateSpawn : fcCharacterState
{
	public fcCharacterStateSpawn( fcCharacter character )
		: base( character ) {}
	
	public override fcE_Character_State	p_state { get { return fcE_Character_State.Spawn; } }
	
	protected override void		_Start()
	{
		_character.animation.Play( "Appear", _character.GetBattleIdleAnimation() );
	}
	
	public override void		Update()
	{
		
	}
}

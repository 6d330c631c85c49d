/*
 * Plays the Death clip, hands death handling to the character and keeps its death position updated
 * each frame.
 */
using UnityEngine;

public class fcCharacterStateDead : fcCharacterState
{
	public override fcE_Character_State p_state{ get{ return fcE_Character_State.Dead; } }
	
	public fcCharacterStateDead(fcCharacter character) : base(character){}
	protected override void _Start ()
	{
		// If the dying character owns the reserved user skill, that reservation is cleared.
		if(_info != null)
		{
			// 사용중이던 유저 스킬 초기화
			if(fcSingleton<fcBattleManager>.Instance.reserveUseSkillInfo.battleID == _info.battle_id)
			{
				fcSingleton<fcBattleManager>.Instance.ResetReserveUseSkill();
			}
		}

		_character.animation.Play("Death", string.Empty);
		_character.OnDead();
	}
	public override void Update()
	{
		// Runs every frame for as long as the character stays dead.
		_character.DeathPosition();
	}
}

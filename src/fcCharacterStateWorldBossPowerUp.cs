/*
 * World boss power-up state. For a world boss it plays Berserk, shows the berserk UI and sends a
 * recovery notice with _data_int1 1. It returns to battle idle after the boss data's berserk time.
 * Leaving the state sends the notice with _data_int1 2 and releases the score hold.
 */
using UnityEngine;

public class fcCharacterStateWorldBossPowerUp : fcCharacterState 
{
	private float _berserkTime;
	private float _deltaTime;
	
	private bool _aniOn;
	
	public fcCharacterStateWorldBossPowerUp(fcCharacter character)
	: base(character) {}

	public override fcE_Character_State p_state {get {	return fcE_Character_State.WorldBossPowerUp;	} }
	
	protected override void	_Start()
	{
		// For other characters nothing is set up and _aniOn stays false, so Update does nothing.
		if(_character.isWorldBoss == true)
		{	
			fcDataInfoWorldBossData bossData = fcSingleton<fcBattleManager>.Instance.worldBossData;
			_berserkTime = bossData._berserkTime;
			_aniOn = true;
			_deltaTime = 0f;
			
			_character.animation.Play("Berserk", _character.GetBattleIdleAnimation());
			fcSingleton<fcBattleManager>.Instance.DestroyTargetEffect(_character.targetCharacter);
			fcBattleUIManager.instance.CreateBerserkUI();
			
			fcSyncSendInfoExtend.Notify( new fcSyncSendInfo_Basic( fcE_SyncSpecific.Battle_UI_WorldBoss_Recovery ) { _data_int1 = 1, _data_object = _character } );			
		}
	}
	
	public override void Update()
	{
		if(_aniOn == false)
		{
			return;	
		}
		
		_deltaTime += Time.deltaTime;
		
		// Counts frame time from _Start. For example, with a berserk time of 3, idle starts on the
		// first frame where the running total reaches 3 seconds.
		if(_deltaTime >= _berserkTime)
		{
			_character.animation.Play( _character.GetBattleIdleAnimation(), "BattleIdle" );
			_aniOn = false;
		}

	}
	
	protected override void	_End()
	{
		base._End();
		fcSyncSendInfoExtend.Notify( new fcSyncSendInfo_Basic( fcE_SyncSpecific.Battle_UI_WorldBoss_Recovery ) { _data_int1 = 2, _data_object = _character } );
		
		fcSingleton<fcBattleManager>.Instance.SetWorldBossScroeHold(false);
	}
}

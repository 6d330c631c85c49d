/*
 * Runs the pre-fight phase as a step machine ticked by _Update: wait for preload, play the stage's
 * start cutscene, then after it stops restart stage sound and, if enabled, play the boss appear
 * cutscene. Once that stops, characters are activated and the manager switches to Fighting.
 * Characters stay inactive between steps and are activated only around each cutscene load.
 */
using UnityEngine;

using System.IO;


public class fcBattleStateCutscene : fcBattleState
{
	private enum	Step
	{
		PreloadCheck,
		Start,
		Appear,
	}
	private Step	_step = Step.Start;

	public	fcBattleStateCutscene()
	{
	}

	public override fcE_Battle_State p_state { get { return	fcE_Battle_State.Cutscene; } }
	
	protected override void	_Start()
	{		
		// Overrides the initialiser's Start value, so every entry begins with the preload wait.
		_step = Step.PreloadCheck;

		fcBattleManager.Instance.InactivateAllCharacter();

		fcBattleManager.Instance.battleCamera.SetCameraMode( fcBattleCamera.CameraMode.Fixed, false );

		if( fcBattleManager.Instance.p_check_clear == false )
		{
			fcBattleManager.Instance.battleCamera.SetCullingMask( false, false );
		}
	}

	protected override void	_Update()
	{
		// Advanced every frame before the step logic, because Start and Appear wait on its isStop.
		fcSingleton<fcCutsceneManager>.Instance.Update();
		
		switch( _step )
		{
		case	Step.PreloadCheck:
			if( fcResourceManager.IsPreloadComplete() == false )
				break;
			
			if( fcBattleManager.Instance.p_check_clear == false &&
				fcBattleManager.Instance.selectStageData._startCutscene.Length > 0 )
			{
				fcBattleManager.Instance.ActivateAllCharacter();
				_PlayCutScene( fcBattleManager.Instance.selectStageData._startCutscene );

				// Stage sound stops only if a cutscene actually began; _PlayCutScene skips missing
				// resources.
				if(fcSingleton<fcCutsceneManager>.Instance.isPlaying)
				{
					fcStageManager.Instance.StopStageSound();
				}

				fcBattleManager.Instance.InactivateAllCharacter();
			}
			
			if( fcBattleUIManager.instance ) fcBattleUIManager.instance.StartBattle();
					
			_step = Step.Start;
			break;
			
		case	Step.Start:
			if( fcSingleton<fcCutsceneManager>.Instance.isStop == false )
				break;
			
			if( fcStageManager.Instance.IsPlayingStageSound() == false )
			{
				fcStageManager.Instance.PlayStageSound();
			}

			_step = Step.Appear;
			
			// The appear cutscene depends on the user's option; with it off, Appear proceeds once
			// isStop holds.
			if(_PlayBossCutSceneOn())
			{
				if( fcBattleManager.Instance.selectStageData._appearCutscene.Length > 0 )
				{
					fcBattleManager.Instance.ActivateAllCharacter();
					_PlayCutScene( fcBattleManager.Instance.selectStageData._appearCutscene );
					fcBattleManager.Instance.InactivateAllCharacter();
				}
			}
			break;
		
		case	Step.Appear:
			if( fcSingleton<fcCutsceneManager>.Instance.isStop == false )
				return;
			
			fcBattleManager.Instance.ActivateAllCharacter();

			fcBattleUIManager.instance.CreateUI_BattleStart();

			fcBattleManager.Instance.ChangeState( fcE_Battle_State.Fighting );
			break;
		}
	}

	protected override void	_End()
	{
		// Restores normal time scale on leaving this state.
		Time.timeScale = 1.0f;
	}

	private bool _PlayBossCutSceneOn()
	{
		return fcUserConfig.Instance._optionInfo._use_bossCutscene;
	}
	
	private void _PlayCutScene( string cutscene_name )
	{
		if( cutscene_name.Length > 0 )
		{
			// For example "cut/intro.asset" becomes "intro.prefab".
			string bundle_name = Path.GetFileNameWithoutExtension( cutscene_name ) + ".prefab";
			if(fcResourceManager.IsExistResource(bundle_name))
			{
				fcCutsceneManager.Instance.LoadCutsceneAndPlay( bundle_name, fcStageManager.Instance.sector );
				// The boss cutscene sound plays only for the stage's appear cutscene.
				if(fcBattleManager.Instance.selectStageData._appearCutscene.Equals(cutscene_name))
				{
					fcSoundManager.Instance.PlaySound(fcE_SOUND_TYPE.BATTLE_BOSS_CUTSCENE_1, true, 1.0f, false);
				}
			}
		}
	}
}

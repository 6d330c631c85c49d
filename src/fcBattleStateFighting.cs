/*
 * Drives the fighting phase: after a 2-second wait (skipped on reconnect) and preload and login
 * checks, it sends the load-complete request, applies battle speed and runs tutorial checks, then
 * each frame updates link processors and the manager's fight logic. Entering after SetStepFighting
 * skips straight to Fighting with the battle camera. Processors added by AddLinkSpawn are dropped
 * once their Update returns true.
 */
using UnityEngine;
using System.Collections.Generic;


public class fcBattleStateFighting : fcBattleState
{
	private enum	Step
	{
		Wait,
		PreloadCheck,
		Fighting,
	}
	private Step										_step;
	private float										_wait_time;
	/// <summary>
	/// One-shot flag: set by SetStepFighting, consumed and cleared by the next _Start.
	/// </summary>
	private bool										_is_fighting_state;
	
	
	private List<fcBattleLinkProcessor>				_link_processor_list = new List<fcBattleLinkProcessor>();
	/// <summary>
	/// Collects finished processors so _link_processor_list is not changed while it is being
	/// iterated.
	/// </summary>
	private List<fcBattleLinkProcessor>				_link_processor_remove_list = new List<fcBattleLinkProcessor>();




	public	fcBattleStateFighting()
	{
	}

	public override fcE_Battle_State p_state { get { return	fcE_Battle_State.Fighting; } }

	public bool p_Fighting
	{ 
		get 
		{ 
			if( _step == Step.Fighting )
				return true;
			
			return false;
		} 
	}
	
	protected override void	_Start()
	{
		if( _is_fighting_state )
		{
			_is_fighting_state = false;
			_step = Step.Fighting;
		}
		else
		{
			_step = Step.Wait;
		}

		if( _step == Step.Wait )
		{
			// Counted down with Time.deltaTime, so it follows the current time scale.
			_wait_time = 2.0f;

			var syncSend = new fcSyncSendInfo_Basic( fcE_SyncSpecific.Battle_UI_TeamHpBarUpdate );
			fcSyncSendInfoExtend.Notify( syncSend );
			
			fcBattleManager.Instance.battleResultInfo.Reset();

			if( fcBattleManager.Instance.isReConnect )
			{
				var cameraMode = fcBattleManager.Instance.battleCamera.p_camera_mode;
				// On reconnect the current camera mode is kept, except Default, which becomes
				// Ready.
				if( cameraMode == fcBattleCamera.CameraMode.Default )
					cameraMode = fcBattleCamera.CameraMode.Ready;
			
				fcBattleManager.Instance.battleCamera.SetCameraMode( cameraMode, true );
			}
			else
			{
				fcBattleManager.Instance.battleCamera.SetCameraMode( fcBattleCamera.CameraMode.Ready, false );
			}
		}
		else
		{
			fcBattleManager.Instance.battleCamera.SetCameraMode( fcBattleCamera.CameraMode.Battle, false );
		}

		var syncSendSpeed = new fcSyncSendInfo_Basic( fcE_SyncSpecific.Battle_Speed_Change );
		fcSyncSendInfoExtend.Notify( syncSendSpeed );
	}

	protected override void	_Update()
	{
		switch( _step )
		{
		case	Step.Wait:
			// On reconnect the countdown is skipped and the UI switches on the first update.
			if( !fcBattleManager.Instance.isReConnect )
			{
				_wait_time -= Time.deltaTime;
				if( _wait_time > 0.0f )
					break;
			}
			fcBattleUIManager.instance.DestroyUI_BattleStart();
			fcBattleUIManager.instance.ShowTraining_BattleUI(true);
			
			_step = Step.PreloadCheck;

			fcBattleManager.Instance.battleCamera.SetCameraMode( fcBattleCamera.CameraMode.Battle, false );
			
			break;

		case	Step.PreloadCheck:
			if( fcResourceManager.IsPreloadComplete() == false )
				break;
			
			if( fcGameManager.loginStep != fcGameManager.LoginStep.Done )
				break;

			// A battle already finished goes to Result without sending the load-complete request.
			if( fcBattleManager.Instance.p_Alreadyfinish == true )
			{
				fcBattleManager.Instance.ChangeState( fcE_Battle_State.Result );
				return;
			}
			
			_step = Step.Fighting;

			fcNetManager.Instance.m_packetHandler_Battle.LoadCompleteBattleRoomReq();

			Time.timeScale = fcBattleManager.Instance.p_Current_Battle_Speed;
			
			fcSingleton<fcTutorialManager>.Instance.CheckConditionType( fcE_Tutorial_Condition_Type.Pregame );
			fcSingleton<fcTutorialManager>.Instance.CheckConditionType( fcE_Tutorial_Condition_Type.ChangeScene );
			fcSingleton<fcTutorialManager>.Instance.CheckConditionType( fcE_Tutorial_Condition_Type.Character_HP );
			fcSingleton<fcTutorialManager>.Instance.Run();
			break;

		case	Step.Fighting:
			int i;
			// Processors whose Update returns true this frame are removed after this loop.
			for( i = 0; i < _link_processor_list.Count; ++i )
			{
				if( _link_processor_list[i].Update() )
					_link_processor_remove_list.Add( _link_processor_list[i] );
			}

			for( i = 0; i < _link_processor_remove_list.Count; ++i )
			{
				_link_processor_list.Remove( _link_processor_remove_list[i] );
			}

			if( _link_processor_remove_list.Count > 0 )
			{
				_link_processor_remove_list.Clear();
			}

			fcBattleManager.Instance.UpdateFighting();
			break;
		}
	}

	protected override void	_End()
	{
		// Resets the step so the next entry starts from Wait unless SetStepFighting runs first.
		_step = Step.Wait;
	}

	public void	SetStepFighting()
	{
		_is_fighting_state = true;
	}

	public void	AddLinkSpawn( fcCharacter character, fcStageLinkGroup stage_link_group )
	{
		fcBattleLinkProcessor link_processor = new fcBattleLinkProcessor();
		link_processor.SetLink( stage_link_group, character );
		_link_processor_list.Add( link_processor );
	}
}

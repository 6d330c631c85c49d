/*
 * Moves our team between stages or waves: _Start picks link groups, from the previous stage's
 * sector when _wave_index is -1 or from the chosen wave's event group, and gives each living team
 * character a link processor. _Update ticks them until all report done or, for a wave, its timer
 * runs out, then changes to Cutscene (-1) or to Fighting via SetStepFighting. _End resets the wave
 * to -1, so SetWave must precede each wave entry.
 */
using UnityEngine;
using System.Collections.Generic;


public class fcBattleStateMoveNext : fcBattleState
{
	private float									_next_state_time;
	/// <summary>
	/// -1 means a stage move rather than a wave.
	/// </summary>
	private int										_wave_index = -1;
	private List<fcBattleLinkProcessor>				_link_data_list = new List<fcBattleLinkProcessor>();
	
	public	fcBattleStateMoveNext()
	{
	}

	public override fcE_Battle_State p_state { get { return	fcE_Battle_State.MoveNext; } }
	
	protected override void	_Start()
	{
		_link_data_list.Clear();

		List<fcStageLinkGroup> link_group_list = null;

		if( _wave_index == -1 )
		{
			// Only Normal stages with a changed, non-zero previous key get links; otherwise no
			// processors are made and the first _Update goes straight to Cutscene.
			if( fcBattleManager.Instance.currentStageType == StageType.Normal &&
				fcBattleManager.Instance.SelectStageKey != fcBattleManager.Instance.previousStageKey ) 
			{
				var stageData = fcBattleManager.Instance.previousStageKey != 0 ? fcDataManager.Instance.GetDataInfo<fcDataInfoStage>( fcBattleManager.Instance.previousStageKey, fcE_DATAINFO_TYPE.Stage ) : null;
				if( stageData != null )
				{
					var sector = fcStageManager.Instance.FindSector( stageData._sectorIndex );
					if( sector != null )
					{
						link_group_list = sector._linkGroupList;
					}
				}
			}
		}
		else
		{
			var wave = fcStageManager.Instance.sector.GetEventGroup( _wave_index );
			if( wave != null )
			{
				link_group_list = wave._linkGroupList;

				List<fcStageConditionGroup> linkouts = null;
				// The break leaves only the inner loop, so the last event with a NextWave
				// execution wins.
				for( int i = 0; i < wave._eventList.Count; ++i ) 
				{
					for( int j = 0; j < wave._eventList[i]._executionList.Count; ++j )
					{
						if( wave._eventList[i]._executionList[j]._executionType == fcStageExecution.Type.NextWave )
						{
							linkouts = wave._eventList[i]._conditionGroupList;
							break;
						}
					}
				}

				if( linkouts != null )
				{
					// The last CompareWaveTime found sets the timer; with none, _next_state_time
					// keeps its earlier value.
					for( int j = 0; j < linkouts.Count; ++j )
					{
						for( int i = 0; i < linkouts[j]._conditionList.Count; ++i )
						{
							if( linkouts[j]._conditionList[i]._conditionType == fcStageCondition.Type.CompareWaveTime )
							{
								_next_state_time = linkouts[j]._conditionList[i]._float_0;
								break;
							}
						}
					}
				}
			}
		}

		if( link_group_list != null && link_group_list.Count > 0 )
		{
			// Indices of groups not yet claimed by a slotted character.
			List<int>	emptyLinkGroupList	= new List<int>();
			for( int i = 0; i < link_group_list.Count; ++i )
			{
				emptyLinkGroupList.Add( i );
			}

			var needLinkGoupCharacterList = new List<fcCharacter>();
		
			foreach (var character in fcBattleManager.Instance.p_character_list.Values)
			{
				if ( character.isOurTeam==false )
					continue;
				
				if (character.isLive==false)
					continue;
			
				// Out-of-range slots fill free groups in order afterwards; for example with three
				// groups and slots 0 and 2 taken, a slot-5 character gets group 1.
				if( character.slotIndex < 0 || link_group_list.Count <= character.slotIndex )
				{
					needLinkGoupCharacterList.Add( character );
					continue;
				}
				
				var fcBattleLinkProcessor = new fcBattleLinkProcessor();
				fcBattleLinkProcessor.SetLink( link_group_list[character.slotIndex], character );
				_link_data_list.Add( fcBattleLinkProcessor );
				
				// Removes by value; a second character with the same slot shares that group and
				// removes nothing.
				emptyLinkGroupList.Remove( character.slotIndex );
			}

			for( int i = 0; i < needLinkGoupCharacterList.Count; ++i )
			{
				int linkIndex	= 0;
				
				// With every group taken, characters share a randomly chosen group; the group list
				// is never empty here.
				if( emptyLinkGroupList.Count == 0 )
				{
					linkIndex = Random.Range(0, link_group_list.Count);
				}
				else
				{
					linkIndex = emptyLinkGroupList[0];
					emptyLinkGroupList.RemoveAt( 0 );
				}
				
				var fcBattleLinkProcessor = new fcBattleLinkProcessor();
				fcBattleLinkProcessor.SetLink( link_group_list[linkIndex], needLinkGoupCharacterList[i] );
				_link_data_list.Add( fcBattleLinkProcessor );
			}
		}

		fcBattleManager.Instance.battleCamera.SetCameraMode( fcBattleCamera.CameraMode.MoveNext, false );
		fcBattleManager.Instance.battleCamera.SetCullingMask( true, false );

		fcSoundManager.Instance.SetParentSoundObject( fcBattleManager.Instance.battleCamera.gameObject.transform );
		fcUIManager.SendUIMessage( fcE_UI_Type.Panel_Battle_UI, 2, _wave_index );
	}

	protected override void	_Update()
	{
		bool success = true;

		for( int i = 0; i < _link_data_list.Count; ++i )
		{
			if( _link_data_list[i].Update() == false )
				success = false;
		}

		// An expired wave timer forces success even when processors are still running.
		if( _wave_index >= 0 )
		{
			_next_state_time -= Time.deltaTime;
			if( _next_state_time <= 0.0f )
				success = true;
		}

		if( success == true )
		{
			_link_data_list.Clear();

			if( _wave_index == -1 )
			{
				fcBattleManager.Instance.ChangeState( fcE_Battle_State.Cutscene );
			}
			else
			{
				var state = fcBattleManager.Instance.GetState( fcE_Battle_State.Fighting ) as fcBattleStateFighting;
				if( state != null )
				{
					state.SetStepFighting();
				}
				fcBattleManager.Instance.ChangeState( fcE_Battle_State.Fighting );
			}

		}
	}

	protected override void	_End()
	{
		_wave_index = -1;
	}

	public void	SetWave( int wave )
	{
		_wave_index = wave;
	}
}

/*
 * Runs the end-of-battle sequence as a four-step state machine driven by _Update: a two-second
 * slow motion at time scale 0.2, an optional stage-end cutscene, moving the chosen characters to
 * their result slots, and an idle final step. _Start resets the step, the timer and the character
 * list, and _End restores the time scale for whatever step the state is left in.
 * _CollectResultCharacter fills _result_character_list by stage type and outcome and hides most
 * characters it doesn't pick. _SucceedResultCharacter sorts those characters and sends them into
 * their result state, and _CheckArrived polls them until they reach their slots.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcBattleStateResult : fcBattleState
{
	public fcBattleStateResult()
	{
	}

	public override	fcE_Battle_State p_state	{ get { return fcE_Battle_State.Result; } }

	protected override void _Start()
	{
		// Slows the world to a fifth of normal speed for the final slow motion; _Update sets it
		// back to 1.0 when the countdown ends.
		Time.timeScale = 0.2f;

		// 파이널 슬로우 모션
		_step = Step.FinalSlowMotion;
		_wait_time = 2.0f;

		// Each result sequence starts with an empty list; entries are only added in the
		// EndCutscene step.
		_result_character_list.Clear();
		fcSingleton<fcBattleManager>.Instance.battleCamera.SetCameraMode(fcBattleCamera.CameraMode.FinalSlowMotion, false);
		if(null != fcBattleUIManager.instance)
		{
			fcBattleUIManager.instance.ClearBuff();
			// Arena stages also hide the whole battle UI; other stage types only lose their buff
			// display.
			if(StageType.Arena == fcSingleton<fcBattleManager>.Instance.currentStageType)
				fcBattleUIManager.instance.SetActiveBattleUI(false);
		}
	}
	
	protected override void _Update()
	{
		// The cutscene manager is ticked on every step, so a cutscene started below keeps playing
		// until it reports isStop, which the EndCutscene step waits on.
		fcSingleton<fcCutsceneManager>.Instance.Update();

		switch (_step)
		{
			case Step.FinalSlowMotion:
				{
					// Counts down by Time.fixedDeltaTime, which the time scale doesn't shrink the
					// way it shrinks Time.deltaTime, so the 2.0 wait takes 2.0 / fixedDeltaTime
					// calls (100 calls at a fixed step of 0.02) despite the 0.2 time scale.
					_wait_time -= Time.fixedDeltaTime;
					if (_wait_time > 0.0f)
						break;

					// 타임 스케일을 원복한다.
					Time.timeScale = 1.0f;

					_step = Step.EndCutscene;
					fcSingleton<fcBattleManager>.Instance.battleCamera.SetCameraMode(fcBattleCamera.CameraMode.Fixed, false);

					// A stage-end cutscene is only tried when the stage isn't flagged as cleared
					// and no battle result is set.
					if (false == fcSingleton<fcBattleManager>.Instance.p_check_clear && BattleResult.None == fcSingleton<fcBattleManager>.Instance.battleResult)
					{
						// 스테이지 종료 컷신 재생
						if (fcSingleton<fcBattleManager>.Instance.selectStageData._endCutscene.Length > 0)
						{
							// end cutscene은 *.mat 파일명으로만 되어 있으니 *.prefab 붙여서 로딩해 주어야 한다.
							string resource_name = System.IO.Path.GetFileNameWithoutExtension(fcSingleton<fcBattleManager>.Instance.selectStageData._endCutscene) + ".prefab";
							// When no resource with the rebuilt name exists, no cutscene starts
							// and the flow continues without one.
							if (fcResourceManager.IsExistResource(resource_name))
							{
								fcSingleton<fcCutsceneManager>.Instance.LoadCutsceneAndPlay(resource_name, fcSingleton<fcStageManager>.Instance.sector);
							}
						}

						// Stage sound and all characters are only shut off when a cutscene
						// actually started.
						if (fcSingleton<fcCutsceneManager>.Instance.isPlaying)
						{
							fcSingleton<fcStageManager>.Instance.StopStageSound();
							fcSingleton<fcBattleManager>.Instance.InactivateAllCharacter();
						}
					}

					// Battle ids are copied first and each character is looked up again, so the
					// loop doesn't enumerate p_character_list.Values while DestroyEffect and
					// abnormalController.Reset run.
					List<ushort> character_id_list = new List<ushort>();
					foreach (fcCharacter character in fcSingleton<fcBattleManager>.Instance.p_character_list.Values)
					{
						character_id_list.Add(character.battleId);
					}

					foreach (ushort character_battle_id in character_id_list)
					{
						var one_character = fcSingleton<fcBattleManager>.Instance.GetCharacter(character_battle_id);
						one_character.DestroyEffect();
						one_character.abnormalController.Reset();
					}
				}
				break;
			case Step.EndCutscene:
				{
					// Stays in this step on every update until the cutscene manager reports
					// isStop.
					if (false == fcSingleton<fcCutsceneManager>.Instance.isStop)
						break;

					fcSingleton<fcBattleManager>.Instance.battleCamera.SetCameraMode(fcBattleCamera.CameraMode.Result, false);

					_step = Step.MoveResultPosition;
					
					// For stage key 10002 only an exit-battle request is sent: no result UI, no
					// character collection and no BGM. _wait_time keeps its value from the
					// slow-motion countdown (zero or less), so MoveResultPosition passes at once
					// with an empty list.
					if(10002 == fcSingleton<fcBattleManager>.Instance.SelectStageKey)
					{
						fcSingleton<fcNetManager>.Instance.m_packetHandler_Battle.ExitBattleReq();
					}
					else
					{
						_wait_time = 1.5f;
						
						// A None result shows no result UI, but characters are still collected and
						// placed.
						var result = fcSingleton<fcBattleManager>.Instance.battleResult;
						if(BattleResult.None != result)
						{
							fcBattleUIManager.instance.ShowResultUI(result);
						}

						fcBattleUIManager.instance.IsBattleFinish = true;

						fcSingleton<fcStageManager>.Instance.DestroyGoldenFrog();
						// Collection has to come before the switch below, which reads
						// _result_character_list.
						_CollectResultCharacter(fcSingleton<fcBattleManager>.Instance.currentStageType, result);
						
						// isWin only chooses the result BGM at the end of this step.
						bool isWin	= BattleResult.Succeed == result;//승리
						switch (fcSingleton<fcBattleManager>.Instance.currentStageType)
						{
							case StageType.Normal:			
							case StageType.Arena:			
							case StageType.Adventure:		
							case StageType.Tutorial:	
							case StageType.HeroStory:		
							case StageType.Buddy:
							case StageType.Training:
							case StageType.GuildBattle:		
							case StageType.EventDungeon_Normal:
							case StageType.Test:
								// The flag is true for every result except Draw; after a loss the
								// list holds the living enemies, so they too are placed with
								// is_win set.
								_SucceedResultCharacter( BattleResult.Draw != result );
								break;
							// Forcing isWin in these cases changes only the BGM; the characters
							// still get is_win from the Draw test.
							case StageType.Outpost:
							case StageType.RegionBoss:
							case StageType.NotoriousBoss:
								// Outpost류는 패해도 도전자 유지
								isWin	= true;
								_SucceedResultCharacter( BattleResult.Draw != result );
								break;
							case StageType.WorldBoss:
								// 전멸시 도망가는 연출로 수정
								isWin	= true;
								// On a loss or time-over the listed characters, the living
								// enemies, stay where they are in Wait and play the win animation
								// instead of going to result slots.
								if(BattleResult.Failed == result || BattleResult.TimeOver == result)
								{
									for(int iMem=0; (iMem<_result_character_list.Count); ++iMem)
									{
										_result_character_list[iMem].SetState(fcE_Character_State.Wait);
										_result_character_list[iMem].PlayWinAnimation();
									}
								}
								else
								{
									_SucceedResultCharacter( BattleResult.Draw != result );
								}
								break;
						}	//switch (fcSingleton<fcBattleManager>.Instance.currentStageType)

						fcSingleton<fcStageManager>.Instance.PlayBattleResultBGM(isWin);//승리BGM
					}
				}
				break;
			case Step.MoveResultPosition:
				{
					// Uses Time.deltaTime now that the time scale is back to 1.0; the 1.5 second
					// wait runs before arrival is polled.
					_wait_time -= Time.deltaTime;
					if (_wait_time > 0.0f)
						break;

					// Waits on each update until every listed character in its result state
					// reports p_arrived.
					if (false == _CheckArrived())
						break;


					var battle_result = fcSingleton<fcBattleManager>.Instance.battleResult;
					// Only a battle with no result set switches to the character-focus camera; the
					// others keep the Result camera set in EndCutscene.
					if(BattleResult.None == battle_result)
						fcSingleton<fcBattleManager>.Instance.battleCamera.SetCameraMode(fcBattleCamera.CameraMode.Result_CharacterFocus, false);

					var stage_type = fcSingleton<fcBattleManager>.Instance.currentStageType;

					// Clearing the list ends placement, and the Result step does nothing on later
					// updates.
					_result_character_list.Clear();
					_step = Step.Result;
				}
				break;
			case Step.Result:
				{
				}
				break;
		}	//switch (_step)
	}

	protected override void _End()
	{
		// 타임 스케일을 원복한다.
		Time.timeScale = 1.0f;

		// Restoring the time scale here covers leaving the state while still in slow motion.
		_result_character_list.Clear();
	}

	enum Step
	{
		FinalSlowMotion,
		EndCutscene,
		MoveResultPosition,
		Result
	}

	/// <summary>
	/// Current step; it only moves forward, from FinalSlowMotion to Result.
	/// </summary>
	Step _step;

	/// <summary>
	/// Countdown in seconds, shared by the slow-motion and result-position steps.
	/// </summary>
	float _wait_time;

	/// <summary>
	/// Characters shown in the result scene: filled in EndCutscene, placed by
	/// _SucceedResultCharacter, polled by _CheckArrived and cleared on reaching Result.
	/// </summary>
	List<fcCharacter> _result_character_list = new List<fcCharacter>();

	// approached to arrived result slot
	bool _CheckArrived()
	{
		// An empty list counts as arrived, so a result with nobody to place doesn't stall.
		if (_result_character_list.Count == 0)
			return true;

		for (int i = 0; i < _result_character_list.Count; i++)
		{
			var character = _result_character_list[i];
			// Characters not in the Result state, or whose result state isn't an
			// fcCharacterStateResult, don't hold up arrival, for example world-boss enemies left
			// in Wait.
			if (character.p_state == fcE_Character_State.Result)
			{
				var state = character.GetState(fcE_Character_State.Result) as fcCharacterStateResult;
				if (state != null)
				{
					if (state.p_arrived == false)
						return false;
				}
			}
		}

		return true;
	}

	void _SucceedResultCharacter(bool is_win)
	{
		// A null sector leaves slot at -1, so each character then takes its list index as its
		// slot.
		var sector = fcSingleton<fcStageManager>.Instance.FindSector(fcSingleton<fcBattleManager>.Instance.selectStageData._sectorIndex);
		
		// 큰놈이 중앙에 서도록 변경한다..
		_result_character_list.Sort
		(
			delegate(fcCharacter x, fcCharacter y)
			{
				// Compares y against x, so the largest capsule radius comes first; when either
				// character has no capsule collider, the pair is compared by _scale_capsule
				// instead.
				if (y.capsuleCollider != null && x.capsuleCollider != null)
				{
					return y.capsuleCollider.radius.CompareTo(x.capsuleCollider.radius);
				}
				else
				{
					return y.characterData._scale_capsule.CompareTo(x.characterData._scale_capsule);
				}
			}
		);

		// 가운데서부터 시작
		int slot = -1;
		if (sector != null)
		{
			// Example with three link groups and five characters: the three largest get slots 2, 1
			// and 0, then slot turns negative and the last two take their indices, 3 and 4.
			slot = sector._linkGroupList.Count - 1;
		}

		for (int i = 0; i < _result_character_list.Count; i++)
		{
			var character = _result_character_list[i];

			// Dead characters are brought back with SetHp(1.0f), and any leftover death timer is
			// finished before they enter the result state.
			if (!character.isLive)
			{
				character.characterInfo.SetHp(1.0f);
			}

			if (character._dead_timer != null)
			{
				// 혹시라도 남아있으면 삭제한다.
				character._dead_timer.Finished();
			}

			// Characters hidden during collection are shown again before entering the result
			// state.
			character.characterObject.SetActive(true);

			var state = character.GetState(fcE_Character_State.Result) as fcCharacterStateResult;
			if (state != null)
			{
				// SetSlot runs before SetState, so the result state has its slot, sector and
				// outcome when it begins.
				state.SetSlot(slot < 0 ? i : slot, fcSingleton<fcBattleManager>.Instance.selectStageData._sectorIndex, is_win);
			}
			
			character.SetState(fcE_Character_State.Result, null);
			slot--;
		}
	}

	/// <summary>
	/// Picks the display characters by stage type and result, appends them to
	/// _result_character_list and, in most cases, deactivates each character it doesn't pick; a
	/// final pass then drops any whose create type isn't Create.
	/// </summary>
	void _CollectResultCharacter(StageType stage_type, BattleResult result_type)
	{
		switch (stage_type)
		{
			/* 주둔지 */
			case StageType.Adventure:
				switch (result_type)
				{
					case BattleResult.Succeed:
					case BattleResult.FinishContent:
						{
							// For an Adventure win every living ally is listed, and if there are
							// fewer than five, dead allies are added by most recent death until
							// five. Example: with three survivors and dead allies who died at
							// times 10, 30 and 20, the ones at 30 and 20 are added.
							int result_character_count = 0;
							List<fcCharacter> dead_list = new List<fcCharacter>();
							foreach (var character in fcSingleton<fcBattleManager>.Instance.p_character_list.Values)
							{
								if (character.isOurTeam && character.isLive)
								{
									_result_character_list.Add(character);
									result_character_count++;
								}
								else
								{
									dead_list.Add(character);
									// Enemies and dead allies are hidden here; dead allies picked
									// below are shown again.
									character.characterObject.SetActive(false);
								}
							}
							if ( result_character_count < 5)
							{
								dead_list.Sort
								(
									delegate(fcCharacter x, fcCharacter y)
									{
										// Sorts later p_Dead_timestemp values first.
										if (x.p_Dead_timestemp < y.p_Dead_timestemp)
										{
											return 1;
										}
										if (x.p_Dead_timestemp > y.p_Dead_timestemp)
										{
											return -1;
										}
										return 0;
									}
								);

								foreach (var character in dead_list)
								{
									if (character.isOurTeam)
									{
										_result_character_list.Add(character);
										character.characterObject.SetActive(true);
										result_character_count++;
									}
									// The count check runs after every entry, including the
									// enemies that are skipped.
									if ( result_character_count >= 5)
									{
										break;
									}
								}
							}
						}
						break;
					case BattleResult.Failed:
					case BattleResult.TimeOver:
						foreach (var character in fcSingleton<fcBattleManager>.Instance.p_character_list.Values)
						{
							if (!character.isOurTeam && character.isLive)
							{
								_result_character_list.Add(character);
							}
							else
							{
								character.characterObject.SetActive(false);
							}
						}
						break;
					case BattleResult.Draw:
						foreach (var character in fcSingleton<fcBattleManager>.Instance.p_character_list.Values)
						{
							if (character.isOurTeam && character.isLive)
							{
								_result_character_list.Add(character);
							}
							else
							{
								character.characterObject.SetActive(false);
							}
						}
						break;
				}
				break;

			/* 일반 던젼 */
			case StageType.Normal:
			case StageType.Tutorial:
			case StageType.HeroStory:
			case StageType.Training:
			case StageType.EventDungeon_Normal:
			case StageType.Test:
				switch (result_type)
				{
				case BattleResult.Succeed:
				case BattleResult.FinishContent:
				{
					foreach (var character in fcSingleton<fcBattleManager>.Instance.p_character_list.Values)
					{
						// A win lists every ally, dead or alive, and hides every enemy.
						if (character.isOurTeam)
						{
							_result_character_list.Add(character);
						}
						else
						{
							character.characterObject.SetActive(false);
						}
					}
				}
					break;
				case BattleResult.Failed:
				case BattleResult.TimeOver:
				{
					foreach (var character in fcSingleton<fcBattleManager>.Instance.p_character_list.Values)
					{
						// A loss or time-over lists only living enemies, and a draw lists only
						// living allies; everyone else is hidden.
						if (!character.isOurTeam && character.isLive)
						{
							_result_character_list.Add(character);
						}
						else
						{
							character.characterObject.SetActive(false);
						}
					}
				}
					break;
				case BattleResult.Draw:
					foreach (var character in fcSingleton<fcBattleManager>.Instance.p_character_list.Values)
					{
						if (character.isOurTeam && character.isLive)
						{
							_result_character_list.Add(character);
						}
						else
						{
							character.characterObject.SetActive(false);
						}
					}
					break;
				}
				break;
			
			/* Outpost류 */
			case StageType.Outpost:
			case StageType.RegionBoss:
			case StageType.NotoriousBoss:
			{
				switch (result_type)
				{
				case BattleResult.Succeed:
				case BattleResult.Failed:
				case BattleResult.Draw:
				case BattleResult.TimeOver:
				case BattleResult.FinishContent:
				{
					foreach (var character in fcSingleton<fcBattleManager>.Instance.p_character_list.Values)
					{
						// These stage types list every ally whatever the result.
						if (character.isOurTeam)
						{
							_result_character_list.Add(character);
						}
						else
						{
							character.characterObject.SetActive(false);
						}
					}
				}
					break;
				}
			}
				break;

			/* 전멸전 */
			case StageType.Arena:
			case StageType.Buddy:
			case StageType.GuildBattle:
			{
				foreach (var character in fcSingleton<fcBattleManager>.Instance.p_character_list.Values)
				{
					bool bFlag	= false;
					switch(result_type)
					{
					case BattleResult.Failed:								//졌을 때
						// On Failed every enemy is listed, and on any other result every ally;
						// isLive isn't checked in this branch.
						bFlag	= !character.isOurTeam;						//상대가 살아있어야 한다.
						break;
					default:												//그 외에는
						bFlag	= character.isOurTeam;						//우리가 살아있어야 한다.
						break;
					}

					if(bFlag)
					{
						_result_character_list.Add(character);
					}
					else
					{
						character.characterObject.SetActive(false);
					}
				}
			}
				break;
			case StageType.WorldBoss:
				switch (result_type)
				{
				case BattleResult.Succeed:
				case BattleResult.FinishContent:
				{
					foreach (var character in fcSingleton<fcBattleManager>.Instance.p_character_list.Values)
					{
						// World-boss wins and draws list allies but hide nobody; a loss or
						// time-over hides everything it doesn't list.
						if (character.isOurTeam)
						{
							_result_character_list.Add(character);
						}
					}
				}
					break;
				case BattleResult.Failed:
				case BattleResult.TimeOver:
					foreach (var character in fcSingleton<fcBattleManager>.Instance.p_character_list.Values)
					{
						if (!character.isOurTeam && character.isLive)
						{
							_result_character_list.Add(character);
						}
						else
						{
							character.characterObject.SetActive(false);
						}
					}
					break;
				case BattleResult.Draw:
					foreach (var character in fcSingleton<fcBattleManager>.Instance.p_character_list.Values)
					{
						if (character.isOurTeam && character.isLive)
						{
							_result_character_list.Add(character);
						}
					}
					break;
				}
				break;
		}

		// Final pass keeps only characters of create type Create; summons and illusions are hidden
		// and removed here. The index advances only when nothing is removed.
		for (int i = 0; i < _result_character_list.Count;)
		{
			// Example: with [A, B, C] and B removed, i stays at 1 and then checks C.
			var one_character = _result_character_list[i];
			if (one_character.characterInfo.p_Character_create_type != HERO_CREATE_TYPE.Create)
			{
				one_character.characterObject.SetActive(false);
				_result_character_list.Remove(one_character);
			}
			else
			{
				i++;
			}
		}
	}
}

/*
 * Takes a new stage record from the server, stores it on the player info and, when the record
 * closes a battle, updates UI and analytics. The previous record for the same continent is copied
 * before SetStageRecord replaces it, so the battle end panel can compare old and new. Stage-open
 * animations are queued, two AppsFlyer stage-clear events may fire, and the minimap and the
 * tutorial clear-stage condition are updated.
 */
using System.Collections.Generic;
using UnityEngine;

public class alnoDex_Packet_StageRecordAck : fcGameMessage
{
	byte _send_complete;
	StageRecordInfo _new_record_info;
	/// <summary>
	/// This is a separate instance filled by Copy, so replacing the player's record does not change
	/// it. If no earlier record exists, it keeps the values it was constructed with.
	/// </summary>
	StageRecordInfo _prev_record_info = new StageRecordInfo();

	public alnoDex_Packet_StageRecordAck()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_StageRecordAck pPacket = new fcPacket_StageRecordAck();
		pPacket.ByteToPacket(pData);

		_new_record_info = pPacket.stageRecordInfo;

		_send_complete = pPacket.send_complete;
	}

	public override bool Update()
	{
		StageRecordInfo _prev_record_info_ptr = fcPlayerInfo.Instance.GetStageRecord( _new_record_info._continent );
		if ( _prev_record_info_ptr != null )
			_prev_record_info.Copy( _prev_record_info_ptr );

		fcPlayerInfo.Instance.SetStageRecord( _new_record_info );

		// 전투에 의한 전달마다
		if ( _send_complete == 1 )
		{
			if (fcGameManager.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.BattleScene)
			{
				// prev~new를 체크해서 UI상태를 변경해볼까?
				if( _new_record_info != null )
				{
					// 스테이지 전환 체크 [ 시간이 넘거나 변경되었을 때../ ]
					if( _new_record_info._region > 1 )
					{
						// Reached only when region is above 1. The queued list is cleared so that
						// only this one entry, with the flag false, remains.
						if( _new_record_info._stage == 0 ) // 첫 스테이지 완료됐을 때 Stage 선택하면서 보여줌
						{
							fcUIManager.Instance.lstStageOpenAnimationInfo.Clear();
							fcUIManager.Instance.lstStageOpenAnimationInfo.Add
							(
								new fcUI_StageOpenAnimationInfo(
									_new_record_info._difficulty
									, _new_record_info._region
									, false
								)
							);
						}
					}
					else if( _prev_record_info._continent == _new_record_info._continent && _prev_record_info._difficulty != _new_record_info._difficulty )
					{
						// For region 1 or lower, a difficulty change within the same continent
						// instead queues one entry with the flag true.
						fcUIManager.Instance.lstStageOpenAnimationInfo.Clear();
						fcUIManager.Instance.lstStageOpenAnimationInfo.Add
						(
							new fcUI_StageOpenAnimationInfo(
								_new_record_info._difficulty
								, _new_record_info._region
								, true
							)
						);
					}                    

                    // AppsFlyer 1-10까지 클리어 이벤트 (튜토리얼 끝난 이후 스크립트 넘어가기 때문에 초기값 유스 체크해줌.)
                    if (_new_record_info._continent == 1 && _new_record_info._difficulty == 1 && _new_record_info._region == 2 && _new_record_info._stage == 0)
                    {
                        Dictionary<string, string> pData = new Dictionary<string, string>();
                        pData.Add("af_success", "true");
                        AppsFlyer.trackRichEvent("af_stageclear_1_10", pData);
                    }

                    // AppsFlyer 7-10까지 클리어 이벤트 (튜토리얼 끝난 이후 스크립트 넘어가기 때문에 초기값 유스 체크해줌.)
                    if (_new_record_info._continent == 1 && _new_record_info._difficulty == 2 && _new_record_info._region == 1 && _new_record_info._stage == 0)
                    {
                        Dictionary<string, string> pData = new Dictionary<string, string>();
                        pData.Add("af_success", "true");
                        AppsFlyer.trackRichEvent("af_stageclear_7_10", pData);
                    }
                }

                // The battle end panel gets the previous record, not the new one.
                fcUIManager.SendUIMessage( fcE_UI_Type.Panel_Battle_UI, (int)fcE_BATTLEPANEL_UI_Message.Battle_End_StageRecord, _prev_record_info );
			}

			fcUIManager.SendUIMessage( fcE_UI_Type.Slide_Mission_Minimap, (int)fcE_Slide_MissionMinimap_Message.ChangeRecord );

			// 튜토리얼 메세지!
			fcSingleton<fcTutorialManager>.Instance.CheckConditionType( fcE_Tutorial_Condition_Type.ClearStage );
		}

		return false;
	}
}

/*
 * Ends a battle from the server's result. Update stores the result, starts the final slow motion,
 * clears the reconnect and in-progress flags and closes the pause UI. It then sends analytics
 * events and handles the follow-up for each result.
 */
using UnityEngine;

public class alnoDex_Packet_FinishBattleAck : fcGameMessage
{
	public BattleResult finish_result;

	public alnoDex_Packet_FinishBattleAck()
	{

	}
	public override bool p_is_battle_message
	{
		get { return true; }
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_FinishBattleAck pPacket = new fcPacket_FinishBattleAck();
		pPacket.ByteToPacket(pData);
		finish_result = (BattleResult)pPacket.finish_result;
	}

	public override bool Update()
	{
		fcBattleManager.Instance.battleResult = finish_result;
		fcBattleManager.Instance.SetBattleStep_FinalSlowMotion();
		fcBattleManager.Instance.isReConnect = false;
		fcBattleManager.Instance.p_IsBattleProgress = false;

		// 전투 종료시 열려있으면 닫기
		if ( fcBattleUIManager.instance != null )
		{
			fcBattleUIManager.instance.CloseGamePause();
		}
        // Analytics are sent only when stage data and player basic info are present. A second,
        // failure-only event is added for normal and tutorial stages that end in Failed or
        // TimeOver.
        fcDataInfoStage pDataInfo = fcBattleManager.Instance.selectStageData;
        if (pDataInfo != null)
        {
            if (fcPlayerInfo.Instance != null && fcPlayerInfo.Instance.playerBasicInfo != null)
            {
                TapjoyUnity.Tapjoy.TrackEvent("전투결과", pDataInfo._stageType.ToString(), "BattleResult: " + finish_result.ToString(), string.Format("Stage: 대륙:{0}/지역:{1}/색터:{2}/난이도:{3}", pDataInfo._continentGroupKey, pDataInfo._regionGroupKey, pDataInfo._sectorIndex, pDataInfo._difficulty), "PlayerLevel_" + fcPlayerInfo.Instance.playerBasicInfo.level.ToString(), 1, null, 0, null, 0);

                if (pDataInfo._stageType == StageType.Normal || pDataInfo._stageType == StageType.Tutorial)
                {
                    if (finish_result == BattleResult.Failed || finish_result == BattleResult.TimeOver)
                    {
                        TapjoyUnity.Tapjoy.TrackEvent("전투결과 (실패)", "BattleResult: " + finish_result.ToString(), string.Format("Stage: 대륙:{0}/지역:{1}/색터:{2}/난이도:{3}", pDataInfo._continentGroupKey, pDataInfo._regionGroupKey, pDataInfo._sectorIndex, pDataInfo._difficulty), "PlayerLevel_" + fcPlayerInfo.Instance.playerBasicInfo.level.ToString(), 1);
                    }
                }
            }
        }

        // On success, the stage key is mapped to a tutorial index, and a completion request goes
        // to the server unless the mapping gives None or Count.
        if ( finish_result == BattleResult.Succeed )
		{
			// 튜토리얼 중 스테이지A에서의 승리 처리
			int iCompleteTutorialIndex = fcDataManager.Instance._other_data.GetPregameTutorialKey( fcBattleManager.Instance.SelectStageKey );
			if ( iCompleteTutorialIndex == (int)fcE_Tutorial_State.None )
			{
				return false;
			}
			if ( iCompleteTutorialIndex == (int)fcE_Tutorial_State.Count )
			{
				return false;
			}
			fcSingleton<fcNetManager>.Instance.m_packetHandler_System.Packet_CompleteTutorialReq( iCompleteTutorialIndex );
			return false;
		}
		// FinishContent shows the finish message box only for region boss stages. Other results
		// and stage types end without further UI.
		if ( finish_result == BattleResult.FinishContent )
		{
			if (fcBattleManager.Instance.selectStageData._stageType == StageType.RegionBoss)
			{
				fcUIManager.Instance.ShowMessageBoxFromGameText ("UI_RegionBoss_FinishContent", fcE_MESSAGEBOX_TYPE.OK);
			}
		}
		return false;
	}
}

/*
 * Starts a boss battle from the server's reply. A failure code picks a text key and shows it in a
 * message box. Code 1 also closes the stage info and guild popups, and code 110 also messages the
 * stage info popup. On success, the current boss info and battle speed are set, and a battle
 * loading message is queued.
 */
using UnityEngine;

public class alnoDex_Packet_StartNotoriousBossAck : fcGameMessage
{
    public fcPacket_StartNotoriousBossAck _ack	= new fcPacket_StartNotoriousBossAck();

    public alnoDex_Packet_StartNotoriousBossAck()
    { }
	
	public override void SetData( byte[] pData )
    {
        _ack.ByteToPacket(pData);
    }

    public override bool Update()
	{
		if( _ack.result != 0 ) // 실패
		{
			string errStr = string.Empty;

			switch( _ack.result )
			{
			case 1: // fcGuildBossInfo::IsPlayable() 이거 실패
				errStr = "UI_RegionBoss_GameOver";
                //- 클리어된 이벤트의 팝업 닫기처리.
                fcSingleton<fcUIManager>.Instance.CloseWindow(fcE_UI_Type.Popup_Common_StageInfoNoneEnemy);
                fcSingleton<fcGuildManager>.Instance.CloseAllGuildPopup();
				break;
			case 102:
				errStr = "SYSTEM_BATTLESTART_ERR4";
				break;
			case 103:	// STARTNOTORIOUSBOSS_RESULT::V2_ERR_INVALID_DECK   
				errStr = "SYSTEM_BATTLESTART_ERR1";
				break;
			case 104:	// STARTNOTORIOUSBOSS_RESULT::V2_ERR_INVALID_OPPONENTDECK
				errStr = "SYSTEM_BATTLESTART_ERR2";
				break;
            case 110:
                errStr = "PlayerTalentPopup_NotUsablePreset";
                // Sub-message 2 carries the party deck contents lock type as its int argument.
                fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Common_StageInfoNoneEnemy, 2, (int)fcUI_Define.ContentsLockType.PartyDeckOpen);
                break;

			// Any code not listed above, including unknown ones, falls back to the generic battle
			// start error key.
			default:// STARTNOTORIOUSBOSS_RESULT::V2_ERR_ETC
				errStr = "SYSTEM_BATTLESTART_ERR";
				break;
			}

			// Message 
			string message = fcSingleton<fcGameText>.Instance.GetText( errStr );                                                                    
			fcSingleton<fcUIManager>.Instance.ShowMessageBox( message );  

			return false; // 에러 패킷은 flow만 중단하면 됨(BattleLoadingAck처리는 alnoDex_Packet_RegionBossLoadingAck) 
		}

        // This update must come before the loading message is built, because that message reads
        // the stage key from p_Current_BossInfo.
        fcSingleton<fcGuildManager>.Instance.p_Current_BossInfo.Update(_ack.boss_info);
		
		fcSingleton<fcBattleManager>.Instance.SetBattleSpeedType((BATTLE_SPEED_TYPE)_ack.battle_speed_type, StageType.NotoriousBoss);
		// The second argument is true when the battle scene is already the current scene.
		fcSingleton<fcGameMessageManager>.Instance.AddMessage( new alnoDex_BattleLoadingAck( fcSingleton<fcGuildManager>.Instance.p_Current_BossInfo.p_Boss_stage_data._key, fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.BattleScene, false ) );
		return false;
	}
}

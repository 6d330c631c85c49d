/*
 * Handles the reply to a guild battle start request. A nonzero result maps to a message, and some
 * codes also close the stage info popup or re-request the enemy list, before Update stops. A zero
 * result stores the spawn wait times, clears the rank-change flag, sets the battle speed and
 * queues a battle loading message for the stage.
 */
using System;

public class alnoDex_Packet_StartGuildBattleAck : fcGameMessage
{
	public fcPacket_StartGuildBattleAck _ack = new fcPacket_StartGuildBattleAck();

	public alnoDex_Packet_StartGuildBattleAck()
	{
	
	}

	public override void SetData(byte[] pData)
	{
		_ack.ByteToPacket(pData);
	}

	public override bool Update()
	{
		if(_ack._result != 0)
        {
			// Result codes not listed below leave msg empty, so no message box appears for them.
			string msg = string.Empty;
            switch(_ack._result)
            {
				case 1: // 공격 리셋 시간임
					msg = fcSingleton<fcGameText>.Instance.GetText( "UI_GuildBattle_Cant_StartBattle1", true );
					break;

				case 2: // 해당 시간에 공격횟수 전부 소모시 메시지 박스 출력
					msg = fcSingleton<fcGameText>.Instance.GetText( "UI_GuildBattle_Cant_StartBattle5", true );
					fcSingleton<fcUIManager>.Instance.CloseWindow(fcE_UI_Type.Popup_Common_GuildBattleStageInfoStart);
					// Codes 2 and 3 both close the stage start popup and request a fresh enemy
					// list.
					fcSingleton<fcNetManager>.Instance.m_packetHandler_GuildBattle.GetGuildBattleEnemyListReq();
					break;

				case 3: // 해당 유저는 공격중, 상대목록을 다시 받아야합니다
					msg = fcSingleton<fcGameText>.Instance.GetText( "UI_GuildBattle_Cant_StartBattle4", true );
					fcSingleton<fcUIManager>.Instance.CloseWindow(fcE_UI_Type.Popup_Common_GuildBattleStageInfoStart);
					fcSingleton<fcNetManager>.Instance.m_packetHandler_GuildBattle.GetGuildBattleEnemyListReq();
					break;

				case 102: // 최대 덱 보유량 넘었야함
					msg = fcSingleton<fcGameText>.Instance.GetText( "UI_Message_BattleStartFailed_NotMaxDeck", true );
					// {Value} becomes the guild battle button text, and {Count} becomes the
					// literal 10.
					msg = msg.Replace( "{Value}", fcSingleton<fcGameText>.Instance.GetText( "UI_BattlePanelButton_GuildBattle", true ) );
					msg = msg.Replace( "{Count}", 10.ToString() );
					fcSingleton<fcUIManager>.Instance.CloseWindow( fcE_UI_Type.Popup_Common_GuildBattleStageInfoStart );
					break;

				case 103: // 이 전투는 조금 후에 시작이됩니다
				case 104: // 스테이지 인포 갱신 요청필요함
				case 105: // 이미 전투중임
				case 106: // 이미 전투가 끝남
					// Codes 103 to 106 only show a raw error text with the code; for example, code
					// 105 gives GuildBattleStart Fail - ErrCode[105].
					msg = string.Format( "GuildBattleStart Fail - ErrCode[{0}]", _ack._result );
					break;
            }

			if (msg != string.Empty)
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(msg, fcE_MESSAGEBOX_TYPE.OK);

			return false;
        }

		fcSingleton<fcPlayerInfo>.Instance.arenaBattleInfo._arenaPlayerSpawnWaitSeconds = _ack.player_spawn_wait_time_sec;
		fcSingleton<fcPlayerInfo>.Instance.arenaBattleInfo._arenaEnemySpawnWaitSeconds = _ack.enemy_spawn_wait_time_sec;
		// The reconnect spawn index starts at 0 for a newly started battle.
		fcSingleton<fcPlayerInfo>.Instance.arenaBattleInfo._arenaReconnect_SpawnIndex = 0;

		// Clears the flag that GuildBattleRankSwapAck sets, so a new battle starts without a
		// pending rank change.
		fcSingleton<fcGuildManager>.Instance.SetGuildBattleRankChange( false );

		fcSingleton<fcBattleManager>.Instance.SetBattleSpeedType((BATTLE_SPEED_TYPE)_ack.battle_speed_type, StageType.GuildBattle);

		// The second argument is true when the game is already in the battle scene, and the third
		// is always false.
		fcSingleton<fcGameMessageManager>.Instance.AddMessage( new alnoDex_BattleLoadingAck(_ack.stage_key, ( fcE_GAME_SCENE_TYPE.BattleScene == fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType ? true : false), false));

		return false;
	}
}

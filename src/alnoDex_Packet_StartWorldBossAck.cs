/*
 * Handles the reply to starting a world boss battle. On result 0, Update sets up the battle in the
 * battle manager and queues a battle loading message. On failure inside a battle it offers an
 * exit. Elsewhere it maps the result to a text key and shows that text.
 */
using UnityEngine;

public class alnoDex_Packet_StartWorldBossAck : fcGameMessage
{
	byte result;
	ushort stage_key;
	byte battle_speed_type;
	float world_boss_damage;
	fcPacket_StartWorldBossAck ack = new fcPacket_StartWorldBossAck();

	public alnoDex_Packet_StartWorldBossAck()
	{
	}

	public override void SetData(byte[] pData)
	{				
		ack.ByteToPacket(pData);
		result = ack.result;
		stage_key = ack.stage_key;
		// The score is kept as a float and truncated to int when passed to StartWorldBoss, so
		// 1234.9 becomes 1234.
		world_boss_damage = ack.world_boss_score;
		battle_speed_type = ack.battle_speed_type;
	}

	public override bool Update()
	{
		if(0 == result)
		{
			fcSingleton<fcBattleManager>.Instance.StartWorldBoss((int)world_boss_damage, stage_key);
			// The berserk step and raw score are read from the held packet, so ack must stay a
			// field filled by SetData.
			fcSingleton<fcBattleManager>.Instance.UpdateWorldBossBerserk(ack.berserk_step, ack.world_boss_score);
			fcSingleton<fcBattleManager>.Instance.SetWorldBossScroeHold(false);
			fcSingleton<fcBattleManager>.Instance.SetBattleSpeedType((BATTLE_SPEED_TYPE)battle_speed_type, StageType.WorldBoss);
			// The second argument is true only when the battle scene is already current.
			fcSingleton<fcGameMessageManager>.Instance.AddMessage(new alnoDex_BattleLoadingAck(stage_key, (fcE_GAME_SCENE_TYPE.BattleScene == fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType) ? true : false, false));
		}
		else
		{
			if(fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.BattleScene)
			{
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_Battle_WorldBoss_StartFailed_End"), fcE_MESSAGEBOX_TYPE.OK, MessageBoxHandle_EndWorldBoss);
			}
			else
			{
				string strErrorMsg = string.Empty;
				switch(result)
				{
				case 1:// - 1: 월드 보스 이벤트 시간이 아니다.
					strErrorMsg = "UI_Battle_WorldBoss_StartFailed_NotOpen";
					break;
				case 2:// - 2: 아직 덱 정리가 안되어 있다.
					strErrorMsg = "UI_Battle_WorldBoss_StartFailed_NoDeck";
					break;
				case 3:// - 3: 멤버인원이 적다...
					strErrorMsg = "SYSTEM_BATTLESTART_ERR2";
					break;
				// Result 110 also shows the stage info popup through its ShowHidePopup message
				// with 1, before the text box appears.
				case 110:
					strErrorMsg = "PlayerTalentPopup_NotUsablePreset";	
					fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Common_StageInfoNoneEnemy, (int)fcE_StageInfoNoneEnemyMessage.ShowHidePopup, 1);//popup소환
					break;
				default:
					strErrorMsg = "UI_Battle_WorldBoss_StartFailed";
					break;
				}
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText(strErrorMsg), fcE_MESSAGEBOX_TYPE.OK);
			}
		}

		return false;
	}

	/// <summary>
	/// Callback for the in-battle failure box: only OK sends the exit battle request.
	/// </summary>
	private void MessageBoxHandle_EndWorldBoss(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
	{
		if(fcE_MESSAGEBOX_CONFIRM_TYPE.OK == eType)
		{
			fcSingleton<fcNetManager>.Instance.m_packetHandler_Battle.ExitBattleReq();
		}
	}
}

/*
 * Applies a battle speed change from the server, but only while the battle scene is current. The
 * speed type is set first, for the battle manager's current stage type. Then Time.timeScale is set
 * from the battle manager's p_Current_Battle_Speed, and a speed-change sync event is sent.
 */
using UnityEngine;

public class alnoDex_Packet_SetBattleSpeedAck : fcGameMessage
{
	public fcPacket_SetBattleSpeedAck _ack = new fcPacket_SetBattleSpeedAck();

	public override bool p_is_battle_message
	{
		get
		{
			return true;
		}
	}

	public override void SetData(byte[] pData)
	{
		this._ack.ByteToPacket(pData);
	}

	public override bool Update()
	{
		if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType != fcE_GAME_SCENE_TYPE.BattleScene)
		{
			return false;
		}
		fcSingleton<fcBattleManager>.Instance.SetBattleSpeedType((BATTLE_SPEED_TYPE)this._ack.battle_speed_type, fcSingleton<fcBattleManager>.Instance.currentStageType);
		Time.timeScale = fcSingleton<fcBattleManager>.Instance.p_Current_Battle_Speed;
		fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.Battle_Speed_Change));
		return false;
	}
}

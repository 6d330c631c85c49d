using UnityEngine;

/// <summary>
/// Reply to an outpost start. On success the day and battle speed are stored and battle loading is
/// queued, as for the other battle starts; otherwise the generic start error is shown.
/// </summary>
public class alnoDex_Packet_StartOutpostAck : fcGameMessage
{
	byte _result;
	int _stage_key;
	byte _wday;
	BATTLE_SPEED_TYPE _speed_type;

	public alnoDex_Packet_StartOutpostAck() { }

	public override void SetData(byte[] pData)
	{
		fcPacket_StartOutpostAck packet = new fcPacket_StartOutpostAck();
		packet.ByteToPacket(pData);
		_result = packet.result;
		_stage_key = packet.stage_key;
		_wday = packet.wday;
		_speed_type = (BATTLE_SPEED_TYPE)packet.battle_speed_type;
	}

	public override bool Update()
	{
		if (_result != 0)
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("SYSTEM_BATTLESTART_ERR", true), fcE_MESSAGEBOX_TYPE.OK);
			return false;
		}

		fcSingleton<fcPlayerInfo>.Instance.outpostInfo.wday = _wday;
		fcSingleton<fcBattleManager>.Instance.outpostDay = _wday;
		fcSingleton<fcBattleManager>.Instance.SetLastPlayStageKey(_stage_key);
		fcSingleton<fcBattleManager>.Instance.SetBattleSpeedType(_speed_type, StageType.Outpost);

		fcSingleton<fcGameMessageManager>.Instance.AddMessage(new alnoDex_BattleLoadingAck(_stage_key, fcE_GAME_SCENE_TYPE.BattleScene == fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType));
		return false;
	}
}

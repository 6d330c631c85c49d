/// <summary>
/// Final setup message before a battle starts. SetData keeps the reconnect flag and server battle
/// time. Update pushes both into fcBattleManager, refreshes the team HP bars and the reconnect
/// message box, and calls StartBattle last, after those values are set.
/// </summary>
public class alnoDex_Packet_BattleInfoAck : fcGameMessage
{
	bool _isReConnect;
	float _battle_time_sec;
	
	public alnoDex_Packet_BattleInfoAck()
	{
	}
	
	public override void SetData(byte[] pData)
	{
		fcPacket_BattleInfoAck pPacket = new fcPacket_BattleInfoAck();
		pPacket.ByteToPacket(pData);

		_isReConnect = pPacket.is_reconnect;
		_battle_time_sec = pPacket.battle_time_sec;
	}

	public override bool Update()
	{
		// 재접속 체크!
		fcBattleManager.Instance.isReConnect = _isReConnect;
		// 시간 체크!
		fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic( fcE_SyncSpecific.Battle_UI_TeamHpBarUpdate ));
		fcUIManager.SendUIMessage( fcE_UI_Type.Panel_Battle_UI, (int)fcE_BATTLEPANEL_UI_Message.Battle_ShowReconnectMessageBox, _isReConnect );
		fcBattleManager.Instance.serverBattleTime = _battle_time_sec;

		// 모든 데이터 준비 완료!
		fcBattleManager.Instance.StartBattle();

		return false;
	}
}

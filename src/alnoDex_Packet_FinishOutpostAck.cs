using UnityEngine;

/// <summary>
/// Ends an outpost battle: the result screen's outpost info is filled, the player's outpost info
/// updated, and the final slow motion started.
/// </summary>
public class alnoDex_Packet_FinishOutpostAck : fcGameMessage
{
	fcPacket_FinishOutpostAck _ack = new fcPacket_FinishOutpostAck();

	public alnoDex_Packet_FinishOutpostAck() { }

	public override bool p_is_battle_message { get { return true; } }

	public override void SetData(byte[] pData)
	{
		_ack.ByteToPacket(pData);
	}

	public override bool Update()
	{
		fcBattleManager.OutpostResultInfo result_info = fcSingleton<fcBattleManager>.Instance.outpostResultInfo;
		result_info.finish_result = (BattleResult)_ack.finish_result;
		result_info.total_step_point = _ack.total_step_point;
		result_info.total_time_point = _ack.total_time_point;
		result_info.battle_time = _ack.battle_time;
		result_info.outpostInfo.Copy(_ack.outpostInfo);

		fcSingleton<fcPlayerInfo>.Instance.outpostInfo.Copy(_ack.outpostInfo);
		fcSingleton<fcPlayerInfo>.Instance.outpostInfo.is_continued = false;

		fcSingleton<fcBattleManager>.Instance.battleResult = result_info.finish_result;
		fcSingleton<fcBattleManager>.Instance.SetBattleStep_FinalSlowMotion();
		fcSingleton<fcBattleManager>.Instance.isReConnect = false;
		return false;
	}
}

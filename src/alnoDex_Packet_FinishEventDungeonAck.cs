/*
 * Ends an event dungeon battle with the server's result. SetData copies the battle result and both
 * point values. Update stores the result, starts the final slow motion step, clears the reconnect
 * and continued flags, hides the event dungeon UI and records the points.
 */
using UnityEngine;

public class alnoDex_Packet_FinishEventDungeonAck : fcGameMessage 
{
	BattleResult _finish_result;
	int point;
	int result_point;

	public alnoDex_Packet_FinishEventDungeonAck ()
	{
	}

	public override void SetData (byte[] pData)
	{
		var packet = new fcPacket_FinishEventDungeonAck ();
		packet.ByteToPacket (pData);

		_finish_result = (BattleResult)packet.battle_result;
		this.point = packet.point;
		this.result_point = packet.result_point;
	}

	public override bool Update ()
	{
		fcSingleton<fcBattleManager>.Instance.battleResult = _finish_result;

		fcSingleton<fcBattleManager>.Instance.SetBattleStep_FinalSlowMotion ();
		fcSingleton<fcBattleManager>.Instance.isReConnect = false;

		fcSingleton<fcPlayerInfo>.Instance.outpostInfo.is_continued = false;
		fcBattleUIManager.instance.SetActiveEventDungeonUI (false);

		// The battle result gets the point value, while the current event dungeon keeps the
		// resulting total.
		fcSingleton<fcBattleManager>.Instance.battleResultInfo.SetEventDungeonPoint (this.point);

		if (fcSingleton<fcPlayerInfo>.Instance.p_currentEventDungeonInfo != null)
		{
			fcSingleton<fcPlayerInfo>.Instance.p_currentEventDungeonInfo._point = this.result_point;
		}

		return false;
	}
}

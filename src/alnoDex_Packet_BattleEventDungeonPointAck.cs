/*
 * Applies a server event dungeon point update while in battle. SetData copies the gained and total
 * points from the decoded packet. Only in the battle scene, Update writes the total to the battle
 * result, the current event dungeon, its matching detail entry and the battle UI, which also gets
 * the gained amount.
 */
using UnityEngine;

public class alnoDex_Packet_BattleEventDungeonPointAck : fcGameMessage 
{
	int _add_point;
	int _result_point;

	public alnoDex_Packet_BattleEventDungeonPointAck ()
	{
	}

	public override void SetData (byte[] pData)
	{
		var packet = new fcPacket_BattleEventDungeonPointAck ();
		packet.ByteToPacket(pData);
		_add_point = packet.add_point;
		_result_point = packet.result_point;
	}

	public override bool Update ()
	{
		if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.BattleScene)
		{
			fcSingleton<fcBattleManager>.Instance.battleResultInfo.SetEventDungeonPoint (_result_point);

			// Stays 0 without a current event dungeon, so the lookup below then matches a detail
			// entry only if its event number is 0.
			ulong event_no = 0;
			if (fcSingleton<fcPlayerInfo>.Instance.p_currentEventDungeonInfo != null)
			{
				fcSingleton<fcPlayerInfo>.Instance.p_currentEventDungeonInfo._point = _result_point;
				event_no =fcSingleton<fcPlayerInfo>.Instance.p_currentEventDungeonInfo._event_no;
			}

			EventDungeonDetailInfo _detailInfo = fcSingleton<fcPlayerInfo>.Instance.p_lstEventDungeonDetail.Find(delegate(EventDungeonDetailInfo item){ return item._event_no == event_no;});
			if (_detailInfo != null)
			{
				_detailInfo._point = _result_point;
			}

			fcBattleUIManager.instance.SetEventDungeonPoint (_result_point, _add_point, true);
		}

		return false;
	}
}

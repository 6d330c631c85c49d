/*
 * Stores the server's repeat-battle settings on the player info and notifies the battle UI to
 * refresh its repeat state, but only when the result code is SUCCESS. Other results are ignored.
 */
using UnityEngine;

public class alnoDex_Packet_RepeatBattleAck : fcGameMessage
{
	byte _result;
	RepeatBattleInfo _repeat_battle_info = new RepeatBattleInfo();

	public alnoDex_Packet_RepeatBattleAck()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_RepeatBattleAck pPacket = new fcPacket_RepeatBattleAck();
		pPacket.ByteToPacket(pData);

		_result = pPacket.result;
		_repeat_battle_info = pPacket.repete_battle_info;
	}

	public override bool Update()
	{
		if (_result == (byte)fcE_PACKET_RESULT.SUCCESS)
		{
			fcPlayerInfo.Instance._repeat_battle_info = _repeat_battle_info;

			// UI 갱신해줌.
			fcSyncSendInfo_Basic syncInfo = new fcSyncSendInfo_Basic(fcE_SyncSpecific.Battle_UI_RepeatActive);
			fcSyncSendInfoExtend.Notify( syncInfo );
		}
		return false;
	}
}

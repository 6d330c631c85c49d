/*
 * Applies the server's auto-play setting. A value of 1 turns it on and any other value turns it
 * off; the result is saved to the user config under AUTO_PLAY, and the battle UI is notified.
 */
using UnityEngine;

public class alnoDex_Packet_UseAutoPlayAck : fcGameMessage
{
	byte use_auto_play;

	public alnoDex_Packet_UseAutoPlayAck()
	{
	}
	public override void SetData(byte[] pData)
	{
		fcPacket_UseAutoPlayAck pPacket = new fcPacket_UseAutoPlayAck();
		pPacket.ByteToPacket(pData);

		use_auto_play = pPacket.use_auto_play;
	}

	public override bool Update()
	{
		fcBattleManager.Instance.isAutoPlay = use_auto_play == 1 ? true : false;

		fcSingleton<fcUserConfig>.Instance.SetUserConfig( "AUTO_PLAY", fcBattleManager.Instance.isAutoPlay );

		// UI를 업데이트 해줘야 함~
		fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic( fcE_SyncSpecific.Battle_UI_UseAutoPlay ));

		return false;
	}
}

/*
 * Applies the server's answer on whether any present is waiting. Update sets the next check time
 * to one minute from now, clears isLock, and sets existPresentCount to 1 when _is_exist is nonzero
 * or to 0 otherwise. The lobby new tag is refreshed only in the main scene.
 */
using System;

public class alnoDex_Packet_IsExistPresentAck : fcGameMessage
{
	public byte _is_exist;

	public override void SetData(byte[] pData)
	{
		fcPacket_IsExistPresentAck packet = new fcPacket_IsExistPresentAck();
		packet.ByteToPacket(pData);
		this._is_exist = packet._is_exist;
	}

	public override bool Update()
	{
		fcSingleton<fcPlayerInfo>.Instance.p_presentNoticeUpdateInfo.dtUpdateTime = DateTime.Now.AddMinutes(1.0);
		fcSingleton<fcPlayerInfo>.Instance.p_presentNoticeUpdateInfo.isLock = false;
		fcSingleton<fcPlayerInfo>.Instance.p_presentNoticeUpdateInfo.existPresentCount = ((this._is_exist != 0) ? 1 : 0);
		if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.MainScene)
		{
			fcSingleton<fcUIManager>.Instance.UpdateNewTag(fcE_UI_Type.Slide_Hero_Lobby, 0);
		}
		return false;
	}
}

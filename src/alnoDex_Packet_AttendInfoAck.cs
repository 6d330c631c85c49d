/*
 * Applies a server attendance reply. SetData decodes the bytes and keeps the result code and
 * attendance info. Update must run after it and acts only on result 0. On the main scene it opens
 * the attendance popup when the flag is above 0.
 */
using UnityEngine;


public class alnoDex_Packet_AttendInfoAck : fcGameMessage
{
	byte			_result;
	AttendInfo		_attend_info;

	public alnoDex_Packet_AttendInfoAck()
	{
		_attend_info = new AttendInfo();
	}
	
	public override void SetData(byte[] pData)
	{
		fcPacket_AttendInfoAck info = new fcPacket_AttendInfoAck();
		info.ByteToPacket(pData);

		_result = info.result;
		_attend_info.Copy(info.attend_info);
	}

	public override bool Update()
	{
		if(0 == _result)
		{
			if(_attend_info._flag == 1)
			{
				// Only a flag of exactly 1 turns this config on. Any other positive flag still
				// opens the popup below but leaves the config unchanged.
				fcSingleton<fcUserConfig>.Instance.SetUserConfig("SHOW_ATTENDANCE", true, true);
			}

			fcSingleton<fcPlayerInfo>.Instance.p_attendanceInfo.Copy(_attend_info);

			if(fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.MainScene && _attend_info._flag > 0)
			{
				fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Lobby_Attendance, null, fcE_Canvas_SortOrder.Popup);
				fcSingleton<fcGuildManager>.Instance.SetAttend_Today(false);
			}
		}
		else
		{
		}
		
		return false;
	}
}

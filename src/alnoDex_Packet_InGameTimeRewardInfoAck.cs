/*
 * Refreshes the in-game time reward state from a server reply. SetData copies the result and
 * reward info. On result 0, Update replaces the player's copy and recomputes the receivable count.
 * On the main scene it also raises new tags on the lobby slide and bottom menu.
 */
using UnityEngine;


public class alnoDex_Packet_InGameTimeRewardInfoAck : fcGameMessage
{
	byte				_result;
	InGameTimeRewardInfo		_in_game_time_reward_info;

	public alnoDex_Packet_InGameTimeRewardInfoAck()
	{
		_in_game_time_reward_info = new InGameTimeRewardInfo();
	}
	
	public override void SetData(byte[] pData)
	{
		fcPacket_InGameTimeRewardInfoAck info = new fcPacket_InGameTimeRewardInfoAck();
		info.ByteToPacket(pData);
		
		_result = info.result;
		_in_game_time_reward_info.Copy(info.in_game_time_reward_info);
	}
	
	public override bool Update()
	{
		if(0 == _result)
		{
			// The lock flag is read before the Copy below overwrites it. As a result, the
			// attendance popup refresh depends on the lock state from before this reply.
			bool bIsLock = fcSingleton<fcPlayerInfo>.Instance.p_ingameTimeRewardInfo._isLock;

			fcSingleton<fcPlayerInfo>.Instance.p_ingameTimeRewardInfo.Copy(_in_game_time_reward_info);
			fcSingleton<fcPlayerInfo>.Instance.p_ingameTimeRewardInfo._receptibleRewardCount = fcSingleton<fcPlayerInfo>.Instance.GetAbleReceiveIngameTimeRewardCount();

			if(fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.MainScene)
			{
				fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Hero_Lobby, (int)fcE_SlideHeroLobbyMessage.NewTag);
				fcUIManager.SendUIMessage(fcE_UI_Type.Panel_Main_Bottom, (int)fcE_BottomMenuMessage.NewTag);

				if(bIsLock)
				{
					fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Lobby_Attendance, (int)fcUI_AttendancePopup.fcE_Sub_Type.IngameTimeRewardRefresh);
				}
			}
		}
		else
		{
		}

		return false;
	}
}

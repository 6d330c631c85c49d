/*
 * Applies the reply to claiming an in-game time reward. SetData copies the result and reward info.
 * On result 0, Update replaces the player's copy, recomputes the receivable count, and refreshes
 * the attendance popup and the lobby new tag.
 */
using UnityEngine;


public class alnoDex_Packet_ReceiveInGameTimeRewardAck : fcGameMessage
{
	byte				_result;
	InGameTimeRewardInfo		_in_game_time_reward_info;

	public alnoDex_Packet_ReceiveInGameTimeRewardAck()
	{
		_in_game_time_reward_info = new InGameTimeRewardInfo();
	}
	
	public override void SetData(byte[] pData)
	{
		fcPacket_ReceiveInGameTimeRewardAck info = new fcPacket_ReceiveInGameTimeRewardAck();
		info.ByteToPacket(pData);
		
		_result = info.result;
		_in_game_time_reward_info.Copy(info.in_game_time_reward_info);
	}
	
	public override bool Update()
	{
		if(0 == _result)
		{
			fcSingleton<fcPlayerInfo>.Instance.p_ingameTimeRewardInfo.Copy(_in_game_time_reward_info);
			fcSingleton<fcPlayerInfo>.Instance.p_ingameTimeRewardInfo._receptibleRewardCount = fcSingleton<fcPlayerInfo>.Instance.GetAbleReceiveIngameTimeRewardCount();

			// Unlike the in-game time reward info reply, this refresh is sent regardless of scene
			// or lock state.
			fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Lobby_Attendance, (int)fcUI_AttendancePopup.fcE_Sub_Type.IngameTimeRewardRefresh);
			fcSingleton<fcUIManager>.Instance.UpdateNewTag(fcE_UI_Type.Slide_Hero_Lobby, (int)fcE_SlideHeroLobbyMessage.NewTag);
		}
		else
		{
		}

		return false;
	}
}

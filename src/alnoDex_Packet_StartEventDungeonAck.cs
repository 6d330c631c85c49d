/*
 * Starts an event dungeon battle from the server's reply. SetData copies the result, stage, point,
 * play count and speed fields. On result 0, Update sets the battle speed, stores the play count
 * and points, sets the stage type and queues a battle loading message. Other results show an error
 * box.
 */
using System;
using UnityEngine;

public class alnoDex_Packet_StartEventDungeonAck : fcGameMessage 
{
	byte _result;
	bool _is_restart;
	ulong _event_no;
	ushort _stage_key;
	int _point;
	short _play_cnt;

	byte _battle_speed_type;

	public alnoDex_Packet_StartEventDungeonAck ()
	{
	}

	public override void SetData (byte[] pData)
	{
		var packet = new fcPacket_StartEventDungeonAck ();
		packet.ByteToPacket(pData);

		_result = packet.result;
		_is_restart = packet.is_restart;

		_stage_key = packet.stage_key;
		_point = packet.point;
		_event_no = packet.event_no;
		_play_cnt = packet.play_cnt;

		_battle_speed_type = packet.battle_speed_type;
	}
	public override bool Update ()
	{
		if (_result == 0)
		{
			fcSingleton<fcBattleManager>.Instance.SetBattleSpeedType ((BATTLE_SPEED_TYPE)_battle_speed_type, StageType.EventDungeon_Normal);

			if (fcSingleton<fcPlayerInfo>.Instance.p_currentEventDungeonInfo != null)
			{
				fcSingleton<fcPlayerInfo>.Instance.p_currentEventDungeonInfo._play_cnt = _play_cnt;
				fcSingleton<fcPlayerInfo>.Instance.p_currentEventDungeonInfo._point = _point;
			}

			// The battle UI is updated only when its instance exists, with an added amount of 0.
			fcSingleton<fcBattleManager>.Instance.battleResultInfo.SetEventDungeonPoint(_point);

			if (fcBattleUIManager.instance != null)
			{
				fcBattleUIManager.instance.SetEventDungeonPoint(_point, 0, false);
			}

			// The stage type comes from the stage data row for the reply's stage key.
			fcDataInfoStage stageInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoStage> (_stage_key, fcE_DATAINFO_TYPE.Stage);
			fcSingleton<fcBattleManager>.Instance.currentStageType = stageInfo._stageType;

			// The loading message is told whether the battle scene is already current.
			fcSingleton<fcGameMessageManager>.Instance.AddMessage (new alnoDex_BattleLoadingAck (_stage_key, fcE_GAME_SCENE_TYPE.BattleScene == fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType));
		}
		else
		{
			string strText = string.Empty;

			Callback<fcE_MESSAGEBOX_CONFIRM_TYPE> eventCallback = null;

			switch (_result)
			{
			case 100: strText = "SYSTEM_EVENTDUNGEON_ERR1"; break;
			case 101: strText = "SYSTEM_EVENTDUNGEON_ERR2"; break;
			case 102: strText = "SYSTEM_BATTLESTART_ERR4"; break;
			case 103: strText = "UI_Battle_Stamina_EventDungeon_NotEnough"; break;
			case 104: strText = "SYSTEM_EVENTDUNGEON_ERR3"; break;
			case 105: strText = "SYSTEM_BATTLESTART_ERR2"; break;

			// Code 106 builds its text here by filling {Value} with 100 and shows it directly,
			// returning before the shared message box below.
			case 106:
				strText = fcSingleton<fcGameText>.Instance.GetText("SYSTEM_BATTLESTART_ERR5", true);
				strText = strText.Replace ("{Value}", 100.ToString());
				fcSingleton<fcUIManager>.Instance.ShowMessageBox (strText, fcE_MESSAGEBOX_TYPE.OK, eventCallback);
				return false;

			// Unlisted codes fall back to the generic battle start error text.
			default:
				strText = "SYSTEM_BATTLESTART_ERR";
				break;
			}

			fcSingleton<fcUIManager>.Instance.ShowMessageBox (fcSingleton<fcGameText>.Instance.GetText (strText, true), fcE_MESSAGEBOX_TYPE.OK, null);
		}

		return false;
	}
}

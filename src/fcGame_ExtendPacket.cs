/*
 * Each class turns one server acknowledgement into client state in two phases. SetData decodes the
 * raw bytes through a matching fcPacket_ type's ByteToPacket and copies the fields it needs.
 * Update later applies them to shared singletons such as fcPlayerInfo, fcBattleManager and
 * fcStageManager, and posts refresh requests through fcUIManager. Several handlers write singleton
 * state inside SetData already, so that state changes at decode time, before Update runs and
 * regardless of the result code. The start acks for adventure, arena and buddy battles all succeed
 * by queuing an alnoDex_BattleLoadingAck, and every Update shown returns false.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Applies the client side of an admin command the server has confirmed. _param_value1 is only read
/// by the SetRegionPoint case.
/// </summary>
public class alnoDex_Packet_AdminCommandAck : fcGameMessage
{
	public byte _admin_command;
	public byte _result;
	public int _param_value1;

	public alnoDex_Packet_AdminCommandAck() : base()
	{

	}

	public override void SetData(byte[] pData)
	{
		fcPacket_AdminCommandAck packet = new fcPacket_AdminCommandAck();
		packet.ByteToPacket(pData);
		this._admin_command = packet.admin_command;
		this._result = packet.result;
		this._param_value1 = packet.param_value1;
	}

	public override bool Update()
	{
		// Any nonzero result skips every local change, and no message is shown to the player.
		if (_result != 0)
		{
			return false;
		}

		// A command value with no case here passes through with no effect.
		switch ((ADMIN_COMMAND)_admin_command)
		{
			case ADMIN_COMMAND.DeleteAllHero:
				// The hero dictionary is cleared in any scene, but the hero and company panels are
				// only asked to refresh when the main scene is loaded.
				fcSingleton<fcPlayerInfo>.Instance.dicHeroList.Clear();

				if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.MainScene)
				{
					fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Hero_List, (int)fcUI_HeroSettingPanel.fcE_Sub_Type.Refresh);
					fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Npc_Panel, (int)fcUI_CompanyPanel.fcE_Sub_Type.Refresh);
				}
				break;
			case ADMIN_COMMAND.DeletePlayer:
				fcSingleton<fcGameManager>.Instance.ChangeScene(fcE_GAME_SCENE_TYPE.LoginScene);
				break;
			case ADMIN_COMMAND.DeleteAllItem:
				// As with heroes, the item dictionary is emptied unconditionally and only the main
				// scene's inventory panel is refreshed.
				fcSingleton<fcPlayerInfo>.Instance.dicItemList.Clear();

				if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.MainScene)
				{
					fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Hero_InvenMaterial, (int)fcUI_InventoryPanel.fcE_Sub_Type.Refresh);
				}
				break;
			case ADMIN_COMMAND.ResetCoolTime:
				// Only characters with isOurTeam set get their skill cooldowns reset; enemy
				// characters keep theirs.
				foreach (fcCharacter find1 in fcSingleton<fcBattleManager>.Instance.p_character_list.Values)
				{
					if (find1.isOurTeam == false)
						continue;

					find1.ResetUsedSkillCoolTimeInfo();
				}
				break;
			case ADMIN_COMMAND.SetRegionPoint:
				{
					// The reward is looked up with a fixed first argument of 1 and the command's
					// parameter. When no entry is found, the minimap is not refreshed.
					RegionRewardInfo info = fcSingleton<fcPlayerInfo>.Instance.GetRegionReward(1, this._param_value1);

					if (info != null)
					{
						info.Copy(info);
						fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Mission_Minimap, (int)fcUI_Battle_Mission.fcE_Sub_Type.UpdateRegionReward);
					}
				}
				break;
			case ADMIN_COMMAND.DeleteAllQuest:
				fcSingleton<fcPlayerInfo>.Instance.ClearQuest();
				break;
			case ADMIN_COMMAND.Minimap:
				fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Mission_Minimap, (int)fcUI_Battle_Mission.fcE_Sub_Type.UpdateAll);
				break;
		}

		return false;
	}
}

/// <summary>
/// Has no payload: SetData ignores the bytes, and Update changes nothing.
/// </summary>
public class alnoDex_Packet_AuthorizeReq : fcGameMessage
{
	public alnoDex_Packet_AuthorizeReq() : base()
	{

	}

	public override void SetData(byte[] pData)
	{

	}

	public override bool Update()
	{
		return false;
	}
};

public class alnoDex_Packet_StartAdventureAck : fcGameMessage
{
	byte _result;
	int _stage_key;
	int _current_wave_index;
	byte _battle_speed_type;

	public alnoDex_Packet_StartAdventureAck()
		: base()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_StartAdventureAck packet = new fcPacket_StartAdventureAck();
		packet.ByteToPacket(pData);

		_result = packet._result;
		_stage_key = packet._stage_key;
		_current_wave_index = packet._current_wave_index;
		_battle_speed_type = packet._battle_speed_type;
	}

	public override bool Update()
	{
		// On success, the wave index and battle speed are applied before the loading message is
		// queued. Its second argument is true when the client is already in BattleScene.
		if (_result == 0)
		{
			fcSingleton<fcStageManager>.Instance.SetWave(_current_wave_index);
			fcSingleton<fcBattleManager>.Instance.SetBattleSpeedType((BATTLE_SPEED_TYPE)_battle_speed_type, StageType.Adventure);

			fcSingleton<fcGameMessageManager>.Instance.AddMessage(new alnoDex_BattleLoadingAck(_stage_key, fcE_GAME_SCENE_TYPE.BattleScene == fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType));
		}
		else
		{
			// textKey stays empty for code 102, which instead has the stage info popup show its
			// jewel inventory message, so no message box appears for it. Code 110 does both: it
			// shows the preset text and asks the popup to refresh presets with argument 1. For
			// example, code 105 falls to the default key.
			string textKey = string.Empty;
			switch (_result)
			{
				case 100:
					textKey = "SYSTEM_BATTLESTART_ERR1";
					break;
				case 101:
					textKey = "SYSTEM_BATTLESTART_ERR2";
					break;
				case 102:
					fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Common_AdventureStageInfo, (int)fcUI_StageInfoPopupBase.fcE_Sub_Type.ShowNotEnoughJewelInventoryMessage);
					break;
				case 110:
					textKey = "PlayerTalentPopup_NotUsablePreset";

					fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Common_AdventureStageInfo, (int)fcUI_StageInfoPopupBase.fcE_Sub_Type.RefreshPreset, 1);
					break;
				default :
					textKey = "SYSTEM_BATTLESTART_ERR";
					break;
			}

			// Comparing with string.Empty is what lets the 102 case skip the message box.
			if (textKey != string.Empty)
			{
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText(textKey), fcE_MESSAGEBOX_TYPE.OK);
			}

			// 일일 던전의 경우 StartRepeat에서 시작 패킷을 보내기 때문에, 입장 실패하면 도전을 취소한다.
			if (fcSingleton<fcPlayerInfo>.Instance._repeat_battle_info != null &&
				fcSingleton<fcPlayerInfo>.Instance._repeat_battle_info._repeat_battle_type != (byte)REPEATE_BATTLE_TYPE.None)
			{
				// This cancel request is sent after any failure code, whenever a repeat battle
				// type other than None is active. It passes None, 0 and the currently selected
				// stage key.
				fcSingleton<fcNetManager>.Instance.m_packetHandler_Battle.RepeatBattleReq(REPEATE_BATTLE_TYPE.None,
																						0,
																						fcSingleton<fcBattleManager>.Instance.SelectStageKey);
			}
		}

		return false;
	}
};

public class alnoDex_Packet_FinishAdventureAck : fcGameMessage
{
	BattleResult _finish_result;

	public alnoDex_Packet_FinishAdventureAck()
		: base()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_FinishAdventureAck packet = new fcPacket_FinishAdventureAck();
		packet.ByteToPacket(pData);

		_finish_result = (BattleResult)packet._finish_result;
	}

	public override bool Update()
	{
		// The result is stored before the final slow-motion step starts. The isReConnect flag that
		// ContinueAdventureAck sets is cleared here once the battle finishes.
		fcSingleton<fcBattleManager>.Instance.battleResult = _finish_result;
		fcSingleton<fcBattleManager>.Instance.SetBattleStep_FinalSlowMotion();
		fcSingleton<fcBattleManager>.Instance.isReConnect = false;
		return false;
	}
};

public class alnoDex_Packet_ContinueAdventureAck : fcGameMessage
{
	byte _result;
	int _stage_key;

	public alnoDex_Packet_ContinueAdventureAck()
		: base()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_ContinueAdventureAck packet = new fcPacket_ContinueAdventureAck();
		packet.ByteToPacket(pData);

		_result = packet._result;
		_stage_key = packet._stage_key;
	}

	public override bool Update()
	{
		// A nonzero result is ignored here; the battle state is left as it was.
		if (_result == 0)
		{
			// Marks the battle as resumed. The flag stays set until FinishAdventureAck clears it.
			fcSingleton<fcBattleManager>.Instance.isReConnect = true;

			fcSingleton<fcBattleManager>.Instance.Clear();
			fcSingleton<fcBattleManager>.Instance.SetSelectStageKey(_stage_key);

			// After the stage key is selected, the stage is switched to the same key, and the
			// result music is replaced by the stage sound.
			fcSingleton<fcStageManager>.Instance.ChangeStage(_stage_key);
			fcSingleton<fcStageManager>.Instance.StopBattleResultBGM();
			fcSingleton<fcStageManager>.Instance.PlayStageSound();
		}
		else
		{
		}

		return false;
	}
};

public class alnoDex_Packet_SetAdventureDeckInfoAck : fcGameMessage
{
	byte result;

	public alnoDex_Packet_SetAdventureDeckInfoAck()
		: base()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_SetAdventureDeckInfoAck packet = new fcPacket_SetAdventureDeckInfoAck();
		packet.ByteToPacket(pData);

		result = packet.result;
	}

	public override bool Update()
	{
		// Both outcomes target the adventure deck. Success asks the hero list to keep the edited
		// deck (SetRestoreDeck); failure asks it to roll the deck back (RestoreDeck).
		if (result == 0)
		{
			fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Hero_List, (int)fcUI_HeroSettingPanel.fcE_Sub_Type.SetRestoreDeck, (int)HeroDeckType.Adventure);
		}
		else
		{
			fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Hero_List, (int)fcUI_HeroSettingPanel.fcE_Sub_Type.RestoreDeck, (int)HeroDeckType.Adventure);
		}

		return false;
	}
};

public class alnoDex_Packet_GetAdventureDeckInfoAck : fcGameMessage
{
	/// <summary>
	/// Holds exactly 10 deck slots. SetData copies indices 0 to 9, so the packet's list must have
	/// at least 10 entries.
	/// </summary>
	ulong[] hero_no_list = new ulong[10];

	public alnoDex_Packet_GetAdventureDeckInfoAck()
		: base()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_GetAdventureDeckInfoAck packet = new fcPacket_GetAdventureDeckInfoAck();
		packet.ByteToPacket(pData);

		for (int indexSlot = 0; indexSlot < 10; ++indexSlot)
		{
			hero_no_list[indexSlot] = packet.hero_no_list[indexSlot];
		}
	}

	public override bool Update()
	{
		fcSingleton<fcPlayerInfo>.Instance.SetAdventureDeck(hero_no_list);

		return false;
	}
}

public class alnoDex_Packet_GetAdventureInfoListAck : fcGameMessage
{
	/// <summary>
	/// Sized for 7 entries. SetData copies exactly 7, so the packet must supply at least that many.
	/// </summary>
	public AdventureInfo[] adventure_info = new AdventureInfo[7];

	public alnoDex_Packet_GetAdventureInfoListAck() : base()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_GetAdventureInfoListAck packet = new fcPacket_GetAdventureInfoListAck();
		packet.ByteToPacket(pData);

		for (int i = 0; i < 7; ++i)
		{
			adventure_info[i] = packet.adventure_info[i];
		}
	}

	public override bool Update()
	{
		int _select_continent = fcSingleton<fcBattleManager>.Instance.p_select_continent;

		// The player's list is rebuilt from scratch. An entry is kept only if its _region appears
		// in lstAdventureRegionImg; FindIndex returns -1 when no image entry matches. For example,
		// if 2 of the 7 regions have no image entry, the list ends with 5 items.
		fcSingleton<fcPlayerInfo>.Instance._adventure_info_list.Clear();

		for (int i = 0; i < adventure_info.Length; i++)
		{
			if (fcSingleton<fcDataManager>.Instance._other_data.lstAdventureRegionImg.FindIndex(item => item.region == adventure_info[i]._region) > -1)
			{
				fcSingleton<fcPlayerInfo>.Instance._adventure_info_list.Add(adventure_info[i]);
			}
		}

		return false;
	}
};

public class alnoDex_Packet_SetAdventureInfoAck : fcGameMessage
{
	public byte result;
	/// <summary>
	/// Owned by the message. On success it may be added to the player's list as this very object.
	/// </summary>
	public AdventureInfo adventure_info = new AdventureInfo();

	public alnoDex_Packet_SetAdventureInfoAck() : base()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_SetAdventureInfoAck packet = new fcPacket_SetAdventureInfoAck();
		packet.ByteToPacket(pData);

		result = packet.result;
		adventure_info.Copy(packet.adventure_info);
	}

	public override bool Update()
	{
		if (result == 0)
		{
			// Matching is by _region. An existing entry is updated in place with Copy; otherwise
			// this message's own object is appended, so the list never holds two entries for one
			// region from this path.
			AdventureInfo _adventure_info = fcSingleton<fcPlayerInfo>.Instance._adventure_info_list.Find(item => item._region == adventure_info._region);

			if (_adventure_info != null)
			{
				_adventure_info.Copy(adventure_info);
			}
			else
			{
				fcSingleton<fcPlayerInfo>.Instance._adventure_info_list.Add(adventure_info);
			}
		}
		else
		{

		}

		return false;
	}
}

#region 아레나 관련

public class alnoDex_Packet_GetArenaRewardInfoAck : fcGameMessage
{
	public bool _is_down_ranking = false;
	public int _ranking = 0;

	public alnoDex_Packet_GetArenaRewardInfoAck() : base()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_GetArenaRewardInfoAck packet = new fcPacket_GetArenaRewardInfoAck();
		packet.ByteToPacket(pData);

		// Any nonzero byte counts as a ranking drop.
		_is_down_ranking = packet._is_down_ranking > 0;
		_ranking = (int)packet._ranking;

		// The ranking and reward carat are stored at decode time, in any scene; Update only drives
		// the UI.
		fcSingleton<fcPlayerInfo>.Instance.SetArenaInfos(_ranking, (int)packet._reward_carat);
	}

	public override bool Update()
	{
		if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.MainScene)
		{
			// 아레나 랭킹 갱신
			fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Mission_Arena, (byte)fcE_ArenaPanelMsg.UpdateArenaRanking);

			// 랭킹 하락시에만...
			if (_is_down_ranking == true)
			{
				// The ranking-down popup receives the current ranking as its argument and opens
				// only when the drop flag is set.
				fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Arena_RankingDown, _ranking, fcE_Canvas_SortOrder.Popup);
			}
		}

		return false;
	}

}; // alnoDex_Packet_GetArenaRewardInfoAck

public class alnoDex_Packet_GetArenaAttackEnemyListAck : fcGameMessage
{
	public alnoDex_Packet_GetArenaAttackEnemyListAck() : base()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_GetArenaAttackEnemyListAck packet = new fcPacket_GetArenaAttackEnemyListAck();
		packet.ByteToPacket(pData);

		// Each enemy entry is stamped with its position before being stored; for example, the
		// third entry gets _index 2. The byte cast would wrap past 255.
		for (int i = 0; i < packet._rank_info.Length; i++)
		{
			packet._rank_info[i]._index = (byte)i;
		}
		fcSingleton<fcPlayerInfo>.Instance.SetArenaEnemies(packet._rank_info);
	}

	public override bool Update()
	{
		if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.MainScene)
		{
			fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Mission_Arena_List, (int)fcUI_Battle_ArenaPopup.fcE_Sub_Type.UpdateBattleScrollList);
		}

		return false;
	}

}; // alnoDex_Packet_GetArenaAttackEnemyListAck

public class alnoDex_Packet_ChangeArenaEnemyAck : fcGameMessage
{
	public alnoDex_Packet_ChangeArenaEnemyAck() : base()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_ChangeArenaEnemyAck packet = new fcPacket_ChangeArenaEnemyAck();
		packet.ByteToPacket(pData);
		// The new enemy replaces the slot given by the packet's _enemy_deck_index, and this
		// happens in SetData, before Update.
		fcSingleton<fcPlayerInfo>.Instance.SetArenaToAttackEnemy((int)packet._enemy_deck_index, packet._rank_info);
	}

	public override bool Update()
	{
		if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.MainScene)
		{			
			fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Mission_Arena, (byte)fcE_ArenaPanelMsg.Update);
		}

		return false;
	}

}; // alnoDex_Packet_ChangeArenaEnemyAck

public class alnoDex_Packet_GetArenaAttackEnemyInfoAck : fcGameMessage
{
	byte result;

	ulong enemy_player_no;
	uint enemy_deck_score;
	int deckIndex;
	byte enemy_is_playing_battle; // 해당 덱을 가진 유저가 전투중이면 1, 아니면 0

	/// <summary>
	/// Filled by Copy in SetData. On success, a clone of it is what the player cache keeps.
	/// </summary>
	ArenaEnemyDeck arena_enemy_deck = new ArenaEnemyDeck();

	public alnoDex_Packet_GetArenaAttackEnemyInfoAck() : base()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_GetArenaAttackEnemyInfoAck packet = new fcPacket_GetArenaAttackEnemyInfoAck();
		packet.ByteToPacket(pData);

		result = packet.result;

		enemy_player_no = packet.enemy_player_no;
		enemy_deck_score = packet.enemy_deck_score;
		deckIndex = packet.enemy_deck_index;
		enemy_is_playing_battle = packet.enemy_is_playing_battle;

		arena_enemy_deck.Copy(packet._arena_enemy_deck);
	}

	public override bool Update()
	{
		// The arena list popup is looked up once. Both the success and failure branches use
		// whether it exists and is active.
		fcUI_Battle_ArenaPopup ui = fcSingleton<fcUIManager>.Instance.GetUI<fcUI_Battle_ArenaPopup>(fcE_UI_Type.Popup_Mission_Arena_List);

		if (result == 0)
		{
			// On success the battle manager always receives the enemy deck. The per-slot cache in
			// arenaBattleInfo is only written while the arena list popup is active, and deckIndex
			// indexes its arrays directly.
			fcSingleton<fcBattleManager>.Instance.SetArenaEnemyDeck(arena_enemy_deck._enemy_rank, arena_enemy_deck._enemy_info);

			if (ui != null && ui.IsActiveSelf == true)
			{
				fcSingleton<fcPlayerInfo>.Instance.arenaBattleInfo._arenaEnemyScores[deckIndex] = new ArenaEnemyScoreInfo(enemy_player_no, enemy_deck_score, deckIndex);
				// A clone is stored, so the cached detail is a separate object from this message's
				// deck. Its player number is then set from the packet.
				fcSingleton<fcPlayerInfo>.Instance.arenaBattleInfo._arenaEnemyDetails[deckIndex] = (ArenaEnemyDeck)arena_enemy_deck.Clone();
				fcSingleton<fcPlayerInfo>.Instance.arenaBattleInfo._arenaEnemyDetails[deckIndex]._enemy_player_no = enemy_player_no;
				fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Mission_Arena_List, (int)fcUI_Battle_ArenaPopup.fcE_Sub_Type.UpdateBattleScrollItem, (object)enemy_player_no, deckIndex);
			}
		}
		else
		{
			if (result == 1) // 이미 전투중인 상대입니다.
			{
				// {Value} in the localized text is replaced with the selected enemy's nickname,
				// converted through fcNetManager.ConvertString.
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_Friendly_Arena_Fail1").Replace("{Value}", fcNetManager.ConvertString(fcSingleton<fcBattleManager>.Instance.selectedArenaEnemy._nick_name)), fcE_MESSAGEBOX_TYPE.OK);
			}
			else
			{
			}

			// Runs for every failure code, including 1. It closes the waiting indicator that is
			// keyed on the buddy start ack type.
			if (ui == null || ui.IsActiveSelf == false)
			{
				// 상대방 정보 조회시 다음 아레나에 입장하면 발생하는 이유로 체크해줌.
				fcUI_WaitingMessageManager.instance.Close(fcPacketType.Packet_StartBattleBuddyAck);
			}
		}

		return false;
	}

}; // alnoDex_Packet_GetArenaAttackEnemyInfoAck

public class alnoDex_Packet_StartArenaAck : fcGameMessage
{
	public byte result;
	public UInt16 stage_key;
	public float player_spawn_wait_time_sec;
	public float enemy_spawn_wait_time_sec;
	public byte battle_speed_type;

	public alnoDex_Packet_StartArenaAck() : base()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_StartArenaAck packet = new fcPacket_StartArenaAck();
		packet.ByteToPacket(pData);

		result = packet.result;
		stage_key = packet.stage_key;
		battle_speed_type = packet.battle_speed_type;

		// The spawn waits are written in SetData, whatever the result, and the reconnect spawn
		// index is reset to 0 so a new battle starts from the first spawn.
		fcSingleton<fcPlayerInfo>.Instance.arenaBattleInfo._arenaPlayerSpawnWaitSeconds = packet.player_spawn_wait_time_sec;
		fcSingleton<fcPlayerInfo>.Instance.arenaBattleInfo._arenaEnemySpawnWaitSeconds = packet.enemy_spawn_wait_time_sec;
		fcSingleton<fcPlayerInfo>.Instance.arenaBattleInfo._arenaReconnect_SpawnIndex = 0;
	}

	public override bool Update()
	{
		if (result == 0)
		{
			// The speed type is tagged as an arena stage before the loading message is queued, the
			// same order the adventure start uses.
			fcSingleton<fcBattleManager>.Instance.SetBattleSpeedType((BATTLE_SPEED_TYPE)battle_speed_type, StageType.Arena);

			fcSingleton<fcGameMessageManager>.Instance.AddMessage(new alnoDex_BattleLoadingAck(stage_key, fcE_GAME_SCENE_TYPE.BattleScene == fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType));
		}
		else if (result == 1) // 해당 유저가 전투 중입니다.
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_Battle_Arena_StartFailed_EnemyFighting"), fcE_MESSAGEBOX_TYPE.OK);
		}
		else if (result == 2) // 적의 덱이 변경 되었습니다.
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_Battle_Arena_StartFailed_EnemyDeckChanged"), fcE_MESSAGEBOX_TYPE.OK);
		}
		else if (result == 100) // 기력이 없거나. 기력 확인 요청을 하지 않은 상태.
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_Battle_Arena_StartFailed_NoStamina"), fcE_MESSAGEBOX_TYPE.OK);
		}
		else if (result == 101) // 흐름 오류.
		{
			// Code 101 reuses the generic battle-start error key rather than an arena-specific
			// one.
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("SYSTEM_BATTLESTART_ERR2"), fcE_MESSAGEBOX_TYPE.OK);
		}
		else
		{
			// Unlisted codes append the number to the generic failure text; for example, result 7
			// shows the text followed by "(7)".
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_Battle_Arena_StartFailed") + "(" + ((int)result).ToString() + ")", fcE_MESSAGEBOX_TYPE.OK);
		}

		return false;
	}
}; // alnoDex_Packet_StartArenaAck

public class alnoDex_Packet_ArenaRankSwapAck : fcGameMessage
{
	public alnoDex_Packet_ArenaRankSwapAck() : base()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_ArenaRankSwapAck packet = new fcPacket_ArenaRankSwapAck();
		packet.ByteToPacket(pData);

		// The before and after ranks go into the battle result info during decoding, so Update has
		// nothing left to do.
		fcSingleton<fcBattleManager>.Instance.battleResultInfo.SetArenaRank(packet.before_rank, packet.after_rank);
	}

	public override bool Update()
	{
		return false;
	}

}; // alnoDex_Packet_ArenaRankSwapAck

public class alnoDex_Packet_ReceiveArenaRewardAck : fcGameMessage
{
	byte result;
	uint result_reward_carat;

	public alnoDex_Packet_ReceiveArenaRewardAck() : base()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_ReceiveArenaRewardAck packet = new fcPacket_ReceiveArenaRewardAck();
		packet.ByteToPacket(pData);

		result = packet.result;
		// The carat total is read only on success; otherwise the field keeps its default of 0.
		if (result == 0)
		{
			result_reward_carat = packet.result_reward_carat;
		}
	}

	public override bool Update()
	{
		if (result == 0)
		{
			long _before_carat = fcSingleton<fcPlayerInfo>.Instance.CurrentCarat;
			// The amount gained is the new total minus the previously known p_reward_carat. For
			// example, 300 before and 450 reported gives 150. The subtraction is unsigned, so a
			// smaller new total wraps; in the default unchecked context, 100 minus 150 becomes -50
			// after the int cast.
			int _new_carat = (int)(result_reward_carat - fcSingleton<fcPlayerInfo>.Instance.p_reward_carat);

			fcSingleton<fcPlayerInfo>.Instance.p_reward_carat = result_reward_carat;
			// The stored total is updated before the panel is notified, and the pending reward
			// carat is zeroed because it has now been received.
			fcSingleton<fcPlayerInfo>.Instance.arenaBasicInfo._arenaRewardCarat = 0;

			fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Mission_Arena, (byte)fcE_ArenaPanelMsg.Get_ArenaReward, _new_carat);
		}
		else
		{

		}

		return false;
	}

}; // alnoDex_Packet_ReceiveArenaRewardAck

public class alnoDex_Packet_GetArenaHistoryAck : fcGameMessage
{
	public alnoDex_Packet_GetArenaHistoryAck() : base()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_GetArenaHistoryAck packet = new fcPacket_GetArenaHistoryAck();
		packet.ByteToPacket(pData);

		// The history list is stored at decode time, in any scene. Update only refreshes the popup
		// when the main scene is loaded.
		fcSingleton<fcPlayerInfo>.Instance.SetArenaHistoryList(packet.arena_enemy_history_info);
	}

	public override bool Update()
	{
		if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.MainScene)
		{
			fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Mission_Arena_List, (int)fcUI_Battle_ArenaPopup.fcE_Sub_Type.UpdateHistoryScrollList);
		}

		return false;
	}

}; // alnoDex_Packet_GetArenaHistoryAck

public class alnoDex_Packet_GetArenaEnemyRankInfoAck : fcGameMessage
{
	ArenaEnemyRankInfo _enemyRankInfo;
	ArenaEnemyDeck _arenaEnemyDeck;

	public alnoDex_Packet_GetArenaEnemyRankInfoAck(): base()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_GetArenaEnemyRankInfoAck packet = new fcPacket_GetArenaEnemyRankInfoAck();
		packet.ByteToPacket(pData);

		// 배틀 입장 전에 최신 정보로 갱신하기 위해.
		int findIndex = fcSingleton<fcPlayerInfo>.Instance.arenaBattleInfo._selectedArrayIndex;
		// The slot comes from the player's currently selected index, not from the packet, so the
		// refreshed enemy overwrites whichever entry is selected.
		fcSingleton<fcPlayerInfo>.Instance.SetArenaToAttackEnemy(findIndex, packet.arena_enemy_rank_info);

		_enemyRankInfo = packet.arena_enemy_rank_info;
		_arenaEnemyDeck = packet.arena_enemy_deck;
	}

	public override bool Update()
	{
		// Both values come from SetData, which must run first. Until it does, both fields are null
		// and the deck access would fail.
		fcSingleton<fcBattleManager>.Instance.SetArenaEnemyRankInfo(_enemyRankInfo);

		fcSingleton<fcBattleManager>.Instance.SetArenaEnemyDeck(_arenaEnemyDeck._enemy_rank, _arenaEnemyDeck._enemy_info);

		return false;
	}
};

#endregion

#region 덱 "아레나 디펜스" 관련

public class alnoDex_Packet_SetArenaDeckInfoAck : fcGameMessage
{
	byte result;

	public alnoDex_Packet_SetArenaDeckInfoAck()
		: base()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_SetArenaDeckInfoAck packet = new fcPacket_SetArenaDeckInfoAck();
		packet.ByteToPacket(pData);

		result = packet.result;
	}

	public override bool Update()
	{
		if (result == 0)
		{
			// Same pattern as the adventure deck, with the deck type argument set to Arena.
			fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Hero_List, (int)fcUI_HeroSettingPanel.fcE_Sub_Type.SetRestoreDeck, (int)HeroDeckType.Arena);
		}
		else
		{
			fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Hero_List, (int)fcUI_HeroSettingPanel.fcE_Sub_Type.RestoreDeck, (int)HeroDeckType.Arena);
		}

		return false;
	}

}; // alnoDex_Packet_SetArenaDeckInfoAck

public class alnoDex_Packet_GetArenaDeckInfoAck : fcGameMessage
{
	/// <summary>
	/// Fixed at 10 slots, copied one by one from the packet in SetData.
	/// </summary>
	ulong[] hero_no_list = new ulong[10];

	public alnoDex_Packet_GetArenaDeckInfoAck()
		: base()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_GetArenaDeckInfoAck packet = new fcPacket_GetArenaDeckInfoAck();
		packet.ByteToPacket(pData);

		for (int indexSlot = 0; indexSlot < 10; ++indexSlot)
		{
			hero_no_list[indexSlot] = packet.hero_no_list[indexSlot];
		}
	}

	public override bool Update()
	{
		fcSingleton<fcPlayerInfo>.Instance.SetArenaHeroDeck(hero_no_list);

		return false;
	}

}; // alnoDex_Packet_GetArenaDeckInfoAck

public class alnoDex_Packet_SetArenaPointAck : fcGameMessage
{
	short arena_point;

	public alnoDex_Packet_SetArenaPointAck() : base()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_SetArenaPointAck packet = new fcPacket_SetArenaPointAck();
		packet.ByteToPacket(pData);

		arena_point = packet.arena_point;
	}

	public override bool Update()
	{
		// The point value is stored in any scene. The main scene refreshes the arena panel with
		// the stored value, and the battle scene updates the result UI only when its instance
		// exists.
		fcSingleton<fcPlayerInfo>.Instance.arenaBasicInfo._arenaRewardPoint = arena_point;

		if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.MainScene)
		{
			fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Mission_Arena, (byte)fcE_ArenaPanelMsg.Set_ArenaPoint, fcSingleton<fcPlayerInfo>.Instance.arenaBasicInfo._arenaRewardPoint);
		}
		else if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.BattleScene)
		{
			if (fcBattleUI_Result.instance != null)
			{
				fcBattleUI_Result.instance.UpdateArenaRewardPoint(arena_point);
			}
		}

		return false;
	}

}; // alnoDex_Packet_SetArenaPointAck

#endregion

public class alnoDex_Packet_StartBattleBuddyAck : fcGameMessage
{
	byte result;
	UInt16 stage_key;
	byte battle_speed_type;

	public alnoDex_Packet_StartBattleBuddyAck() : base()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_StartBattleBuddyAck packet = new fcPacket_StartBattleBuddyAck();
		packet.ByteToPacket(pData);

		result = packet.result;
		stage_key = packet.stage_key;
		battle_speed_type = packet.battle_speed_type;

		// As with the arena start, spawn waits and the reconnect spawn index are set in SetData,
		// whatever the result.
		fcSingleton<fcPlayerInfo>.Instance.arenaBattleInfo._arenaPlayerSpawnWaitSeconds = packet.player_spawn_wait_time_sec;
		fcSingleton<fcPlayerInfo>.Instance.arenaBattleInfo._arenaEnemySpawnWaitSeconds = packet.enemy_spawn_wait_time_sec;
		fcSingleton<fcPlayerInfo>.Instance.arenaBattleInfo._arenaReconnect_SpawnIndex = 0;
	}

	public override bool Update()
	{
		if (result == 0)
		{
			// The speed type is tagged as a buddy stage before the loading message is queued.
			fcSingleton<fcBattleManager>.Instance.SetBattleSpeedType((BATTLE_SPEED_TYPE)battle_speed_type, StageType.Buddy);

			fcSingleton<fcGameMessageManager>.Instance.AddMessage(new alnoDex_BattleLoadingAck(stage_key, fcE_GAME_SCENE_TYPE.BattleScene == fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType));
		}
		else
		{
			// Failures show the class name and the raw code rather than localized text; for
			// example, code 3 shows "alnoDex_Packet_StartBattleBuddyAck (3)".
			fcSingleton<fcUIManager>.Instance.ShowMessageBox("alnoDex_Packet_StartBattleBuddyAck (" + ((int)result).ToString() + ")", fcE_MESSAGEBOX_TYPE.OK);
		}

		return false;
	}
};

public class alnoDex_Packet_LoginAck : fcGameMessage
{
	byte _result;
	/// <summary>
	/// Filled in SetData from up to 5 player slots. Update copies it into the game server info on
	/// success.
	/// </summary>
	public List<LoginPlayerInfo> _login_player_info_list = new List<LoginPlayerInfo>();

	public alnoDex_Packet_LoginAck() : base()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_LoginAck packet = new fcPacket_LoginAck();
		packet.ByteToPacket(pData);

		_result = packet.result;

		// Exactly 5 slots are read. Null slots and slots whose _player_no is 0 are skipped, and
		// entries are appended without clearing the list first.
		for (int i = 0; i < 5; ++i)
		{
			if (packet.login_player_info[i] != null && packet.login_player_info[i]._player_no > 0)
			{
				_login_player_info_list.Add (packet.login_player_info [i]);
			}
		}
	}

	public override bool Update()
	{
		// Result values without a case leave the login state untouched.
		switch ((LOGIN_ACK_TYPE)_result)
		{
			case LOGIN_ACK_TYPE.SECCESS:
				{
					// The login step moves on to player checking. The stored list is cleared and
					// the selected player number reset to 0 before the new list is copied in, so
					// no selection carries over.
					fcGameManager.loginStep = fcGameManager.LoginStep.CheckPlayer;

					fcSingleton<fcPlayerInfo>.Instance.p_game_server_info._lstLoginPlayerInfo.Clear ();
					fcSingleton<fcPlayerInfo>.Instance.p_game_server_info._select_player_no = 0;

					for (int i = 0; i < _login_player_info_list.Count; i++) 
					{
						fcSingleton<fcPlayerInfo>.Instance.p_game_server_info._lstLoginPlayerInfo.Add (_login_player_info_list [i]);
					}
				}
				break;

			case LOGIN_ACK_TYPE.FAIL_AUTH:
				{
					fcE_MESSAGEBOX_TYPE e_message_box_type = fcE_MESSAGEBOX_TYPE.OK;
					// The callback quits the game whatever confirm type is returned, because the
					// box only offers OK.
					fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox(fcSingleton<fcGameText>.Instance.GetText("SYSTEM_LoginError_FailAuth"), e_message_box_type, new Callback<fcE_MESSAGEBOX_CONFIRM_TYPE>((fcE_MESSAGEBOX_CONFIRM_TYPE type) =>
					{
						fcSingleton<fcGameManager>.Instance.Quit();
					}));
				}
				break;

			case LOGIN_ACK_TYPE.LIMITED_CREATE_PLAYER:
				{
					// The connection is closed, and the waiting indicator is dismissed if one
					// exists, before the error box is shown.
					fcSingleton<fcNetManager>.Instance.NetClose();

					if (fcUI_WaitingMessageManager.instance != null)
					{
						fcUI_WaitingMessageManager.instance.Close();
					}

					// 최대 플레이어 생성 가능 횟수만큼 다 만들면 관련 에러 처리.
					fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox(fcSingleton<fcGameText>.Instance.GetText("SYSTEM_LoginError_LimitedCreate"), fcE_MESSAGEBOX_TYPE.OK);
				}
				break;

			case LOGIN_ACK_TYPE.LOAD_FAIL_PLAYER_LIST:
				{
					// Same shutdown as the limited-create case, but no message box is shown.
					fcSingleton<fcNetManager>.Instance.NetClose();

					if (fcUI_WaitingMessageManager.instance != null)
					{
						fcUI_WaitingMessageManager.instance.Close();
					}
				}
				break;
		}

		return false;
	}

} // alnoDex_Packet_LoginAck

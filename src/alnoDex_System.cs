/// <summary>
/// Handles the deck, wave and player level packets. The deck handlers report the server's deck-set
/// result to the hero list UI, store five hero deck lists, and map stage types to deck slot
/// indices. The wave handler advances the stage and chooses the next battle state. The level
/// handlers overwrite the player's level and experience, and the level and exp handler takes its UI
/// animation and reward-popup deltas from the values held before the overwrite. The deck slot
/// handler applies its data while parsing, unlike the others, which apply theirs in Update.
/// </summary>
public class alnoDex_Packet_SetHeroDeckAck : fcGameMessage{

	byte	_result;	// 0 : success
						// 1 : fail
	int		_hero_deck_index;


	public override void	SetData( byte[] pData )
	{
		fcPacket_SetHeroDeckAck ack = new fcPacket_SetHeroDeckAck();
		ack.ByteToPacket( pData );
		_result = ack.result;
		_hero_deck_index = ack.hero_deck_type;
	}
	
	
	public override	bool	Update()
	{
		//result 가 0 이면 성공, 1이면 실패
		if( _result == 0 )
		{
			// Both branches pass the deck index so the list UI can tell which deck the reply is
			// about.
			fcUIManager.SendUIMessage( fcE_UI_Type.Slide_Hero_List, (int)fcE_UIS_MSG_Hero_List.CompleteSetHeroDeckToServer, _hero_deck_index );
		}
		else
		{
			fcUIManager.SendUIMessage( fcE_UI_Type.Slide_Hero_List, (int)fcE_UIS_MSG_Hero_List.FailSetHeroDeckToServer, _hero_deck_index );
			// 서버 에러
		}
		// In the main scene the NPC panel is refreshed whatever the result was.
		if( fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.MainScene )
			fcUIManager.SendUIMessage( fcE_UI_Type.Slide_Npc_Panel, (int)fcE_UI_MSG_Npc_Panel.RefreshByServer );
		return false;
	}
}


public class alnoDex_Packet_GetHeroDeckListAck : fcGameMessage
{
	/// <summary>
	/// Five deck lists: SetData copies exactly five entries from the packet, and Update passes each
	/// one to SetHeroDeck with its position as the deck index.
	/// </summary>
	public ulong[][]	hero_no_list = new ulong[5][];



	public override void	SetData( byte[] pData )
	{
		fcPacket_GetHeroDeckListAck ack = new fcPacket_GetHeroDeckListAck();
		ack.ByteToPacket( pData );
		for( int i=0; i<hero_no_list.Length; ++i )
		{
			hero_no_list[i] = ack.hero_no_list[i];
		}
	}
	
	
	public override	bool	Update()
	{
		for( int i=0; i<hero_no_list.Length; ++i )
		{
			fcSingleton<fcPlayerInfo>.Instance.SetHeroDeck( i, hero_no_list[i] );
		}
		return false;
	}
}


public class alnoDex_Packet_GetPlayerDeckSlotInfoListAck : fcGameMessage
{
	PlayerDeckSlotInfo[]	_playerDeckSlotInfo = new PlayerDeckSlotInfo[15];


	public alnoDex_Packet_GetPlayerDeckSlotInfoListAck()
	{
		for( int i=0; i<_playerDeckSlotInfo.Length; ++i )
		{
			_playerDeckSlotInfo[i] = new PlayerDeckSlotInfo();
		}
	}
	
	
	public override void	SetData( byte[] pData )
	{
		fcPacket_GetPlayerDeckSlotInfoListAck ack = new fcPacket_GetPlayerDeckSlotInfoListAck();
		ack.ByteToPacket( pData );

		for( var i=0; i<ack.playerDeckSlotInfo.Length; ++i )
		{
			// An entry whose slot index and stage type are both 0 counts as empty and is skipped.
			if( ack.playerDeckSlotInfo[i]._slot_index == 0 && ack.playerDeckSlotInfo[i]._stage_type == 0 )
			{
				continue;
			}

			fcSingleton<fcPlayerInfo>.Instance.SetContentUseHeroDeckIndex( (StageType)ack.playerDeckSlotInfo[i]._stage_type, (int)ack.playerDeckSlotInfo[i]._slot_index );
		}

		// These stage types are then set to fixed deck indices, which override anything the packet
		// gave for them.
		fcSingleton<fcPlayerInfo>.Instance.SetContentUseHeroDeckIndex( StageType.Arena, 6 );
		fcSingleton<fcPlayerInfo>.Instance.SetContentUseHeroDeckIndex( StageType.Buddy, 6 );
		fcSingleton<fcPlayerInfo>.Instance.SetContentUseHeroDeckIndex( StageType.Adventure, 5 );
		fcSingleton<fcPlayerInfo>.Instance.SetContentUseHeroDeckIndex( StageType.WorldBoss, 7 );
		fcSingleton<fcPlayerInfo>.Instance.SetContentUseHeroDeckIndex( StageType.GuildBattle, 8 );
	}
	
	
	
	public override	bool	Update()
	{
		return false;
	}
}

public class alnoDex_Packet_ActivateWaveAck : fcGameMessage
{
	private int _wave_index;	//next wave index.



	public override void	SetData( byte[] pData )
	{
		fcPacket_ActivateWaveAck	ack = new fcPacket_ActivateWaveAck();
		ack.ByteToPacket( pData );
		_wave_index = ack.wave_index;
	}
	
	
	public override	bool	Update()
	{
		fcSingleton<fcStageManager>.Instance.SetWave( _wave_index );
		fcUIManager.SendUIMessage( fcE_UI_Type.Panel_Battle_UI, (int)fcBattleUIManager.fcE_Sub_Type.UpdateWaveCount, _wave_index );
		
		// If the new wave's event group links to further groups, the battle moves to MoveNext with
		// the wave set. Otherwise, if the current state exists and is not already Fighting, the
		// battle returns to Fighting.
		fcStageEventGroup curWaveEvent = fcSingleton<fcStageManager>.Instance.sector.GetEventGroup( _wave_index );
		if( curWaveEvent != null && curWaveEvent._linkGroupList.Count > 0 )
		{
			fcBattleStateMoveNext state = fcSingleton<fcBattleManager>.Instance.GetState( fcE_Battle_State.MoveNext ) as fcBattleStateMoveNext;
			if( state != null )
			{
				state.SetWave( _wave_index );
			}
			fcSingleton<fcBattleManager>.Instance.ChangeState( fcE_Battle_State.MoveNext );
		}
		//error paging (when field wave == next).
		else if( fcSingleton<fcBattleManager>.Instance.p_current_state != null && fcSingleton<fcBattleManager>.Instance.p_current_state.p_state != fcE_Battle_State.Fighting )
		{
			fcBattleStateFighting state = fcSingleton<fcBattleManager>.Instance.GetState( fcE_Battle_State.Fighting )
											as fcBattleStateFighting;
			if( state != null )
			{
				// The state's fighting step is set before ChangeState switches to it.
				state.SetStepFighting();
			}
			fcSingleton<fcBattleManager>.Instance.ChangeState( fcE_Battle_State.Fighting );
		}
		return false;
	}
}

public class alnoDex_Packet_SetPlayerLevelAndExpAck : fcGameMessage
{
	private byte	_result_player_level;
	private int		_result_player_acc_exp;



	public override void	SetData( byte[] pData )
	{
		fcPacket_SetPlayerLevelAndExpAck ack = new fcPacket_SetPlayerLevelAndExpAck();
		ack.ByteToPacket( pData );
		_result_player_level = ack.result_player_level;
		_result_player_acc_exp = ack.result_player_acc_exp;
	}
	
	
	public override	bool	Update()
	{
		// Deltas are taken against the stored values before they are overwritten. For example,
		// level 10 stored and 12 received gives a levelDiff of 2.
		int levelDiff = _result_player_level - fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.level;
		int expDiff = _result_player_acc_exp - fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.exp;

		// Only a level gain creates a level-up reward popup, with the number of levels gained in
		// _int_param.
		if( levelDiff > 0 )
		{
			fcContentRewardInfo rewardInfo = fcSingleton<fcUIManager>.Instance.CreateContentsRewardInfo(ContentsRewardType.PlayerLevelUp);
			rewardInfo._int_param = _result_player_level - fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.level;
			fcUI_WaitingMessageManager.instance.Show(fcPacketType.Packet_RewardAck);
		}

		fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.level = _result_player_level;
		fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.exp = _result_player_acc_exp;
		// The Tapjoy user level is updated only when its instance exists.
		if( fcTapjoy.p_instance )
		{
			fcTapjoy.p_instance.SetUserLevel( fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.level );
		}
		// The level and exp deltas drive the exp bar animation, and they can be zero or negative.
		fcUIManager.SendUIMessage( fcE_UI_Type.Top_PlayerInfo, (int)fcUI_PlayerInfo.fcE_Sub_Type.PlayAnimationToNormalExp, levelDiff, expDiff );

		if( fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.MainScene )
		{
			fcUIManager.SendUIMessage( fcE_UI_Type.Slide_Npc_Panel, (int)fcE_UI_MSG_Npc_Panel.RefreshByServer );
			fcUIManager.SendUIMessage( fcE_UI_Type.Slide_Mission_Panel,(int)fcE_UIS_MSG_Mission_Panel.Refesh );
			fcUIManager.SendUIMessage( fcE_UI_Type.Popup_Hero_List_Preview, (int)fcE_UIP_Hero_List_PreViEw.MSG.SetBlock, false);
		}

		fcSingleton<fcTutorialManager>.Instance.CheckConditionType( fcE_Tutorial_Condition_Type.PlayerLevel );
		return false;
	}
}

public class alnoDex_Packet_SetPlayerCostumeLevelAndExpAck : fcGameMessage
{
	public fcPacket_SetPlayerCostumeLevelAndExpAck ack = new fcPacket_SetPlayerCostumeLevelAndExpAck();



	public override void	SetData( byte[] pData )
	{
		// The parsed packet is kept as a field, and Update reads its costume level and exp
		// directly.
		ack.ByteToPacket( pData );
	}
	
	
	public override	bool	Update()
	{
		fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.costume_level = ack.result_costume_level;
		fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.costume_exp   = ack.result_costume_acc_exp;

		fcSyncSendInfoExtend.Notify( new fcSyncSendInfo_Basic(fcE_SyncSpecific.HeroPanel_Costume_SetPlayerCostumeLevelExp ));
		fcSyncSendInfoExtend.Notify( new fcSyncSendInfo_Basic(fcE_SyncSpecific.HeroPanel_TagRefresh ));
		return false;
	}
}

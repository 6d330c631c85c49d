/// <summary>
/// Handles the hero story packets for starting a story battle, loading the story list and updating
/// one story's progress. The list may arrive over several packets. Each SetData appends to a
/// temporary list shared on the system packet handler, and only the packet flagged send_complete
/// moves the collected entries into fcPlayerInfo and clears that list. The start handler stores the
/// story step in the battle result info before it queues a battle-loading message. The update
/// handler later compares that stored previous step with the new one.
/// </summary>
public class alnoDex_Packet_StartHeroStoryAck : fcGameMessage
{
	private	byte	_result;
	private int		_book_key;
	private byte	_page_step;		// 다음 연출 세팅단계

	public override void SetData( byte[] pData )
	{
		fcPacket_StartHeroStoryAck	ack = new fcPacket_StartHeroStoryAck();
		ack.ByteToPacket( pData );
		_result = ack.result;
		_book_key = ack.hero_story_key;
		_page_step = ack.page_step;
	}
	
	
	public override	bool	Update()
	{
		if( _result == 0 )		//success
		{
			try
			{
				fcDataInfoHeroStory data = fcSingleton<fcDataManager>.Instance.GetHeroStory(_book_key, _page_step);
				
				// The step is stored one below the received page step and clamped at zero, so a
				// page_step of 0 or 1 both record 0.
				fcSingleton<fcBattleManager>.Instance.battleResultInfo.SetPrevHeroStoryStep(UnityEngine.Mathf.Max(_page_step - 1, 0));
				fcSingleton<fcBattleManager>.Instance.battleResultInfo.SetHeroStoryStep(UnityEngine.Mathf.Max(_page_step - 1, 0));
				fcSingleton<fcBattleManager>.Instance.battleResultInfo.SetHeroStoryGroupKey(data._groupKey);
				fcSingleton<fcBattleManager>.Instance.battleResultInfo.SetHeroStoryKey(data._key);
				
				fcSingleton<fcPlayerInfo>.Instance.shortcutHeroStoryState = HeroStoryState.BattleHeroStory;
				// The second argument is true when the current scene is already the battle scene.
				fcSingleton<fcGameMessageManager>.Instance.AddMessage(new alnoDex_BattleLoadingAck(data._stageKey, (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.BattleScene), false));
			}
			catch(System.Exception)
			{
			}
		}
		//Faild
		else
		{
			string strErr = string.Empty;
			// Result 100 selects its own error text; every other nonzero result falls back to the
			// generic battle-start error.
			switch( _result )
			{
			case 100:	// invalid stage
				strErr = "SYSTEM_BATTLESTART_ERR2";
				break;
				
			default:
				strErr = "SYSTEM_BATTLESTART_ERR";
				break;
			}
			
			fcSingleton<fcUIManager>.Instance.ShowMessageBox( fcSingleton<fcGameText>.Instance.GetText( strErr ), fcE_MESSAGEBOX_TYPE.OK, null);
		}
		
		return false;
	}
}

public class alnoDex_Packet_GetHeroStoryAck : fcGameMessage
{
	private bool	isSendComplete;



	public override void	SetData( byte[] pData )
	{
		fcPacket_GetHeroStoryAck	ack = new fcPacket_GetHeroStoryAck();
		ack.ByteToPacket( pData );

		for( byte i=0; i<ack.hero_story_info_cnt; ++i )
		{
			// Each listed key is looked up in the hero story data table, and keys with no table
			// entry are skipped.
			fcDataInfoHeroStory info = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHeroStory>( ack.hero_story_info_list[i], fcE_DATAINFO_TYPE.HeroStory );
			if( info != null )
			{
				HeroStoryInfo heroStoryInfo = new HeroStoryInfo( info._key, info._groupKey, (byte)info._stageStep, info._rewardGroupKey );
				fcSingleton<fcNetManager>.Instance.m_packetHandler_System.lstHeroStoryInfoTemp.Add( heroStoryInfo );
			}
		}
		
		isSendComplete = ack.send_complete;
	}
	
	
	public override	bool	Update()
	{
		if( isSendComplete )
		{
			for( int i=0; i < fcSingleton<fcNetManager>.Instance.m_packetHandler_System.lstHeroStoryInfoTemp.Count; ++i )
			{
				fcSingleton<fcPlayerInfo>.Instance.SetHeroStoryInfo( fcSingleton<fcNetManager>.Instance.m_packetHandler_System.lstHeroStoryInfoTemp[i] );
			}
			
			fcSingleton<fcNetManager>.Instance.m_packetHandler_System.lstHeroStoryInfoTemp.Clear();
		}
		return false;
	}
}



public class alnoDex_Packet_UpdateHeroStoryAck : fcGameMessage
{
	HeroStoryInfo	_hero_story_info = new HeroStoryInfo();



	public override void	SetData( byte[] pData )
	{
		fcPacket_UpdateHeroStoryAck ack = new fcPacket_UpdateHeroStoryAck();
		ack.ByteToPacket( pData );

		fcDataInfoHeroStory info = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHeroStory>( ack.hero_story_key, fcE_DATAINFO_TYPE.HeroStory );
		// The stored info is rebuilt from table data for the received key rather than from the
		// packet's fields.
		_hero_story_info = new HeroStoryInfo( info._key, info._groupKey, (byte)info._stageStep, info._rewardGroupKey );
	}
	
	
	public override	bool	Update()
	{
		//스토리 쇼트컷 키 초기화
		fcSingleton<fcPlayerInfo>.Instance.shortcutHeroStoryKey = 0;
		// Steps are grouped in threes. Previous step 5 gives page 1 and new step 6 gives page 2,
		// so the shortcut key is set to the story group. Steps 3 and 5 both give page 1 and leave
		// the key at zero.
		int prevPageStep = fcSingleton<fcBattleManager>.Instance.battleResultInfo._prevHeroStoryStep / 3;
		int curPageStep	 = _hero_story_info._page_step / 3;
		if( prevPageStep != curPageStep )
		{
			fcSingleton<fcPlayerInfo>.Instance.shortcutHeroStoryKey = _hero_story_info._hero_story_group_key;
		}


		fcSingleton<fcPlayerInfo>.Instance.SetHeroStoryInfo(_hero_story_info);
		
		fcSyncSendInfoExtend.Notify( new fcSyncSendInfo_Basic(fcE_SyncSpecific.HeroPanel_TagRefresh ));
		return false;
	}
}

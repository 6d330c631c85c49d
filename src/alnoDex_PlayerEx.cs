//Definition of Class : alnoDex_Packet_SetTalentPointAck
//	- Received from Server  
//	- Packet Class : fcPacket_SetTalentPointAck
//	- Send Notification
//---------------------------------------------------------------------------------------------


public class alnoDex_Packet_SetTalentPointAck : fcGameMessage
{
	private int		_reward_no;
	/// <summary>
	/// Kept as a raw int and cast to ContentsRewardType only in Update.
	/// </summary>
	private int		_contents_reward_type;
	private uint	_result_talent_point;
	/// <summary>
	/// Holds Max until SetData fills it from the packet.
	/// </summary>
	private REWARD_REASON _reward_reason = REWARD_REASON.Max;
	
	
	
	public override void	SetData( byte[] pData )
	{
		fcPacket_SetTalentPointAck ack = new fcPacket_SetTalentPointAck();
		ack.ByteToPacket( pData );
		_reward_no				= (int)ack.reward_no;
		_contents_reward_type	= ack.contents_reward_type;
		_result_talent_point	= ack.result_talent_point;

		_reward_reason			= (REWARD_REASON)ack.reward_reason;
	}
	
	
	
	public override	bool	Update()
	{
		// The gain is computed against the stored talent point before it is overwritten, so the
		// assignment below must stay after this line. For example, 12 received with 10 stored
		// gives 2.
		int diffTalVal = (int)_result_talent_point - fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.talent_point;
		fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.talent_point = (int)_result_talent_point;
		// A gain is added to the remaining points of each of the six presets. A drop leaves the
		// presets unchanged.
		if( diffTalVal > 0 )
		{
			for( int i=0; i<6; ++i )
			{
				fcSingleton<fcPlayerInfo>.Instance.playerTalentInfo._player_talent_info_preset[i]._remained_point += diffTalVal;
			}
		}

		ContentsRewardType contentsReward = (ContentsRewardType)_contents_reward_type;
		// The item id is fixed at 1 and the amount is the difference, which can be zero or
		// negative.
		fcSingleton<fcUIManager>.Instance.AddContentsRewardInfo(contentsReward, fcUI_Define.UI_RewardListPopup.RewardType.TalentPoint, _reward_reason, 1,  diffTalVal, _reward_no);
		fcSingleton<fcTutorialManager>.Instance.CheckConditionType( fcE_Tutorial_Condition_Type.Player_TalentPoint );
		return false;
	}
}



public class alnoDex_Packet_GetPlayerTalentInfoListAck : fcGameMessage
{
	public override void	SetData( byte[] pData )
	{
		fcPacket_GetPlayerTalentInfoListAck ack = new fcPacket_GetPlayerTalentInfoListAck();
		ack.ByteToPacket( pData );
		// The talent info is stored while parsing, so Update only asks the talent popup to
		// refresh.
		fcSingleton<fcPlayerInfo>.Instance.SetPlayerTalentInfo( ack._player_talent_info );
	}
	
	
	
	public override	bool	Update()
	{
		fcUIManager.SendUIMessage( fcE_UI_Type.Popup_Hero_Lobby_Talent, (int)fcE_UIP_Talent.MSG.Refesh );
		return false;
	}
}



//Definition of Class : alnoDex_Packet_UpgradePlayerTalentInfoAck
//	- Received from Server  
//	- Packet Class : fcPacket_UpgradePlayerTalentInfoAck
//	- Send Notification
//---------------------------------------------------------------------------------------------


public class alnoDex_Packet_UpgradePlayerTalentInfoAck : fcGameMessage
{
	private byte	_result;
	/// <summary>
	/// The index of the preset the server applied. On success it also becomes the active preset.
	/// </summary>
	private byte	_preset_index;
	TalentInfoPreset _playerTalentInfo = new TalentInfoPreset();



	public override void	SetData( byte[] pData )
	{
		fcPacket_UpgradePlayerTalentInfoAck ack = new fcPacket_UpgradePlayerTalentInfoAck();
		ack.ByteToPacket( pData );
		_result				= ack._result;
		_preset_index		= ack._preset_index;
		_playerTalentInfo.Copy( ack._playerTalentInfo );
	}
	
	
	public override	bool	Update()
	{
		if( _result == 0 )
		{
			// The received preset is made active before its data is stored and before passive
			// skill status is recalculated for it.
			fcSingleton<fcPlayerInfo>.Instance.p_talentPointPreset = _preset_index;
			fcSingleton<fcPlayerInfo>.Instance.SetPlayerTalentInfoPreset( _preset_index, _playerTalentInfo );
			
			// 패시브 스킬 적용.
			fcSingleton<fcPlayerInfo>.Instance.CalcPassiveSkillStatus( _preset_index );
		
			//UI 갱신.
			fcSingleton<fcUIManager>.Instance.CloseWindow( fcE_UI_Type.Popup_ChangeNickName );
			fcUIManager.SendUIMessage( fcE_UI_Type.Popup_Hero_Lobby_Talent, (int)fcE_UIP_Talent.MSG.Refesh );
			fcSingleton<fcUIManager>.Instance.UpdateNewTag( fcE_UI_Type.Slide_Hero_Lobby, (int)fcE_SlideHeroLobbyMessage.NewTag );
			// 사운드 효과.
			fcSingleton<fcSoundManager>.Instance.PlaySound( fcE_SOUND_TYPE.PLAYER_TALENT_LEVELUP, true );
		}
		else
		{
			// On any failure the talent popup is reset first. Only result 110 also shows a message
			// and sends SetPreset with 1 to the popup; other codes show nothing.
			fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_Lobby_Talent, (int)fcE_UIP_Talent.MSG.SetInit, false);
			string msg = string.Empty;
			switch( _result )
			{
			case 110:	// invalid talent point preset
				msg = "PlayerTalentPopup_NotUsablePreset";
				fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_Lobby_Talent, (int)fcE_UIP_Talent.MSG.SetPreset, 1);
				break;
			}
			if( msg != string.Empty )
			{
				fcSingleton<fcUIManager>.Instance.ShowMessageBox( fcSingleton<fcGameText>.Instance.GetText( msg ), fcE_MESSAGEBOX_TYPE.OK, null);
			}
		}
		return false;
	}
}



//Definition of Class : alnoDex_Packet_GetStaminaByTypeAck
//	- Received from Server  
//	- Packet Class : fcPacket_GetStaminaByTypeAck
//	- Send curStamina
//---------------------------------------------------------------------------------------------


public class alnoDex_Packet_GetStaminaByTypeAck : fcGameMessage
{
	private byte _result; //성공 0 실패 1

	private StaminaInfo _stamina_info = new StaminaInfo();



	public override void	SetData( byte[] pData )
	{
		fcPacket_GetStaminaByTypeAck ack = new fcPacket_GetStaminaByTypeAck();
		ack.ByteToPacket( pData );
		_result		= ack.result;
		_stamina_info.Copy( ack.stamina_info );
	}
	
	
	
	public override	bool	Update()
	{
		// A nonzero result returns before any stamina state or UI is touched.
		if( _result != 0 )	// fail
		{
			return false;
		}
		
		STAMINA_TYPE type			= (STAMINA_TYPE)_stamina_info._stamina_type;
		StaminaInfo info			= fcSingleton<fcPlayerInfo>.Instance.GetStaminaInfo( type );
		int getStamina = 0;
		// The gain is the new value minus the stored one, so 30 received over 25 stored gives 5;
		// with no stored info for the type it stays 0. It must be read before SetStaminaInfo
		// replaces the stored entry.
		if(info != null)
		{
			getStamina = (int)(_stamina_info._stamina - info._stamina);
		}
		
		fcSingleton<fcPlayerInfo>.Instance.SetStaminaInfo( type, _stamina_info );
		
		fcSingleton<fcUIManager>.Instance.SetPlayerStatus_AddStamina(getStamina);
		// Only notorious boss stamina raises an extra guild notification.
		if(type == STAMINA_TYPE.NotoriousBoss)
		{
			fcSyncSendInfoExtend.Notify( new fcSyncSendInfo_Basic(fcE_SyncSpecific.Guild_NotoriusBoss_Stamina_Update ));
		}
		return false;
	}
}



public class alnoDex_Packet_AddCostumeAck : fcGameMessage
{
	private int		_reward_no;
	private int		_contents_reward_type;
	private int		_costume_key;
	private ushort	_hero_key;
	private REWARD_REASON _reward_reason = REWARD_REASON.Max;



	public override void	SetData( byte[] pData )
	{
		fcPacket_AddCostumeAck ack = new fcPacket_AddCostumeAck();
		ack.ByteToPacket( pData );
		_reward_no				= (int)ack.reward_no;
		_contents_reward_type	= ack.contents_reward_type;
		_costume_key			= ack.costume_key;
		_reward_reason			= (REWARD_REASON)ack.reward_reason;

		_hero_key				= ack.hero_key;
	}
	
	
	public override	bool	Update()
	{
		// The new costume entry is built from just the costume key and the hero key.
		CostumeInfo info = new CostumeInfo();
		info._costume_key = _costume_key;
		info._hero_key = _hero_key;
		fcSingleton<fcPlayerInfo>.Instance.AddCostumeInfo(info);
		fcSingleton<fcTutorialManager>.Instance.CheckConditionType( fcE_Tutorial_Condition_Type.HasCostume );
		fcSyncSendInfoExtend.Notify( new fcSyncSendInfo_Basic(fcE_SyncSpecific.HeroPanel_Costume_Refeash ));

		ContentsRewardType contentReward = (ContentsRewardType)_contents_reward_type;
		// The costume key is used as the reward item id, with an amount of 1.
		fcSingleton<fcUIManager>.Instance.AddContentsRewardInfo(contentReward,
		                                                        fcUI_Define.UI_RewardListPopup.RewardType.Costume,
		                                                        _reward_reason, (ulong)_costume_key, 1, _reward_no);

		fcUIBase eventContentsUI = fcSingleton<fcUIManager>.Instance.GetUI<fcUIBase>( fcE_UI_Type.Popup_ContentsEventList );
		// The shop buy-success notification is raised only while the contents event list popup
		// exists and is active.
		if( eventContentsUI != null && eventContentsUI.IsActiveSelf == true )
		{
			fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic( fcE_SyncSpecific.Shop_Product_BuySuccess ));			
		}

		//강제 슬롯 업데이트
		fcUIBase repeatCashUI = fcSingleton<fcUIManager>.Instance.GetUI<fcUIBase>( fcE_UI_Type.Slide_Shop_List5 );
		// While the Slide_Shop_List5 UI is active, the shop slot for this costume is refreshed by
		// its cash shop key. Costumes with no costume shop entry are skipped.
		if(repeatCashUI != null && repeatCashUI.IsActive == true)
		{
			fcDataInfoCostumeShop shopInfo = fcSingleton<fcDataManager>.Instance.GetDataInfoCostumeShopByCostumeKey(_costume_key);
			if(shopInfo != null)
			{
				fcSyncSendInfoExtend.Notify(new fcSyncSendinfo_ShopItemUpdate(true, shopInfo._cashShopKey, fcUI_ShopItem.fcE_Sub_Type.None));
			}
		}

		return false;
	}
}



public class alnoDex_Packet_GetStaminaListAck : fcGameMessage
{
	System.Collections.Generic.List<StaminaInfo>	lst_stamina_info = new System.Collections.Generic.List<StaminaInfo>();


	public override void	SetData( byte[] pData )
	{
		fcPacket_GetStaminaListAck ack = new fcPacket_GetStaminaListAck();
		ack.ByteToPacket( pData );

		// Six stamina entries are added in a fixed order, but Update stores each under its own
		// _stamina_type field, not under its position in the list.
		lst_stamina_info.Add( ack.arena_stamina_info );
		lst_stamina_info.Add( ack.outpost_stamina_info );
		lst_stamina_info.Add( ack.adventure_stamina_info );
		lst_stamina_info.Add( ack.normal_stamina_info );
		lst_stamina_info.Add( ack.notorious_boss_stamina_info );
		lst_stamina_info.Add( ack.world_boss_stamina_info );
	}
	
	
	public override	bool	Update()
	{
		for( int i=0; i<lst_stamina_info.Count; ++i )
		{
			fcSingleton<fcPlayerInfo>.Instance.SetStaminaInfo( (STAMINA_TYPE)lst_stamina_info[i]._stamina_type, lst_stamina_info[i] );
		}

		// UI 갱신.
		if( fcUI_PlayerStatus.instance )
		{
			fcUI_PlayerStatus.instance.RefreshStaminaUI();
		}
		return false;
	}
}



public class alnoDex_Packet_AddStaminaByTypeAck : fcGameMessage
{
	private int		_reward_no;
	private int		_contents_reward_type;
	private REWARD_REASON _reward_reason = REWARD_REASON.Max;
	private StaminaInfo _stamina_info	= new StaminaInfo();

	

	public override void	SetData( byte[] pData )
	{
		fcPacket_AddStaminaByTypeAck ack = new fcPacket_AddStaminaByTypeAck();
		ack.ByteToPacket( pData );
		_reward_no				= (int)ack.reward_no;
		_contents_reward_type	= ack.contents_reward_type;
		_reward_reason			= (REWARD_REASON)ack.reward_reason;
		_stamina_info.Copy( ack.stamina_info );
	}
	
	
	
	public override	bool	Update()
	{
		// The gain is computed against the stored stamina, so it has to come before SetStaminaInfo
		// at the end overwrites it.
		STAMINA_TYPE type	= (STAMINA_TYPE)_stamina_info._stamina_type;
		StaminaInfo info = fcSingleton<fcPlayerInfo>.Instance.GetStaminaInfo( type );
		int getStamina = 0;
		if(info != null)
		{
			getStamina = (int)(_stamina_info._stamina - info._stamina);
		}

		ContentsRewardType contentReward = (ContentsRewardType)_contents_reward_type;

		// Count marks a stamina type that has no reward icon. Only Normal, Arena, Outpost and
		// Adventure map to one.
		fcUI_Define.UI_RewardListPopup.RewardType rewardTypeUI = fcUI_Define.UI_RewardListPopup.RewardType.Count;
		switch(type)
		{
		case STAMINA_TYPE.Normal:
			rewardTypeUI = fcUI_Define.UI_RewardListPopup.RewardType.NormalStamina;
			break;
		case STAMINA_TYPE.Arena:
			rewardTypeUI = fcUI_Define.UI_RewardListPopup.RewardType.ArenaStamina;
			break;
		case STAMINA_TYPE.Outpost:
			rewardTypeUI = fcUI_Define.UI_RewardListPopup.RewardType.OutpostStamina;
			break;
		case STAMINA_TYPE.Adventure:
			rewardTypeUI = fcUI_Define.UI_RewardListPopup.RewardType.AdventureStamina;
			break;
		}

		// A popup entry is added only for a mapped type with a positive gain; for example, 40
		// received over 35 stored adds 5. The stored stamina is replaced either way.
		if(rewardTypeUI!=fcUI_Define.UI_RewardListPopup.RewardType.Count && getStamina>0)
			fcSingleton<fcUIManager>.Instance.AddContentsRewardInfo(contentReward, rewardTypeUI, _reward_reason, 1, getStamina, _reward_no);
		
		fcSingleton<fcPlayerInfo>.Instance.SetStaminaInfo( type, _stamina_info );
		return false;
	}
}

/*
 * Builds and sends arena and buddy-battle requests and maps arena response packet types to message
 * objects. Several requests keep shared state on the singletons: GetArenaInfoReq flags
 * fcPlayerInfo's arena info as requested, GetArenaAttackEnemyInfoReq and StartBattleBuddyReq write
 * the chosen opponent into fcBattleManager.selectedArenaEnemy, and StartBattleBuddyReq also
 * switches the current stage type to Buddy. StartArenaReq sends only after a stamina check passes.
 */
using UnityEngine;

public class fcPacketHandler_Arena : fcPacketHandler
{
	public fcPacketHandler_Arena()
	{
		
	}
	
	/// <summary>
	/// Returns a new message object on each call for every listed arena type, and null for any
	/// other type.
	/// </summary>
	public override fcGameMessage FindPacketMessage(fcPacketType eType)
	{
		switch(eType)
		{
		case fcPacketType.Packet_GetArenaRewardInfoAck : return new alnoDex_Packet_GetArenaRewardInfoAck(); 
		case fcPacketType.Packet_GetArenaAttackEnemyListAck: return new alnoDex_Packet_GetArenaAttackEnemyListAck();
		case fcPacketType.Packet_ChangeArenaEnemyAck: return new alnoDex_Packet_ChangeArenaEnemyAck();
		case fcPacketType.Packet_GetArenaAttackEnemyInfoAck: return new alnoDex_Packet_GetArenaAttackEnemyInfoAck();
		case fcPacketType.Packet_StartArenaAck: return new alnoDex_Packet_StartArenaAck();
		case fcPacketType.Packet_ArenaRankSwapAck: return new alnoDex_Packet_ArenaRankSwapAck();
		case fcPacketType.Packet_ReceiveArenaRewardAck: return new alnoDex_Packet_ReceiveArenaRewardAck();
		case fcPacketType.Packet_GetArenaHistoryAck: return new alnoDex_Packet_GetArenaHistoryAck();
		case fcPacketType.Packet_GetArenaEnemyRankInfoAck: return new alnoDex_Packet_GetArenaEnemyRankInfoAck();
		case fcPacketType.Packet_SetArenaDeckInfoAck: return new alnoDex_Packet_SetArenaDeckInfoAck();
		case fcPacketType.Packet_GetArenaDeckInfoAck: return new alnoDex_Packet_GetArenaDeckInfoAck();
		case fcPacketType.Packet_SetArenaPointAck: return new alnoDex_Packet_SetArenaPointAck();
		case fcPacketType.Packet_StartBattleBuddyAck: return new alnoDex_Packet_StartBattleBuddyAck();
		}
				
		return null;
	}

	public void GetArenaInfoReq()
	{
		fcPacket_GetArenaInfoReq req = new fcPacket_GetArenaInfoReq();

		// The flag is set before sending, so it is already true while the request is in flight.
		fcPlayerInfo.Instance.arenaBasicInfo._arenaReq = true;
		fcNetManager.Instance.Send( req, false, 10f);
	}

	public void GetArenaAttackEnemyListReq()
	{
		fcPacket_GetArenaAttackEnemyListReq req = new fcPacket_GetArenaAttackEnemyListReq();
		fcNetManager.Instance.Send( req, true, 10f);
	}

	public void GetArenaAttackEnemyInfoReq(  ArenaEnemyRankInfo arenaRankInfo  )
	{
		// Creates an empty selection first so the Copy below has a target when no opponent has
		// been chosen yet.
		if(fcBattleManager.Instance.selectedArenaEnemy == null)
			fcBattleManager.Instance.SetArenaEnemyRankInfo(new ArenaEnemyRankInfo());

		fcBattleManager.Instance.selectedArenaEnemy.Copy(arenaRankInfo);

		fcPacket_GetArenaAttackEnemyInfoReq req = new fcPacket_GetArenaAttackEnemyInfoReq();
		// The deck index sent is read back from the stored selection, which now holds
		// arenaRankInfo's values.
		req.enemy_deck_index = fcBattleManager.Instance.selectedArenaEnemy._index;
		fcNetManager.Instance.Send( req, true, 10f);
	}

	public void StartArenaReq(  ArenaEnemyRankInfo selectInfo  , int heroDeckIndex)
	{
		// Returns without sending anything when the stamina check fails; the cost checked comes
		// from the Arena stamina entry in the data manager's other data.
		if( ! fcSingleton<fcPlayerInfo>.Instance.CheckStamina(StageType.Arena ,fcSingleton<fcDataManager>.Instance._other_data.GetStaminaContentUseNumber( STAMINA_TYPE.Arena, false) )  )
			return;

		fcPacket_StartArenaReq req = new fcPacket_StartArenaReq();
		// Arena battles are always requested with auto-play on, unlike adventure, which reads the
		// battle manager's setting.
		req.is_auto_play = true;
		req.selected_enemy_deck_index  = selectInfo._index;
		req.battle_speed_type = fcBattleManager.Instance.GetBattleSpeedTypeRequest( StageType.Arena );
		fcNetManager.Instance.Send( req, true, 10f);
	}

	public void ReceiveArenaRewardReq()
	{
		fcPacket_ReceiveArenaRewardReq req = new fcPacket_ReceiveArenaRewardReq();
		fcNetManager.Instance.Send( req, true, 10f);
	}

	public void GetArenaPointRewardReq()
	{
		fcPacket_GetAreanPointRewardReq req = new fcPacket_GetAreanPointRewardReq();
		fcNetManager.Instance.Send( req, true, 10f);
	}

	public void SetArenaDeckInfoReq(ulong[] hero_no)
	{
		fcPacket_SetArenaDeckInfoReq req = new fcPacket_SetArenaDeckInfoReq();
		// As with the adventure deck, exactly ten hero numbers are copied, so hero_no needs at
		// least ten entries.
		for(int i= 0; i< 10; i++)
			req.hero_no_list[i] = hero_no[i]; 
		fcNetManager.Instance.Send( req, true, 10f);
	}

	public void GetArenaHistoryReq()
	{
		fcPacket_GetArenaHistoryReq req = new fcPacket_GetArenaHistoryReq();
		fcNetManager.Instance.Send( req, true, 10f);
	}
		
	public void StartBattleBuddyReq(  ulong player_no ,string nickName, string guildName )
	{
		fcPacket_StartBattleBuddyReq req = new fcPacket_StartBattleBuddyReq();
		req.buddy_player_no = player_no;
		req.battle_speed_type = fcBattleManager.Instance.GetBattleSpeedTypeRequest( StageType.Buddy );

		// Clears the first 21 and 25 elements of the name buffers before converting, so a shorter
		// name leaves no characters from the previous one; selectedArenaEnemy must already exist
		// here, and nickName and guildName must be non-null since their Length is read.
		System.Array.Clear(fcBattleManager.Instance.selectedArenaEnemy._nick_name,0,21);
		System.Array.Clear(fcBattleManager.Instance.selectedArenaEnemy._guild_name,0,25);
		fcNetManager.ConvertString(ref fcBattleManager.Instance.selectedArenaEnemy._nick_name, nickName, nickName.Length);
		fcNetManager.ConvertString(ref fcBattleManager.Instance.selectedArenaEnemy._guild_name, guildName, guildName.Length);
		// The stage type is switched to Buddy before the send, so it already reads Buddy while the
		// reply is pending.
		fcBattleManager.Instance.currentStageType = StageType.Buddy;
		fcNetManager.Instance.Send( req, true, 10f);
	}

}

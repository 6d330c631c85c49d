/// <summary>
/// Starts region boss battles, requests region boss info and rewards, and maps nine incoming region
/// boss packet types to new message objects, returning null for any other type.
/// Packet_StartRegionBossReq is the only request that touches shared state. It asks the battle
/// manager for the speed setting for region boss stages and records the chosen talent preset on the
/// player info before sending.
/// </summary>
public class fcPacketHandler_RegionBoss : fcPacketHandler
{
	public override fcGameMessage FindPacketMessage(fcPacketType eType)
	{
		fcGameMessage result = null;
		switch (eType)
		{
		case fcPacketType.Packet_GetRegionBossInfoListAck:
			result = new alnoDex_Packet_GetRegionBossInfoListAck();
			break;
		case fcPacketType.Packet_NotifyCreateRegionBossAck:
			result = new alnoDex_Packet_NotifyCreateRegionBossAck();
			break;
		case fcPacketType.Packet_StartRegionBossAck:
			result = new alnoDex_Packet_StartRegionBossAck();
			break;
		case fcPacketType.Packet_UpdateRegionBossPointAck:
			result = new alnoDex_Packet_UpdateRegionBossPointAck();
			break;
		case fcPacketType.Packet_NotifyDeadRegionBossAck:
			result = new alnoDex_Packet_NotifyDeadRegionBossAck();
			break;
		case fcPacketType.Packet_GetRegionBossInfoAck:
			result = new alnoDex_Packet_GetRegionBossInfoAck();
			break;
		case fcPacketType.Packet_GetRegionBossRankAck:
			result = new alnoDex_Packet_GetRegionBossRankAck();
			break;
		case fcPacketType.Packet_GetRegionBossRewardAck:
			result = new alnoDex_Packet_GetRegionBossRewardAck();
			break;
		case fcPacketType.Packet_NotifyRegionBossBerserkAck:
			result = new alnoDex_Packet_NotifyRegionBossBerserkAck();
			break;
		}
		return result;
	}

	public void Packet_StartRegionBossReq(long region_boss_no, int hero_deck_index, bool is_auto_play, bool is_restart, int preset_index)
	{
		fcPacket_StartRegionBossReq fcPacket_StartRegionBossReq = new fcPacket_StartRegionBossReq();
		fcPacket_StartRegionBossReq.region_boss_no = region_boss_no;
		// The deck and preset indexes are narrowed to byte without a check, so 300 would be sent
		// as 44. p_talentPointPreset below keeps the full int.
		fcPacket_StartRegionBossReq._hero_deck_index = (byte)hero_deck_index;
		fcPacket_StartRegionBossReq._is_auto_play = is_auto_play;
		fcPacket_StartRegionBossReq._is_restart = is_restart;
		fcPacket_StartRegionBossReq.preset_index = (byte)preset_index;
		fcPacket_StartRegionBossReq.battle_speed_type = fcSingleton<fcBattleManager>.Instance.GetBattleSpeedTypeRequest(StageType.RegionBoss);
		// The preset is stored before sending, so the player info already holds the new preset
		// while the start request is in flight.
		fcSingleton<fcPlayerInfo>.Instance.p_talentPointPreset = preset_index;
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_StartRegionBossReq, true, 10f);
	}

	public void Packet_GetRegionBossInfoReq(long region_boss_no)
	{
		fcPacket_GetRegionBossInfoReq fcPacket_GetRegionBossInfoReq = new fcPacket_GetRegionBossInfoReq();
		fcPacket_GetRegionBossInfoReq._region_boss_no = region_boss_no;
		// Passes false as the second argument, unlike the start and reward requests in this class.
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_GetRegionBossInfoReq, false, 10f);
	}

	public void Packet_GetRegionBossRewardReq(long region_boss_no)
	{
		fcPacket_GetRegionBossRewardReq fcPacket_GetRegionBossRewardReq = new fcPacket_GetRegionBossRewardReq();
		fcPacket_GetRegionBossRewardReq._region_boss_no = region_boss_no;
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_GetRegionBossRewardReq, true, 10f);
	}
}

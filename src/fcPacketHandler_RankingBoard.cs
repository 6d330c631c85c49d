/// <summary>
/// Requests ranking board data for the outpost, arena, world boss and player level boards, the
/// buddy version of each, the notorious boss board and the guild battle board. It also maps eleven
/// incoming ranking ack types to new message objects, returning null for any other type. Four
/// request methods take an index that never goes into the packet. Each stores it on the player info
/// singleton, in one field per board kind, before sending, so the value is already stored when the
/// reply comes back.
/// </summary>
public class fcPacketHandler_RankingBoard : fcPacketHandler
{
	/// <summary>
	/// Unlisted types fall through to null, and each listed type yields a new instance on every
	/// call.
	/// </summary>
	public override fcGameMessage FindPacketMessage(fcPacketType eType)
	{
		fcGameMessage result = null;
		switch (eType)
		{
		case fcPacketType.Packet_NotifyRankingBoardBaseInfoAck:
			result = new alnoDex_Packet_NotifyRankingBoardBaseInfoAck();
			break;
		case fcPacketType.Packet_GetOutpostRankingBoardInfoAck:
			result = new alnoDex_Packet_GetOutpostRankingBoardInfoAck();
			break;
		case fcPacketType.Packet_GetArenaRankingBoardInfoAck:
			result = new alnoDex_Packet_GetArenaRankingBoardInfoAck();
			break;
		case fcPacketType.Packet_GetWorldBossRankingBoardInfoAck:
			result = new alnoDex_Packet_GetWorldBossRankingBoardInfoAck();
			break;
		case fcPacketType.Packet_GetPlayerLevelRankingBoardInfoAck:
			result = new alnoDex_Packet_GetPlayerLevelRankingBoardInfoAck();
			break;
		case fcPacketType.Packet_GetBuddyOutpostRankingBoardInfoAck:
			result = new alnoDex_Packet_GetBuddyOutpostRankingBoardInfoAck();
			break;
		case fcPacketType.Packet_GetBuddyArenaRankingBoardInfoAck:
			result = new alnoDex_Packet_GetBuddyArenaRankingBoardInfoAck();
			break;
		case fcPacketType.Packet_GetBuddyWorldBossRankingBoardInfoAck:
			result = new alnoDex_Packet_GetBuddyWorldBossRankingBoardInfoAck();
			break;
		case fcPacketType.Packet_GetBuddyPlayerLevelRankingBoardInfoAck:
			result = new alnoDex_Packet_GetBuddyPlayerLevelRankingBoardInfoAck();
			break;
		case fcPacketType.Packet_GetNotoriousBossRankingBoardInfoAck:
			result = new alnoDex_Packet_GetNotoriousBossRankingBoardInfoAck();
			break;
		case fcPacketType.Packet_GetGuildBattleRankBoardAck:
			result = new alnoDex_Packet_GetGuildBattleRankBoardAck();
			break;
		}
		return result;
	}

	/// <summary>
	/// Only wday goes into the packet. index is saved to outpostRankingIndex first, and a later
	/// call overwrites it even if the earlier reply has not arrived.
	/// </summary>
	public void Packet_GetOutpostRankingBoardInfoReq(byte wday, int index)
	{
		fcPacket_GetOutpostRankingBoardInfoReq fcPacket_GetOutpostRankingBoardInfoReq = new fcPacket_GetOutpostRankingBoardInfoReq();
		fcSingleton<fcPlayerInfo>.Instance.outpostRankingIndex = index;
		fcPacket_GetOutpostRankingBoardInfoReq.wday = wday;
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_GetOutpostRankingBoardInfoReq, true, 10f);
	}

	public void Packet_GetArenaRankingBoardInfoReq()
	{
		fcPacket_GetArenaRankingBoardInfoReq packet = new fcPacket_GetArenaRankingBoardInfoReq();
		fcSingleton<fcNetManager>.Instance.Send(packet, true, 10f);
	}

	/// <summary>
	/// index goes to worldBossRankingIndex, a separate field from the buddy board's
	/// worldBossFriendRankingIndex, so the two boards keep their own stored index.
	/// </summary>
	public void Packet_GetWorldBossRankingBoardInfoReq(ushort boss_key, int index)
	{
		fcPacket_GetWorldBossRankingBoardInfoReq fcPacket_GetWorldBossRankingBoardInfoReq = new fcPacket_GetWorldBossRankingBoardInfoReq();
		fcSingleton<fcPlayerInfo>.Instance.worldBossRankingIndex = index;
		fcPacket_GetWorldBossRankingBoardInfoReq.boss_key = boss_key;
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_GetWorldBossRankingBoardInfoReq, true, 10f);
	}

	public void Packet_GetPlayerLevelRankingBoardInfoReq()
	{
		fcPacket_GetPlayerLevelRankingBoardInfoReq packet = new fcPacket_GetPlayerLevelRankingBoardInfoReq();
		fcSingleton<fcNetManager>.Instance.Send(packet, true, 10f);
	}

	/// <summary>
	/// Same pattern as the outpost request, but the index goes to outpostFriendRankingIndex,
	/// leaving the non-buddy index untouched.
	/// </summary>
	public void Packet_GetBuddyOutpostRankingBoardInfoReq(byte wday, int index)
	{
		fcPacket_GetBuddyOutpostRankingBoardInfoReq fcPacket_GetBuddyOutpostRankingBoardInfoReq = new fcPacket_GetBuddyOutpostRankingBoardInfoReq();
		fcSingleton<fcPlayerInfo>.Instance.outpostFriendRankingIndex = index;
		fcPacket_GetBuddyOutpostRankingBoardInfoReq.wday = wday;
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_GetBuddyOutpostRankingBoardInfoReq, true, 10f);
	}

	public void Packet_GetBuddyArenaRankingBoardInfoReq()
	{
		fcPacket_GetBuddyArenaRankingBoardInfoReq packet = new fcPacket_GetBuddyArenaRankingBoardInfoReq();
		fcSingleton<fcNetManager>.Instance.Send(packet, true, 10f);
	}

	/// <summary>
	/// Stores index in worldBossFriendRankingIndex and sends only boss_key, mirroring the non-buddy
	/// world boss request.
	/// </summary>
	public void Packet_GetBuddyWorldBossRankingBoardInfoReq(ushort boss_key, int index)
	{
		fcPacket_GetBuddyWorldBossRankingBoardInfoReq fcPacket_GetBuddyWorldBossRankingBoardInfoReq = new fcPacket_GetBuddyWorldBossRankingBoardInfoReq();
		fcSingleton<fcPlayerInfo>.Instance.worldBossFriendRankingIndex = index;
		fcPacket_GetBuddyWorldBossRankingBoardInfoReq.boss_key = boss_key;
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_GetBuddyWorldBossRankingBoardInfoReq, true, 10f);
	}

	public void Packet_GetBuddyPlayerLevelRankingBoardInfoReq()
	{
		fcPacket_GetBuddyPlayerLevelRankingBoardInfoReq packet = new fcPacket_GetBuddyPlayerLevelRankingBoardInfoReq();
		fcSingleton<fcNetManager>.Instance.Send(packet, true, 10f);
	}

	public void Packet_GetNotoriousBossRankingBoardInfoReq()
	{
		fcPacket_GetNotoriousBossRankingBoardInfoReq packet = new fcPacket_GetNotoriousBossRankingBoardInfoReq();
		fcSingleton<fcNetManager>.Instance.Send(packet, true, 10f);
	}

	/// <summary>
	/// This is the only request in this class sent through the static fcNetManagerExtend.Send. It
	/// also passes false as the second argument, where the others pass true.
	/// </summary>
	public void GetGuildBattleRankBoardReq()
	{
		fcPacket_GetGuildBattleRankBoardReq packet = new fcPacket_GetGuildBattleRankBoardReq();
		fcNetManagerExtend.Send(packet, false, 10f);
	}
}

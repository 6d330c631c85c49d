/// <summary>
/// Sends quest reward and region quest requests, and maps seven incoming quest ack types to new
/// message objects, returning null for any other type. GetRegionQuestInfoReq marks the player's
/// current region quest info as loading before it sends, and that is the only shared state this
/// class writes. The two reward requests just copy their arguments into packets.
/// </summary>
public class fcPacketHandler_Quest : fcPacketHandler
{
	public override fcGameMessage FindPacketMessage(fcPacketType eType)
	{
		fcGameMessage result = null;
		switch (eType)
		{
		case fcPacketType.Packet_GetActiveQuestInfoAck:
			result = new alnoDex_Packet_GetActiveQuestInfoAck();
			break;
		case fcPacketType.Packet_GetActiveQuestInfoListAck:
			result = new alnoDex_Packet_GetActiveQuestInfoListAck();
			break;
		case fcPacketType.Packet_GetQuestRewardAck:
			result = new alnoDex_Packet_GetQuestRewardAck();
			break;
		case fcPacketType.Packet_GetRegionQuestInfoListAck:
			result = new alnoDex_Packet_GetRegionQuestInfoListAck();
			break;
		case fcPacketType.Packet_GetRegionQuestInfoAck:
			result = new alnoDex_Packet_GetRegionQuestInfoAck();
			break;
		case fcPacketType.Packet_GetActiveRegionQuestInfoAck:
			result = new alnoDex_Packet_GetActiveRegionQuestInfoAck();
			break;
		case fcPacketType.Packet_GetRegionQuestRewardAck:
			result = new alnoDex_Packet_GetRegionQuestRewardAck();
			break;
		}
		return result;
	}

	public void GetQuestRewardReq(int questKey)
	{
		fcPacket_GetQuestRewardReq fcPacket_GetQuestRewardReq = new fcPacket_GetQuestRewardReq();
		fcPacket_GetQuestRewardReq.quest_key = questKey;
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_GetQuestRewardReq, true, 10f);
	}

	public void GetRegionQuestInfoReq(byte continent, byte region)
	{
		// The flag is set before the packet is built and sent, so it is already true while the
		// request is outstanding. Nothing in this class sets it back to false.
		fcSingleton<fcPlayerInfo>.Instance.curRegionQuestInfo._isLoading = true;
		fcPacket_GetRegionQuestInfoReq fcPacket_GetRegionQuestInfoReq = new fcPacket_GetRegionQuestInfoReq();
		fcPacket_GetRegionQuestInfoReq.continent = continent;
		fcPacket_GetRegionQuestInfoReq.region = region;
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_GetRegionQuestInfoReq, true, 10f);
	}

	/// <summary>
	/// All four arguments are copied into the packet unchanged, so the caller supplies both the
	/// region quest number and its continent, region and quest key.
	/// </summary>
	public void GetRegionQuestRewardReq(ulong region_quest_no, byte continent, byte region, int questkey)
	{
		fcPacket_GetRegionQuestRewardReq fcPacket_GetRegionQuestRewardReq = new fcPacket_GetRegionQuestRewardReq();
		fcPacket_GetRegionQuestRewardReq.region_quest_no = region_quest_no;
		fcPacket_GetRegionQuestRewardReq.continent = continent;
		fcPacket_GetRegionQuestRewardReq.region = region;
		fcPacket_GetRegionQuestRewardReq.quest_key = questkey;
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_GetRegionQuestRewardReq, true, 10f);
	}
}

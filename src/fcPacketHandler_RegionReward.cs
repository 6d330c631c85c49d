/// <summary>
/// Requests the region reward list and a single region's reward, and maps three region reward ack
/// types to new message objects, returning null for any other type.
/// </summary>
public class fcPacketHandler_RegionReward : fcPacketHandler
{
	public override fcGameMessage FindPacketMessage(fcPacketType eType)
	{
		fcGameMessage result = null;
		switch (eType)
		{
		case fcPacketType.Packet_GetRegionRewardInfoListAck:
			result = new alnoDex_Packet_GetRegionRewardInfoListAck();
			break;
		case fcPacketType.Packet_SetRegionRewardPointAck:
			result = new alnoDex_Packet_SetRegionRewardPointAck();
			break;
		case fcPacketType.Packet_GetRegionRewardAck:
			result = new alnoDex_Packet_GetRegionRewardAck();
			break;
		}
		return result;
	}

	public void Packet_Packet_GetRegionRewardInfoListReq()
	{
		fcPacket_GetRegionRewardInfoListReq fcPacket_GetRegionRewardInfoListReq = new fcPacket_GetRegionRewardInfoListReq();
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_GetRegionRewardInfoListReq, true, 10f);
	}

	/// <summary>
	/// Both int arguments are narrowed to byte without a range check, so 256 would be sent as 0.
	/// The order of the two assignments has no effect.
	/// </summary>
	public void GetRegionRewardReq(int continent, int region)
	{
		fcPacket_GetRegionRewardReq fcPacket_GetRegionRewardReq = new fcPacket_GetRegionRewardReq();
		fcPacket_GetRegionRewardReq._region = (byte)region;
		fcPacket_GetRegionRewardReq._continent = (byte)continent;
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_GetRegionRewardReq, true, 10f);
	}
}

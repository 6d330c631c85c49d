/*
 * Decodes an arena point value as a signed short, and defines an arena point reward request that
 * has no body fields.
 */
using UnityEngine;

public class fcPacket_SetArenaPointAck : fcPacketBase_Ack
{
	public short arena_point;

	public fcPacket_SetArenaPointAck()
	{
	}

	public override fcPacketType type
	{
		get { return fcPacketType.Packet_SetArenaPointAck; }
	}

	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		// arena_point is a short, so values run from -32768 to 32767.
		Deserialize(ref stream, ref arena_point);
	}
}

internal class fcPacket_GetAreanPointRewardReq : fcPacketBase_Req
{
	public fcPacket_GetAreanPointRewardReq()
	{
	}

	public override fcPacketType type
	{
		get { return fcPacketType.Packet_GetArenaPointRewardReq; }
	}
	
	protected override void _PacketToByte( ref fcByteStream stream )
	{
	}
}

/*
 * Keep-alive request and reply. Neither writes nor reads any body fields, so only their packet
 * types tell them apart.
 */
using UnityEngine;

public class fcPacket_KeepAliveReq : fcPacketBase_Req
{
	public fcPacket_KeepAliveReq()
	{
	}
	
	public override fcPacketType type
	{
		get { return fcPacketType.Packet_KeepAliveReq; }
	}
	
	protected override void _PacketToByte( ref fcByteStream stream )
	{
	}
}

public class fcPacket_KeepAliveAck : fcPacketBase_Ack
{
	public fcPacket_KeepAliveAck()
	{
	}
	
	public override fcPacketType type
	{
		get { return fcPacketType.Packet_KeepAliveAck; }
	}
	
	protected override void _ByteToPacket( ref fcByteStream stream )
	{
	}
}

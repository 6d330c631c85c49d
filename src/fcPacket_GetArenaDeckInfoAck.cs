/*
 * Decodes an arena deck as an array of ten ulong hero numbers, allocated before Deserialize gets
 * it.
 */
using UnityEngine;

public class fcPacket_GetArenaDeckInfoAck : fcPacketBase_Ack
{
	public ulong[] hero_no_list = new ulong[10];

	public fcPacket_GetArenaDeckInfoAck()
	{
	}
	
	public override fcPacketType type
	{
		get { return fcPacketType.Packet_GetArenaDeckInfoAck; }
	}
	
	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		Deserialize(ref stream, ref hero_no_list);
	}
}

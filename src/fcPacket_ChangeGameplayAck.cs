/*
 * Decodes a gameplay-change notice made of one ushort, gameplay_no, read from the stream.
 */
using UnityEngine;
public class fcPacket_ChangeGameplayAck : fcPacketBase_Ack
{
	public ushort gameplay_no;

	public fcPacket_ChangeGameplayAck()
	{
	}

	public override fcPacketType type
	{
		get { return fcPacketType.Packet_ChangeGameplayAck; }
	}

	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		Deserialize( ref stream, ref gameplay_no );

	}
}

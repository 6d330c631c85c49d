/*
 * Encodes a nickname creation as language_type followed by a 21-char name buffer, and decodes the
 * reply as a result byte followed by the name.
 */
using UnityEngine;
public class fcPacket_CreateNickNameReq: fcPacketBase_Req
{
	public byte language_type;
	public char[] nick_name = new char[ 21 ];

	public fcPacket_CreateNickNameReq( )
	{
	}

	public override fcPacketType type
	{
		get { return fcPacketType.Packet_CreateNickNameReq; }
	}
	
	protected override void _PacketToByte( ref fcByteStream stream )
	{
		Serialize( ref stream, language_type );
		Serialize( ref stream, nick_name );
	}
}
public class fcPacket_CreateNickNameAck: fcPacketBase_Ack
{
	public byte result;
	public char[] nick_name = new char[ 21 ];

	public fcPacket_CreateNickNameAck()
	{
	}

	public override fcPacketType type
	{
		get { return fcPacketType.Packet_CreateNickNameAck; }
	}
	
	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		//result
		Deserialize( ref stream, ref result );
		// The name is read into the 21-char buffer allocated with the reply packet.
		Deserialize( ref stream, ref nick_name );


	}
}

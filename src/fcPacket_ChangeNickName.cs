/*
 * Encodes a nickname change as language_type followed by a 21-char name buffer, and decodes the
 * reply as a result byte followed by the name in a buffer of the same size.
 */
using UnityEngine;
public class fcPacket_ChangeNickNameReq: fcPacketBase_Req
{
	public byte language_type;
	/// <summary>
	/// Request and reply buffers are both 21 chars long.
	/// </summary>
	public char[] nick_name = new char[ 21 ];

	public fcPacket_ChangeNickNameReq( )
	{
	}

	public override fcPacketType type
	{
		get { return fcPacketType.Packet_ChangeNickNameReq; }
	}
	
	protected override void _PacketToByte( ref fcByteStream stream )
	{
		Serialize( ref stream, language_type );
		Serialize( ref stream, nick_name );
	}
}
public class fcPacket_ChangeNickNameAck: fcPacketBase_Ack
{
	public byte result;
	public char[] nick_name = new char[ 21 ];

	public fcPacket_ChangeNickNameAck()
	{
	}

	public override fcPacketType type
	{
		get { return fcPacketType.Packet_ChangeNickNameAck; }
	}
	
	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		//result
		Deserialize( ref stream, ref result );
		Deserialize( ref stream, ref nick_name );


	}
}

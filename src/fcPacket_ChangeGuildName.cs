/*
 * Encodes a guild rename request and decodes its reply. The request writes player_no, guild_no,
 * language_type and a 25-char name buffer in that order; the reply reads result, player_no and the
 * name buffer.
 */
using UnityEngine;
public class fcPacket_ChangeGuildNameReq : fcPacketBase_Req
{
	public ulong player_no;
	public long guild_no;
	public byte language_type;
	public char[] guild_name = new char[ 25 ];

	public fcPacket_ChangeGuildNameReq( )
	{
	}

	public override fcPacketType type
	{
		get { return fcPacketType.Packet_ChangeGuildNameReq; }
	}
	
	protected override void _PacketToByte( ref fcByteStream stream )
	{
		Serialize( ref stream, player_no );
		Serialize( ref stream, guild_no );
		Serialize( ref stream, language_type );
		Serialize( ref stream, guild_name );
	}
}
public class fcPacket_ChangeGuildNameAck: fcPacketBase_Ack
{
	public byte result;
	public ulong player_no;
	public char[] guild_name = new char[ 25 ];

	public fcPacket_ChangeGuildNameAck()
	{
	}

	public override fcPacketType type
	{
		get { return fcPacketType.Packet_ChangeGuildNameAck; }
	}
	
	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		//result
		Deserialize( ref stream, ref result );
		Deserialize( ref stream, ref player_no );
		// The reply's name goes into a 25-char buffer allocated at construction, the same size as
		// the request's buffer.
		Deserialize( ref stream, ref guild_name );


	}
}

/*
 * Encodes the login request and decodes its reply: result, account_no, session_id and five
 * LoginPlayerInfo slots.
 */
using UnityEngine;

internal class fcPacket_LoginReq : fcPacketBase_Req
{
	public long account_no;
	public uint session_id;
	public byte os_type;
	public char[] token = new char[ 1025 ];

	public fcPacket_LoginReq()
	{
	}

	public override fcPacketType type
	{
		get { return fcPacketType.Packet_LoginReq; }
	}
	
	protected override void _PacketToByte( ref fcByteStream stream )
	{
		Serialize( ref stream, account_no );
		// token is written right after account_no, ahead of session_id and os_type.
		Serialize( ref stream, token );
		Serialize( ref stream, session_id );
		Serialize( ref stream, os_type );
	}
}

public class fcPacket_LoginAck : fcPacketBase_Ack
{
	public byte result;
	public ulong account_no;
	public uint session_id;
	public LoginPlayerInfo[] login_player_info = new LoginPlayerInfo[ 5 ];
	public fcPacket_LoginAck()
	{
	}
	
	public override fcPacketType type
	{
		get { return fcPacketType.Packet_LoginAck; }
	}

	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		//result
		Deserialize( ref stream, ref result );
		Deserialize( ref stream, ref account_no );
		Deserialize( ref stream, ref session_id );
		
		// All five slots are always read, each into a new LoginPlayerInfo, because the reply
		// carries no count field.
		for( int i=0; i<5; ++i )
		{
			login_player_info[ i ] = new LoginPlayerInfo();
			login_player_info[ i ].Deserialize( ref stream );
		}
	}
}

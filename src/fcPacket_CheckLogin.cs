/*
 * Builds the login-check request and decodes its reply, a result byte and the use_kakao_api flag.
 */
using UnityEngine;

internal class fcPacket_CheckLoginReq : fcPacketBase_Req
{
	public long account_no;
	public int client_version;
	public int data_version;
	public uint country_type;
	public ulong selected_player_no;
	public bool is_kakao_login;
	/// <summary>
	/// A 1025-char buffer allocated at construction.
	/// </summary>
	public char[] token = new char[ 1025 ];

	public fcPacket_CheckLoginReq()
	{
	}

	public override fcPacketType type
	{
		get { return fcPacketType.Packet_CheckLoginReq; }
	}
	
	protected override void _PacketToByte( ref fcByteStream stream )
	{
		Serialize( ref stream, account_no );
		Serialize( ref stream, client_version );
		Serialize( ref stream, data_version );
		// token is written third, between data_version and country_type, not in declaration order;
		// the receiver expects this sequence.
		Serialize( ref stream, token );
		Serialize( ref stream, country_type );
		Serialize( ref stream, selected_player_no );
		Serialize( ref stream, is_kakao_login );
	}
}

public class fcPacket_CheckLoginAck : fcPacketBase_Ack
{
	public byte result;
	public bool use_kakao_api;
	public fcPacket_CheckLoginAck()
	{
	}

	public override fcPacketType type
	{
		get { return fcPacketType.Packet_CheckLoginAck; }
	}
	
	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		//result
		Deserialize( ref stream, ref result );
		Deserialize( ref stream, ref use_kakao_api );

	}
}

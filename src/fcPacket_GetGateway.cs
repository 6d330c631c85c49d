/*
 * Asks for a gameplay server for the selected player and gameplay_no, and decodes the reply's
 * result, dns name, ip, port and gameplay_no.
 */
using UnityEngine;

internal class fcPacket_GetGameplayReq : fcPacketBase_Req
{
	public ulong selected_player_no;
	public ushort gameplay_no;
	public fcPacket_GetGameplayReq()
	{
	}

	public override fcPacketType type
	{
		get { return fcPacketType.Packet_GetGameplayReq; }
	}
	
	protected override void _PacketToByte( ref fcByteStream stream )
	{
		Serialize( ref stream, selected_player_no );
		Serialize( ref stream, gameplay_no );
	}
}
public class fcPacket_GetGameplayAck : fcPacketBase_Ack
{
	public byte result;
	public uint ip;
	public ushort port;
	public ushort gameplay_no;
	public char[] dns = new char[ 66 ];

	public fcPacket_GetGameplayAck()
	{
	}
	
	public override fcPacketType type
	{
		get { return fcPacketType.Packet_GetGameplayAck; }
	}
	
	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		Deserialize( ref stream, ref result );
		// dns is read before ip and port, though it is declared after them; the read order, not
		// the field order, sets the layout.
		Deserialize( ref stream, ref dns );
		Deserialize( ref stream, ref ip );
		Deserialize( ref stream, ref port );
		Deserialize( ref stream, ref gameplay_no );
		
	}
}

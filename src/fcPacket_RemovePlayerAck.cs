/*
 * Decodes a removal notice: a remove_player_type byte followed by the affected account_no.
 */
using UnityEngine;
public class fcPacket_RemovePlayerAck : fcPacketBase_Ack
{
	public byte remove_player_type;
	public ulong account_no;

	public fcPacket_RemovePlayerAck()
	{
	}

	public override fcPacketType type
	{
		get { return fcPacketType.Packet_RemovePlayerAck; }
	}
	
	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		Deserialize( ref stream, ref remove_player_type );
		Deserialize( ref stream, ref account_no );
		
	}
}

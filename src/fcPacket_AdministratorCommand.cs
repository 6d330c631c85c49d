/*
 * Admin command packets. The request sends the command text as a fixed-size char array. The
 * acknowledgement reads a command byte, a result byte and an int parameter, in that order.
 */
using UnityEngine;

class fcPacket_AdminCommandReq : fcPacketBase_Req
{
	public char[]			admin_command = new char[ 256 + 1 ];
	
	
	public override fcPacketType type { get { return fcPacketType.Packet_AdminCommandReq; } }
	
	
	protected override void _PacketToByte( ref fcByteStream stream )
	{
		Serialize( ref stream, admin_command );
	}
}

public class fcPacket_AdminCommandAck : fcPacketBase_Ack
{
	public byte				admin_command;
	public byte				result;
	public int				param_value1;
	
	
	public override fcPacketType type { get { return fcPacketType.Packet_AdminCommandAck; } }
	
	
	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		Deserialize( ref stream, ref admin_command );
		Deserialize( ref stream, ref result );
		Deserialize( ref stream, ref param_value1 );
	}
}

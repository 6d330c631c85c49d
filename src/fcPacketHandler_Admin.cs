/*
 * Handles admin packets: maps two incoming packet types to new message objects, returning null for
 * others, and sends an admin command request built from a string.
 */
using System;
using UnityEngine;

public class fcPacketHandler_Admin : fcPacketHandler
{
	public fcPacketHandler_Admin()
	{
	}
	
	public override fcGameMessage FindPacketMessage(fcPacketType eType)
	{
		switch(eType)
		{
		case fcPacketType.Packet_AdminCommandAck: return new alnoDex_Packet_AdminCommandAck();
		case fcPacketType.Packet_AuthorizeReq:			     return new alnoDex_Packet_AuthorizeReq();
		}
		
		return null;
	}
	
	public void Packet_AdminCommandReq( string admin_command )
	{
		fcPacket_AdminCommandReq req = new fcPacket_AdminCommandReq();
		// Copies the command characters into the request's buffer from index 0; CopyTo throws
		// ArgumentOutOfRangeException if the buffer is shorter than admin_command.Length.
		admin_command.CopyTo(0, req.admin_command, 0, admin_command.Length );
		fcSingleton<fcNetManager>.Instance.Send (req, false, 10f);
	}

	public void Packet_AdminCommandString(ADMIN_COMMAND admin_type, string commandString)
	{
	}
}

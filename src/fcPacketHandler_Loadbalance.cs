/*
 * Packet handler that holds a gameplay number and maps no packet type to a message.
 */
using UnityEngine;

public class fcPacketHandler_Loadbalance : fcPacketHandler {

    public short p_gameplay_no { get; set; }

	public fcPacketHandler_Loadbalance() { } 

	public override fcGameMessage FindPacketMessage(fcPacketType eType)
	{
		return null;
	}	
	
}

/*
 * Constructing any handler registers it with fcNetManager; FindPacketMessage defaults to null.
 */
using UnityEngine;

public class fcPacketHandler {
	public fcPacketHandler()
	{
		fcNetManager.AddHandler( this );
	}

	public virtual fcGameMessage FindPacketMessage( fcPacketType eType ) { return null; }
}

/*
 * Decodes a keep-alive reply and nothing more. SetData parses the packet into a local that is then
 * dropped, and Update returns false at once.
 */
using UnityEngine;

//-------------------------------------------------------------------------------------------------
//-------------------------------------------------------------------------------------------------
public class alnoDex_Packet_KeepAliveAck : fcGameMessage
{
	//-------------------------------------------------------------------------------------------------
	public					alnoDex_Packet_KeepAliveAck() {}

	//-------------------------------------------------------------------------------------------------
	public	override		void	SetData(byte[] pData)
	{
		fcPacket_KeepAliveAck	packet	= new fcPacket_KeepAliveAck(); packet.ByteToPacket(pData);
	}
	
	//-------------------------------------------------------------------------------------------------
	public	override		bool	Update()
	{
		return false;
	}
}

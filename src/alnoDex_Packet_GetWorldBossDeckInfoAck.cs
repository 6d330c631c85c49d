/*
 * Loads the world boss deck from a server reply. SetData decodes the bytes into the held packet,
 * and Update passes its hero number list to the player info.
 */
using UnityEngine;

public class alnoDex_Packet_GetWorldBossDeckInfoAck : fcGameMessage
{
	fcPacket_GetWorldBossDeckInfoAck _ack = new fcPacket_GetWorldBossDeckInfoAck();

	public alnoDex_Packet_GetWorldBossDeckInfoAck()
	{
	}							
	
	public override void SetData(byte[] pData)
	{
		_ack.ByteToPacket(pData);
	}
	
	public override bool Update()
	{
		fcSingleton<fcPlayerInfo>.Instance.SetWorldBossDeck(_ack.hero_no_list);

		return false;
	}
}

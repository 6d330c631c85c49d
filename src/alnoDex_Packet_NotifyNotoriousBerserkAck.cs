/*
 * When this notification arrives, creates the berserk UI through the battle UI manager. The
 * decoded packet fields are not read.
 */
using UnityEngine;

public class alnoDex_Packet_NotifyNotoriousBerserkAck : fcGameMessage
{
    public fcPacket_NotifyNotoriousBerserkAck _ack	= new fcPacket_NotifyNotoriousBerserkAck();

    public alnoDex_Packet_NotifyNotoriousBerserkAck()
    { }
	
	public override void SetData( byte[] pData )
    {
        _ack.ByteToPacket(pData);
    }

    public override bool Update()
	{
		fcBattleUIManager.instance.CreateBerserkUI();

		return false;
	}
}

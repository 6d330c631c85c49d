/*
 * Decodes the finish-boss reply into the public _ack field. Update leaves it untouched, so any
 * effect comes from code that reads _ack directly.
 */
using UnityEngine;

public class alnoDex_Packet_FinishNotoriousBossAck : fcGameMessage
{
    public fcPacket_FinishNotoriousBossAck _ack	= new fcPacket_FinishNotoriousBossAck();

    public alnoDex_Packet_FinishNotoriousBossAck()
    { }
	
	public override void SetData( byte[] pData )
    {
        _ack.ByteToPacket(pData);
    }

    public override bool Update()
	{
		// Update 처리는 game flow에서
		return false;
	}
}

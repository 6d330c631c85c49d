/*
 * Marks today's guild attendance when the server answers an attend request.
 */
using UnityEngine;

public class alnoDex_Packet_AttendGuildAck : fcGameMessage
{
    public fcPacket_AttendGuildAck _ack	= new fcPacket_AttendGuildAck();

    public alnoDex_Packet_AttendGuildAck()
    { }
	
	public override void SetData( byte[] pData )
    {
        _ack.ByteToPacket(pData);
    }

    public override bool Update()
	{
		// Results 0 and 1 both set the flag; any other result leaves it unchanged.
		if(	_ack.result == 0 || _ack.result == 1 )
			fcSingleton<fcGuildManager>.Instance.SetAttend_Today(true);

		return false;
	}
}

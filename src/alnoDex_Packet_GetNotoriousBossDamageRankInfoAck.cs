/*
 * Passes each damage ranking chunk, with its entry count, to the guild manager. Update returns
 * false whether or not send_complete is set, so no UI is messaged here.
 */
using UnityEngine;

public class alnoDex_Packet_GetNotoriousBossDamageRankInfoAck : fcGameMessage
{
    public fcPacket_GetNotoriousBossDamageRankInfoAck _ack	= new fcPacket_GetNotoriousBossDamageRankInfoAck();

    public alnoDex_Packet_GetNotoriousBossDamageRankInfoAck()
    { }
	
	public override void SetData( byte[] pData )
    {
        _ack.ByteToPacket(pData);
    }

    public override bool Update()
	{
		fcSingleton<fcGuildManager>.Instance.SetBossDamageRankInfo(_ack.info_count, _ack.info);

		if( !_ack.send_complete )
			return false ;
		
		return false;
	}
}

/*
 * Two battle messages carry abnormal-state data. In each, SetData decodes the packet into a field,
 * and Update, which reads that field, hands it to the shared fcBattleManager. The single form
 * calls UpdateAbnormalInfo, and the list form appends its entries to lstAbnormalInfo.
 */
using System.Collections.Generic;
using UnityEngine;

public class alnoDex_Packet_AbnormalInfoAck : fcGameMessage
{
	AbnormalInfo _abnormal = new AbnormalInfo();

	public alnoDex_Packet_AbnormalInfoAck()
	{
	}
	public override bool p_is_battle_message
	{
		get { return true; }
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_AbnormalInfoAck pPacket = new fcPacket_AbnormalInfoAck();
		pPacket.ByteToPacket(pData);

		_abnormal = pPacket.abnormal;
	}

	public override bool Update()
	{
		fcBattleManager.Instance.UpdateAbnormalInfo( _abnormal );
		
		return false;
	}
}


public class alnoDex_Packet_AbnormalInfoListAck : fcGameMessage
{
	List< AbnormalInfo > _abnormal_list;

	public alnoDex_Packet_AbnormalInfoListAck()
	{
	}
	public override bool p_is_battle_message
	{
		get { return true; }
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_AbnormalInfoListAck pPacket = new fcPacket_AbnormalInfoListAck();
		pPacket.ByteToPacket(pData);

		_abnormal_list = new List< AbnormalInfo >();
		int count = pPacket.count;
		// Only the first count slots are read and null slots are dropped, so a count of 3 with
		// slot 1 null stores two entries.
		for ( int i = 0; i < count; ++i )
		{
            if ( pPacket.abnormal[ i ] != null )
            {
                _abnormal_list.Add(pPacket.abnormal[i]);
            }            
		}
	}

	public override bool Update()
	{
		foreach ( AbnormalInfo abnormal in _abnormal_list )
		{
			fcBattleManager.Instance.lstAbnormalInfo.Add(abnormal);
		}

		return false;
	}
}

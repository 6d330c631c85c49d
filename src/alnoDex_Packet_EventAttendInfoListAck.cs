/*
 * Decodes a list of event attendance records. SetData reads the count from the packet and keeps
 * the non-null entries among the first that many, and Update returns false without changing other
 * state.
 */
using System.Collections.Generic;

public class alnoDex_Packet_EventAttendInfoListAck : fcGameMessage
{
	private byte _info_cnt = 0;
	private List<EventAttendInfo> _event_attend_infos = new List<EventAttendInfo>();

	public alnoDex_Packet_EventAttendInfoListAck()
	{
	}
	
	public override void	SetData(byte[] pData)
	{	
		fcPacket_EventAttendInfoListAck pPacket = new fcPacket_EventAttendInfoListAck();
		pPacket.ByteToPacket(pData);
		
		this._info_cnt = pPacket.event_attend_info_cnt;
		
		// The loop is bounded by the packet's count byte, so at most 255 entries are read.
		for(int i = 0; i < this._info_cnt; ++i)
		{
			if (pPacket.event_attend_info[i] != null)
			{
				this._event_attend_infos.Add(pPacket.event_attend_info[i]);
			}
		}
	}
	
	public override bool Update()
	{
		for(int i = 0; i < this._event_attend_infos.Count; ++i)
		{
		}
		
		return false;
	}
}

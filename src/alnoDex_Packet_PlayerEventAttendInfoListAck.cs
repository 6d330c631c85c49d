/*
 * Decodes the player's event attendance records. SetData keeps the result and the non-null entries
 * among the first count entries, and Update checks the result and returns false either way without
 * changing other state.
 */
using System.Collections.Generic;

public class alnoDex_Packet_PlayerEventAttendInfoListAck : fcGameMessage
{
	private byte _result = 0;
	private byte _info_cnt = 0;
	private List<PlayerEventAttendInfo> _player_event_attend_infos = new List<PlayerEventAttendInfo>();

	public alnoDex_Packet_PlayerEventAttendInfoListAck()
	{
	}
	
	public override void	SetData(byte[] pData)
	{	
		fcPacket_PlayerEventAttendInfoListAck pPacket = new fcPacket_PlayerEventAttendInfoListAck();
		pPacket.ByteToPacket(pData);
		
		this._result = pPacket.result;
		this._info_cnt = pPacket.player_event_attend_info_cnt;
		
		// The count is a byte, so at most 255 entries are read, and skipping null entries can
		// leave the list shorter than the count.
		for(int i = 0; i < this._info_cnt; ++i)
		{
			if (pPacket.player_event_attend_info[i] != null)
			{
				this._player_event_attend_infos.Add(pPacket.player_event_attend_info[i]);
			}
		}
	}
	
	public override bool Update()
	{
        if (this._result != (int)PACKET_ERROR_TYPE.PACKET_ERROR_TYPE_SUCCESS)
        {
			return false;
		}

		for(int i = 0; i < this._player_event_attend_infos.Count; ++i)
		{
		}
		
		return false;
	}
}

/*
 * Replaces the player's event dungeon detail list with the entries the server sent. SetData stops
 * at the packet's count, the array's length or the first entry with event number 0, whichever
 * comes first; Update clears the list and adds what was kept.
 */
using UnityEngine;

using System.Collections.Generic;

public class alnoDex_Packet_EventDungeonDetailInfoListAck : fcGameMessage 
{
	bool send_complete;
	private List<EventDungeonDetailInfo> event_dungeon_detail_info = new List<EventDungeonDetailInfo>();

	public alnoDex_Packet_EventDungeonDetailInfoListAck()
	{}

	public override void SetData(byte[] pData)
	{
		var packet = new fcPacket_EventDungeonDetailInfoListAck();
		packet.ByteToPacket(pData);

		send_complete = packet.send_complete;

		for (int i = 0; i < packet.event_dungeon_detail_info_cnt; ++i)
		{
			if (packet.event_dungeon_detail_info.Length <= i)
				break;

			if (packet.event_dungeon_detail_info[i]._event_no == 0)
				break;

			event_dungeon_detail_info.Add(packet.event_dungeon_detail_info[i]); 
		}
	}

	public override bool Update()
	{
		fcSingleton<fcPlayerInfo>.Instance.p_lstEventDungeonDetail.Clear();
		fcSingleton<fcPlayerInfo>.Instance.p_lstEventDungeonDetail.AddRange(event_dungeon_detail_info);

		return false;
	}
}

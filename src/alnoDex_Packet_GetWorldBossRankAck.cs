/*
 * SetData sorts the server's world boss rank entries by ascending rank and stores the sorted array
 * in the battle manager. Update only sends the world boss slide message 2.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class alnoDex_Packet_GetWorldBossRankAck : fcGameMessage
{
	public alnoDex_Packet_GetWorldBossRankAck()
	{
	}
	
	private int _result;
	private ushort _boss_key;
	
	public override void SetData(byte[] pData)
	{			
		fcPacket_GetWorldBossRankAck ack = new fcPacket_GetWorldBossRankAck();
		ack.ByteToPacket(pData);	
		_result = ack.result;
		_boss_key = ack.boss_key;
		
		// The entries are copied into a new list, so sorting leaves the packet's own array in its
		// received order.
		var worldBossRankInfos = new List<WorldBossRankInfo>(ack._world_boss_rank_infos);
		
		// Example: ranks 3, 1, 2 come out as 1, 2, 3. List.Sort is not stable, so entries with
		// equal rank may come out in any order.
		worldBossRankInfos.Sort((WorldBossRankInfo x, WorldBossRankInfo y) => 
			                        {
			if(x._rank < y._rank) return -1;
			if(x._rank > y._rank) return 1;					
			return 0;
		});
		
		fcSingleton<fcBattleManager>.Instance.worldBossRankInfos = worldBossRankInfos.ToArray();
	}	
	
	public override bool Update()
	{
		fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Mission_WorldBoss, 2);
		return false;
	}
}

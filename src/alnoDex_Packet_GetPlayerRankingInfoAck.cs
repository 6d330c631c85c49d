/*
 * SetData copies the arena, outpost and world boss ranks from a server reply into fields. Update
 * stores them in shared state and sends the lobby slide its Ranking message.
 */
using UnityEngine;


public class alnoDex_Packet_GetPlayerRankingInfoAck : fcGameMessage
{
	int _arena_rank;
	int _outpost_rank;
	int _world_boss_rank;

	public alnoDex_Packet_GetPlayerRankingInfoAck()
	{
	}
	
	public override void SetData(byte[] pData)
	{
		fcPacket_GetPlayerRankingInfoAck ack = new fcPacket_GetPlayerRankingInfoAck();
		ack.ByteToPacket(pData);
		
		_arena_rank = ack.arena_rank;
		_outpost_rank = ack.outpost_rank;
		_world_boss_rank = ack.world_boss_rank;
	}
	
	
	public override bool Update()
	{
		fcSingleton<fcPlayerInfo>.Instance.arenaBasicInfo._arenaRanking = _arena_rank;
		fcSingleton<fcPlayerInfo>.Instance.outpostInfo.rank = _outpost_rank;
		// The world boss info reply writes this same battle manager field, so whichever reply is
		// handled last decides the value.
		fcSingleton<fcBattleManager>.Instance.worldBossCurrentRanking = _world_boss_rank;

		fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Hero_Lobby, (int)fcE_SlideHeroLobbyMessage.Ranking);

		return false;
	}
}

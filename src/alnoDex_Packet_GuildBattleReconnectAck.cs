/*
 * Restores the guild battle enemy after a reconnect. The enemy guild and nick names are copied
 * into a new arena enemy rank info for the battle manager, and the enemy deck's rank and info
 * become the arena enemy deck.
 */
using System;

public class alnoDex_Packet_GuildBattleReconnectAck : fcGameMessage
{
	public fcPacket_GuildBattleReconnectAck _ack = new fcPacket_GuildBattleReconnectAck();

	public alnoDex_Packet_GuildBattleReconnectAck()
	{
	
	}

	public override void SetData(byte[] pData)
	{
		_ack.ByteToPacket(pData);
	}

	public override bool Update()
	{
		ArenaEnemyRankInfo info = new ArenaEnemyRankInfo();

		// Copies the full length of each packet name array, so the target arrays in
		// ArenaEnemyRankInfo must be at least as long.
		Array.Copy(_ack._enemy_guild_name, info._guild_name, _ack._enemy_guild_name.Length);
		Array.Copy(_ack._enemy_nick_name, info._nick_name, _ack._enemy_nick_name.Length);

		fcSingleton<fcBattleManager>.Instance.SetArenaEnemyRankInfo(info);

		fcSingleton<fcBattleManager>.Instance.SetArenaEnemyDeck(_ack._enemy_deck._enemy_rank, _ack._enemy_deck._enemy_Info);

		return false;
	}
}

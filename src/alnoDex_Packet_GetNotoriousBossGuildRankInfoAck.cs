/*
 * On result 0, records the guild's boss rank and ranked user count. This happens only when the
 * packet's guild number matches the player's current guild; ranks for other guilds are dropped.
 */
using UnityEngine;

public class alnoDex_Packet_GetNotoriousBossGuildRankInfoAck : fcGameMessage
{
    public fcPacket_GetNotoriousBossGuildRankInfoAck _ack	= new fcPacket_GetNotoriousBossGuildRankInfoAck();

    public alnoDex_Packet_GetNotoriousBossGuildRankInfoAck()
    { }
	
	public override void SetData( byte[] pData )
    {
        _ack.ByteToPacket(pData);
    }

    public override bool Update()
	{
		if(_ack.result == 0)
		{
			if(_ack.guild_no == fcSingleton<fcGuildManager>.Instance.p_Player_guild.p_GuildNo)
				fcSingleton<fcGuildManager>.Instance.SetGuildBossRank(_ack.guild_rank, _ack.guild_rank_user_count);
		}

		return false;
	}
}

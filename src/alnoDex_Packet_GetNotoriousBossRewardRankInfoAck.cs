/*
 * Builds a ranking entry for the player's own guild from its level, its name and the packet's
 * rank. It hands that entry to the guild manager with the packet's ranking chunk, reward flag and
 * participant count. The boss reward popup is messaged only once send_complete marks the final
 * chunk.
 */
using UnityEngine;

public class alnoDex_Packet_GetNotoriousBossRewardRankInfoAck : fcGameMessage
{
    public fcPacket_GetNotoriousBossRewardRankInfoAck _ack	= new fcPacket_GetNotoriousBossRewardRankInfoAck();

    public alnoDex_Packet_GetNotoriousBossRewardRankInfoAck()
    { }
	
	public override void SetData( byte[] pData )
    {
        _ack.ByteToPacket(pData);
    }

    public override bool Update()
	{
		NotoriousBossRewardRankInfo guildData = new NotoriousBossRewardRankInfo();
		guildData.guild_level = fcSingleton<fcGuildManager>.Instance.p_Player_guild.p_Level;
        string guildname = fcSingleton<fcGuildManager>.Instance.p_Player_guild.p_Name;
        // CopyTo needs guild_name to hold at least guildname.Length characters, or it throws.
        guildname.CopyTo(0, guildData.guild_name, 0, guildname.Length);
		guildData.rank = (short)_ack.player_guild_rank;
		fcSingleton<fcGuildManager>.Instance.SetBossRewardRankInfo(_ack.info_count, _ack.info, _ack.send_complete, guildData, (fcE_GuildRewardFlag)_ack.complete_reward, _ack.player_guild_participant_cnt);

		if( !_ack.send_complete )
			return false;
		
		fcUIManager.SendUIMessage( fcE_UI_Type.Popup_Hero_Lobby_Guild_RegionBossReward );

		return false;
	}
}

/*
 * Applies a boss info update only if the packet's guild number matches the player's current guild.
 * The current boss info takes the packet's data, and the guild stores the damage and reward sums.
 * The boss records whether the change arrived during the battle scene, and then the guild main
 * popup is messaged.
 */
using UnityEngine;

public class alnoDex_Packet_SetNotoriousBossInfoAck : fcGameMessage
{
    public fcPacket_SetNotoriousBossInfoAck _ack	= new fcPacket_SetNotoriousBossInfoAck();

    public alnoDex_Packet_SetNotoriousBossInfoAck()
    { }
	
	public override void SetData( byte[] pData )
    {
        _ack.ByteToPacket(pData);
    }

    public override bool Update()
	{	
		fcGuildInfo guild = fcSingleton<fcGuildManager>.Instance.p_Player_guild;
		if( _ack.guild_no != guild.p_GuildNo )
			return false;
		//--------------------------------
		fcGuildBossInfo bossInfo = fcSingleton<fcGuildManager>.Instance.p_Current_BossInfo;
		bossInfo.Update(_ack.boss_info);

		guild.UpdateNotoriousBossInfoValueSum(_ack.sum_notorious_damage, _ack.sum_notorious_reward);

		// This is true only when the current scene type is BattleScene, and false in any other
		// scene.
		bossInfo.p_ChangeBoss_in_battleRoom = ( fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.BattleScene );

		//Notify
		fcUIManager.SendUIMessage( fcE_UI_Type.Popup_Hero_Lobby_Guild_Main );

		return false;
	}
}

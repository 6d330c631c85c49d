/// <summary>
/// Applies the guild battle enemy list reply. The whole acknowledgement goes to the guild manager
/// as match info, and its reward, battle and reward finish times, and battle user info with count
/// are then stored separately. The battle user popup is opened if it is missing or inactive, and
/// otherwise told to refresh its user info; either way, this happens after the data is stored.
/// </summary>
public class alnoDex_Packet_GetGuildBattleEnemyListAck : fcGameMessage
{
	public fcPacket_GetGuildBattleEnemyListAck _ack = new fcPacket_GetGuildBattleEnemyListAck();

	public alnoDex_Packet_GetGuildBattleEnemyListAck()
	{
	
	}

	public override void SetData(byte[] pData)
	{
		_ack.ByteToPacket(pData);
	}

	public override bool Update()
	{
		fcSingleton<fcGuildManager>.Instance.SetGuildMatchInfo( _ack );

		fcSingleton<fcGuildManager>.Instance.SetGuildBattleReward( _ack._complete_reward );
		fcSingleton<fcGuildManager>.Instance.SetBattle_FinishTime( _ack._battle_finish_time_sec );
		fcSingleton<fcGuildManager>.Instance.SetReward_FinishTime( _ack._reward_finish_time_sec );
		fcSingleton<fcGuildManager>.Instance.SetGuildBattleUserInfo( _ack._battle_userInfo, _ack._guild_battle_count );

		fcUI_GuildBattle_BattleUserPopup ui = fcSingleton<fcUIManager>.Instance.GetUI<fcUI_GuildBattle_BattleUserPopup>( fcE_UI_Type.Popup_GuildBattle_BattleUserPopup );
		if (ui == null || !ui.IsActive)
        {
			fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_GuildBattle_BattleUserPopup);
		}
		else
		{
			fcUIManager.SendUIMessage(fcE_UI_Type.Popup_GuildBattle_BattleUserPopup, (int)fcUI_GuildBattle_BattleUserPopup.fcE_Sub_Type.UserInfoRefresh);
        }

		return false;
	}
}

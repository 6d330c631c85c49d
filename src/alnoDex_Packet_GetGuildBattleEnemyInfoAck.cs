/// <summary>
/// Handles the reply to a guild battle enemy detail request. If the result is nonzero or the enemy
/// is already in a battle, it requests a fresh enemy list instead. Otherwise it stores the enemy's
/// player number, playing flag and deck in the guild manager, then asks the battle user popup to
/// show that player's details.
/// </summary>
public class alnoDex_Packet_GetGuildBattleEnemyInfoAck : fcGameMessage
{
	public fcPacket_GetGuildBattleEnemyInfoAck _ack = new fcPacket_GetGuildBattleEnemyInfoAck();

	public alnoDex_Packet_GetGuildBattleEnemyInfoAck()
	{
	
	}

	public override void SetData(byte[] pData)
	{
		_ack.ByteToPacket(pData);
	}

	public override bool Update()
	{
		if(_ack._result != 0)
        {
			fcSingleton<fcNetManager>.Instance.m_packetHandler_GuildBattle.GetGuildBattleEnemyListReq();

			return false;
		}

		if(_ack._enemy_is_playing_battle == true)
        {
			fcSingleton<fcNetManager>.Instance.m_packetHandler_GuildBattle.GetGuildBattleEnemyListReq();

			return false;
        }

		fcSingleton<fcGuildManager>.Instance.SetShowDetailUserInfo( _ack._enemy_player_no, _ack._enemy_is_playing_battle, _ack._guild_battle_enemy_deck );

		fcUIManager.SendUIMessage( fcE_UI_Type.Popup_GuildBattle_BattleUserPopup, (int)fcUI_GuildBattle_BattleUserPopup.fcE_Sub_Type.ShowDetailUser, (object)_ack._enemy_player_no );

		return false;
	}
}

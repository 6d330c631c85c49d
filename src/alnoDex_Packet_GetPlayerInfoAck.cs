/// <summary>
/// Loads the player's basic info from the server into the player info singleton and runs the setup
/// that depends on it. Update copies the fields, caps the talent preset index, resets guild and
/// community state, loads the user config, passes the player to the Tapjoy and GLink integrations,
/// checks the talent point tutorial and restores the last played stage. Steps later in Update read
/// values written by earlier ones, so their order matters.
/// </summary>
public class alnoDex_Packet_GetPlayerInfoAck : fcGameMessage
{
	private PlayerInfo _playerInfo = new PlayerInfo();

	public alnoDex_Packet_GetPlayerInfoAck()
	{
		
	}
	
	public override void SetData( byte[] pData )
	{
		fcPacket_GetPlayerInfoAck p = new fcPacket_GetPlayerInfoAck();
		p.ByteToPacket( pData );
		
		// Replaces the default object made by the field initialiser with the one decoded from the
		// packet.
		this._playerInfo = p._playerInfo;
	}
	
	public override bool Update( )
	{
		fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.account_no					= this._playerInfo._account_no;
		fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.player_no					= this._playerInfo._player_no;
		fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.level						= this._playerInfo._level;
		fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.exp							= this._playerInfo._exp;
		// The name arrives in packet form and goes through ConvertString before it is stored as
		// text.
		fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.name							= fcNetManager.ConvertString(this._playerInfo._name);
		// Gold and reward carat go through the singleton's own members, not playerBasicInfo.
		fcSingleton<fcPlayerInfo>.Instance.CurrentGold									= this._playerInfo._gold;
		fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.purchase_carat				= this._playerInfo._purchase_carat;
		fcSingleton<fcPlayerInfo>.Instance.p_reward_carat								= this._playerInfo._reward_carat;
		fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.honor						= this._playerInfo._honor;
		fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.stamina						= this._playerInfo._stamina;
		fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.energy						= this._playerInfo._energy;
		fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.mileage						= this._playerInfo._mileage;
		fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.talent_point					= this._playerInfo._talent_point;
		// The index is capped at 3 before it is stored, so 5 from the server becomes 3 and 2 stays
		// 2.
		fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.talent_point_index			= (byte)UnityEngine.Mathf.Min((int)this._playerInfo._talent_point_index, 3);
		// Receives the stored index by ref, so CheckTalentPointPresetPremium can change it
		// further; it has to run after the cap above.
		fcSingleton<fcPlayerInfo>.Instance.CheckTalentPointPresetPremium( ref fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.talent_point_index, false );
		fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.guild_no						= this._playerInfo._guild_no;
		fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.guild_point					= this._playerInfo._guild_point;
		fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.guild_member_grade			= this._playerInfo._guild_member_grade;
		fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.costume_level				= this._playerInfo._costume_level;
		fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.costume_exp					= this._playerInfo._costume_exp;
		fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.first_cashproductBuy			= this._playerInfo._is_first_buy;
		fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.preminum_endTime				= this._playerInfo._preminumExpireTime;
        fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.visit_view_type              = this._playerInfo._visit_view_type;
		fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.authlevel					= (AUTH_LEVEL)this._playerInfo._authlevel;
		
		fcSingleton<fcGuildManager>.Instance.GuildInfoReset();

		fcSingleton<fcPlayerInfo>.Instance.p_community_info.ClearAll();
		// Loading the user config must come before the SetLastPlayStageKey call at the end, which
		// reads lastPlayMissionStageKey from it.
		fcSingleton<fcUserConfig>.Instance.LoadUserConfig();
		
		// Runs only when a Tapjoy instance exists; otherwise the Tapjoy user setup is skipped.
		if(fcTapjoy.p_instance)
		{
			int _server_no = 0;
			// The server number is always 1 here, overwriting the 0 set just before.
			_server_no = 1;
			
			// The user id joins player number, load balancer world number and server number with
			// commas, for example 1234,7,1.
			fcTapjoy.p_instance.SetUserID ( this._playerInfo._player_no.ToString() + "," + fcSingleton<fcPlayerInfo>.Instance.p_game_server_info.p_load_balancer_check_world_no.ToString() + "," + _server_no.ToString() );
			// Uses the level already copied into playerBasicInfo above.
			fcTapjoy.p_instance.SetUserLevel( fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.level );
		}
		
		GLink.sharedInstance().syncGameUserId(_playerInfo._player_no.ToString());
		
		// Placed after talent_point is set, so the tutorial condition check sees the new value.
		fcSingleton<fcTutorialManager>.Instance.CheckConditionType(fcE_Tutorial_Condition_Type.Player_TalentPoint);
		
		fcSingleton<fcBattleManager>.Instance.SetLastPlayStageKey( fcSingleton<fcUserConfig>.Instance.lastPlayMissionStageKey );

		return false;
	}
}

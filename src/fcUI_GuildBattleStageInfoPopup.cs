/// <summary>
/// Start popup of a guild battle (squad war) fight: shows the guild battle deck and starts the fight
/// against the member of the other guild whose deck the squad war list opened.
/// </summary>
public class fcUI_GuildBattleStageInfoPopup : fcUI_StageInfoPopupBase
{
	public override fcE_UI_Type p_ui_type
	{
		get { return fcE_UI_Type.Popup_Common_GuildBattleStageInfoStart; }
	}

	protected override void OnAwake()
	{
		base.OnAwake();
		if (_btnBattleStart)
		{
			_btnBattleStart.onClick.AddListener(_OnHandleClickedBattleStart);
		}
	}

	protected override void _OpenUI(object param)
	{
		base._OpenUI(param);

		if (_stageData != null)
		{
			_OnHandleChangeHeroDeck(true, (int)HeroDeckType.GuildBattle);
		}
	}

	private void _OnHandleClickedBattleStart()
	{
		fcGuildBattle_BattleUserInfo enemy = fcSingleton<fcGuildManager>.Instance.p_ShowDetailBattleUser;
		if (_stageData == null || enemy == null)
		{
			return;
		}

		fcSingleton<fcNetManager>.Instance.m_packetHandler_GuildBattle.GuildBattleStart(enemy.p_Player_no);
		fcSingleton<fcPlayerInfo>.Instance.SetContentUseHeroDeckIndex(_stageData._stageType, _heroDeckIndex);
	}
}

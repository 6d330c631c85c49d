/*
 * Fills the arena tab from player state and keeps it current. Opening the tab marks the battle
 * manager's stage type as Arena, draws what fcPlayerInfo already holds, then asks the server for
 * fresh arena info. Answers come back as panel messages to _BindFunction, which redraws the whole
 * tab or only the point bar. Buttons wired once in _OnAwake open list and info popups, send the
 * reward and favorite-hero requests, or message the battle panel to switch to its deck-setting sub
 * tab.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Arena tab of the battle page (Slide_Mission_Arena): the player's arena rank and league, the carat
/// that rank has earned, the play points towards the point reward, the arena tickets, and the buttons
/// to the opponent and history lists (Popup_Mission_Arena_List). Messages are fcE_ArenaPanelMsg.
/// </summary>
public class fcUI_Battle_Arena : fcUIBase, fcUI_ISubPanel
{
	[SerializeField]
	Text _txtRanking;

	[SerializeField]
	Image _imgLeagueIcon;

	[SerializeField]
	Text _txtLeague;

	[SerializeField]
	Text _txtRewardCarat;

	[SerializeField]
	fcUIButton _btnReceiveReward;

	[SerializeField]
	Slider _sldRewardPoint;

	[SerializeField]
	Text _txtRewardPoint;

	[SerializeField]
	Text _txtTicketAmount;

	[SerializeField]
	fcUIButton _btnBattleList;

	[SerializeField]
	fcUIButton _btnHistory;

	[SerializeField]
	fcUIButton _btnLeagueInfo;

	[SerializeField]
	fcUIButton _btnDeckSetting;

	[SerializeField]
	fcUIButton _btnHeroPreference;

	public override fcE_UI_Type p_ui_type
	{
		get { return fcE_UI_Type.Slide_Mission_Arena; }
	}

	protected override void _OnAwake()
	{
		// Every serialized reference is optional: a button is wired only when assigned, and its
		// label comes from a game-text key set on its child named Text.
		if (_btnBattleList)
		{
			fcUIUtil.SetGameTextToChild(_btnBattleList.gameObject, "Text", "UI_Battle_Arena_EnemyList");
			_btnBattleList.onClick.AddListener(() => _OpenList(fcUI_Battle_ArenaPopup.ArenaPopupType.Battle));
		}

		if (_btnHistory)
		{
			fcUIUtil.SetGameTextToChild(_btnHistory.gameObject, "Text", "UI_Battle_Arena_HistoryList");
			_btnHistory.onClick.AddListener(() => _OpenList(fcUI_Battle_ArenaPopup.ArenaPopupType.History));
		}

		if (_btnLeagueInfo)
		{
			fcUIUtil.SetGameTextToChild(_btnLeagueInfo.gameObject, "Text", "UI_Arena_LeagueRankInfo_Title");
			_btnLeagueInfo.onClick.AddListener(() => fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_ArenaLeagueRankInfo, null, fcE_Canvas_SortOrder.Popup));
		}

		if (_btnReceiveReward)
		{
			fcUIUtil.SetGameTextToChild(_btnReceiveReward.gameObject, "Text", "UI_Battle_WorldBoss_ReceiveReward");
			_btnReceiveReward.onClick.AddListener(_OnHandle_ReceiveReward);
		}

		if (_btnDeckSetting)
		{
			fcUIUtil.SetGameTextToChild(_btnDeckSetting.gameObject, "Text", "UI_Battle_Arena_SetDeckShortcut");
			_btnDeckSetting.onClick.AddListener(() => fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Mission_Panel, (int)fcUI_BattlePanel.fcE_Sub_Type.ArenaDeckSetting));
		}

		if (_btnHeroPreference)
		{
			fcUIUtil.SetGameTextToChild(_btnHeroPreference.gameObject, "Text", "UI_Preference_Title");
			_btnHeroPreference.onClick.AddListener(_OnHandle_OpenHeroPreference);
		}
	}

	protected override void _OpenUI(object param)
	{
		base._OpenUI(param);

		// Set before any list or stage popup opens from this tab, so a battle started from here
		// runs as an arena stage.
		fcSingleton<fcBattleManager>.Instance.currentStageType = StageType.Arena;
		// Cached values are drawn first so the tab isn't empty while the info request is
		// outstanding; the reply arrives later as an Update or UpdateArenaRanking message.
		_UpdateInfo();
		fcSingleton<fcNetManager>.Instance.m_packetHandler_Arena.GetArenaInfoReq();
	}

	void _UpdateInfo()
	{
		int rewardCarat, ranking;
		fcSingleton<fcPlayerInfo>.Instance.GetArenaInfos(out rewardCarat, out ranking);
		// A copy, because ConvertRealRankToLeagueRank takes its rank by ref and may rewrite it,
		// while the ranking text below needs the real ranking.
		int leagueRank = ranking;
		fcE_ArenaLeagueRankType league = fcDataType.ConvertRealRankToLeagueRank(ref leagueRank);

		if (_txtRanking)
		{
			// A ranking of 0 shows the not-entered text; any other value is formatted into the
			// template's {Value}.
			if (ranking == 0)
			{
				_txtRanking.text = fcSingleton<fcGameText>.Instance.GetText("UI_Battle_WorldBoss_NotEntered");
			}
			else
			{
				_txtRanking.text = fcSingleton<fcGameText>.Instance.GetText("UI_Lobby_ArenaRanking_Value").Replace("{Value}", fcUIUtil.ConvertNumberToString(ranking));
			}
		}

		if (_txtLeague)
		{
			// The league text key and the icon sprite name are both built from the enum member's
			// name, so renaming a member needs matching text and sprite entries.
			_txtLeague.text = fcSingleton<fcGameText>.Instance.GetText("UI_Arena_League_" + league.ToString());
		}

		if (_imgLeagueIcon)
		{
			_imgLeagueIcon.sprite = fcResourceManager.Load<Sprite>(string.Format("League_{0}", league));
		}

		if (_txtRewardCarat)
		{
			_txtRewardCarat.text = fcUIUtil.ConvertNumberToString(rewardCarat);
		}

		if (_btnReceiveReward)
		{
			// Claiming is possible only while there is carat to claim; at 0 the button is
			// disabled.
			_btnReceiveReward.interactable = rewardCarat > 0;
		}

		if (_txtTicketAmount)
		{
			StaminaInfo staminaInfo;
			// fcGameText holds one shared template: SetText loads it, each Replace fills a
			// placeholder and p_temp_text reads the result, so these calls must stay together and
			// in this order.
			fcGameText.SetText("UI_StageInfoPopup_TicketAmount");
			// Without arena stamina info the current count shows 0; the needed count is the data
			// table's use number for arena content.
			fcGameText.Replace("{currentValue}", fcSingleton<fcPlayerInfo>.Instance.GetStaminaInfo(STAMINA_TYPE.Arena, out staminaInfo) ? fcUIUtil.ConvertNumberToString(staminaInfo._stamina) : "0");
			fcGameText.Replace("{needValue}", fcUIUtil.ConvertNumberToString(fcSingleton<fcDataManager>.Instance._other_data.GetStaminaContentUseNumber(STAMINA_TYPE.Arena, false)));
			_txtTicketAmount.text = fcGameText.p_temp_text;
		}

		_UpdateRewardPoint(fcSingleton<fcPlayerInfo>.Instance.arenaBasicInfo._arenaRewardPoint);
	}

	void _UpdateRewardPoint(int point)
	{
		// The bar is point divided by goal, capped at 1; a goal of 0 or less leaves it empty
		// instead of dividing by zero. For example 30 points of a 50 goal fills 0.6 of the bar,
		// and 70 points fills it fully while the text reads 70 / 50.
		int goal = fcSingleton<fcDataManager>.Instance._other_data._arenaPlayReward._completeGoalValue;

		if (_sldRewardPoint)
		{
			_sldRewardPoint.value = goal > 0 ? Mathf.Min(1f, (float)point / goal) : 0f;
		}

		if (_txtRewardPoint)
		{
			_txtRewardPoint.text = string.Format("{0} / {1}", point, goal);
		}
	}

	void _OpenList(fcUI_Battle_ArenaPopup.ArenaPopupType type)
	{
		// The popup type goes in as the open parameter, so one list popup serves both the opponent
		// list and the history.
		fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Mission_Arena_List, type, fcE_Canvas_SortOrder.Popup);
	}

	void _OnHandle_ReceiveReward()
	{
		// Only the request is sent here; the carat is added and the tab redrawn when the
		// Get_ArenaReward message arrives.
		fcSingleton<fcNetManager>.Instance.m_packetHandler_Arena.ReceiveArenaRewardReq();
	}

	void _OnHandle_OpenHeroPreference()
	{
		// When the favorite-hero ranking isn't up to date, this click only sends the request and
		// opens no popup.
		if (!fcSingleton<fcPlayerInfo>.Instance.IsUpdateFavoriteHeroRankArena())
		{
			fcSingleton<fcNetManager>.Instance.m_packetHandler_Hero.GetFavoriteHeroRankArenaReq();
		}
		else
		{
			fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Common_HeroPrefrence, fcUI_HeroPreferencePopup.HeroPreferenceType.Arena, fcE_Canvas_SortOrder.Popup);
		}
	}

	public void Enter() { }

	public void Leave()
	{
		// Leaving the arena tab sends the slide view back to its first tab for this panel type.
		fcUI_MainSlidePanelView.instance.GoBackToTheFirstTab(p_ui_type);
	}

	public void SlideCompletion() { }

	protected override void _BindFunction(fcUIMessage_Basic ui_info)
	{
		switch ((fcE_ArenaPanelMsg)ui_info._sub_type)
		{
			// Both messages redraw the whole tab from fcPlayerInfo.
			case fcE_ArenaPanelMsg.UpdateArenaRanking:
			case fcE_ArenaPanelMsg.Update:
				_UpdateInfo();
				break;
			case fcE_ArenaPanelMsg.Get_ArenaReward:
				// _data_int1 carries the carat received; it is added to the player status display
				// before the tab is redrawn from the updated arena info.
				fcSingleton<fcUIManager>.Instance.SetPlayerStatus_AddCarat(ui_info._data_int1);
				_UpdateInfo();
				break;
			case fcE_ArenaPanelMsg.Set_ArenaPoint:
				// Only the point bar and its text change, using the point in _data_int1 rather
				// than the stored arena basic info.
				_UpdateRewardPoint(ui_info._data_int1);
				break;
		}
	}
}

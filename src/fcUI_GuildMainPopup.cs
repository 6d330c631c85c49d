/*
 * Drives the guild main popup: it fills the guild name, level, members, log, notice, tyrant boss
 * panel and squad war banner from the guild manager singleton, and it wires the popup's buttons to
 * other popups or network requests. Data flows one way, from the manager into the labels: _OpenUI
 * and the Guild_Info_Update sync event both run _SetGuildInfo, which in turn runs the log, boss,
 * new-member and reward-tag refreshes. Three coroutines started on each open poll timers every
 * second or half second, asking the server again once a countdown passes zero. Hero objects in the
 * lobby are hidden while the popup is open and shown again on close, through the
 * Hero_Lobby_HeroObjectOnOff notification.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine.Events;
using UnityEngine.UI;
public class fcUI_GuildMainPopup : fcUI_PopupBase, fcI_AutoSetUIComp
{
	/// <summary>
	/// Partial refreshes that callers can ask for through _BindFunction, which casts the message's
	/// _sub_type to this enum; Count has no case there and does nothing.
	/// </summary>
	public enum fcE_Sub_Type
	{
		GuildBossInfo,
		ReceiveReward,
		SquadWarState,
		Count
	}
	[SerializeField]
	private fcUIButton _exit_button;
	[SerializeField]
	private fcUIButton _cover_exit_button;
	[SerializeField]
	private fcUIButton _option_button;
	[SerializeField]
	private fcUIButton _member_button;
	[SerializeField]
	private fcUIButton _tyrantBattle_button;
	[SerializeField]
	private Text _member_button_lable;
	[SerializeField]
	private Text _notice_button_lable;
	[SerializeField]
	private Text _tyrant_button_lable;
	[SerializeField]
	private Text _tyrant_button_lable_Calculating;
	[SerializeField]
	private Text _tyrant_tiket_text;
	[SerializeField]
	private Text _tiket_recovery_Time;
	[SerializeField]
	private Text _guild_name;
	[SerializeField]
	private Text _guild_level_desc_lable;
	[SerializeField]
	private Text _guild_level;
	[SerializeField]
	private Text _level_slider_text;
	[SerializeField]
	private Slider _level_slider;
	[SerializeField]
	private Text _member_count;
	[SerializeField]
	private Image _tyrant_image;
	[SerializeField]
	private Text _tyrant_level;
	[SerializeField]
	private Text _tyrant_name;
	[SerializeField]
	private Text _tyrant_hp_slider_text;
	[SerializeField]
	private Slider _tyrant_hp_slider;
	[SerializeField]
	private Text _RewardTag;
	[SerializeField]
	private Text _guild_log_Title;
	[SerializeField]
	private Text _guild_log;
	[SerializeField]
	private Text _guild_notice;
	[SerializeField]
	private Text _newTag;
	[SerializeField]
	private fcUIButton _notorious_rewardHelpBtn;
	[SerializeField]
	private fcUIButton _guildbattle_rewardHelpBtn;
	[SerializeField]
	private fcUIButton _guildbattle_RuleHelpBtn;
	/// <summary>
	/// Fields from here down are found by name through fcUIAttrAutoSetUIComp rather than assigned
	/// as serialized fields; an empty second argument, as on _seasonTagObj, is passed as it stands.
	/// </summary>
	[fcUIAttrAutoSetUIComp("Btn_SquadWar", "SquadWarBanner")]
	private fcUIButton _squadWarButton;
	[fcUIAttrAutoSetUIComp("Btn_Text", "Btn_SquadWar")]
	private Text _squadWar_label;
	[fcUIAttrAutoSetUIComp("Text", "SquadWarState")]
	private Text _squadWar_StateText;
	[fcUIAttrAutoSetUIComp("Amount", "SquadWarRewardTag")]
	private Text _RewardTagText;
	[fcUIAttrAutoSetUIComp("StateTag", "")]
	private GameObject _seasonTagObj;
	[fcUIAttrAutoSetUIComp("Text", "StateTag")]
	private Text _seasonTag;
	/// <summary>
	/// Cached in _SetGuildInfo; _OpenUI reads it for the '#' name check, so it reflects the last
	/// refresh, not a live lookup.
	/// </summary>
	private fcGuildInfo _player_guildInfo;
	/// <summary>
	/// Set by _Check_SquadWarState and run by _OnClick_SquadWar; when present it takes precedence
	/// over _currentSquadWarStateOpenUI.
	/// </summary>
	private Action _StateClickAction;
	private StringBuilder _log = new StringBuilder();
	private List<string> _log_string = new List<string>();
	/// <summary>
	/// Throttles the stamina request in _OpenUI so that reopening the popup soon after the last
	/// reset does not send it again.
	/// </summary>
	private fcSimpleTimer _guildmainTimer = new fcSimpleTimer("GuildMain");
	/// <summary>
	/// Starts at Count, the same value _Check_SquadWarState resets to before choosing a state.
	/// </summary>
	private fcE_UI_Type _currentSquadWarStateOpenUI = fcE_UI_Type.Count;
	public override fcE_UI_Type p_ui_type
	{
		get
		{
			return fcE_UI_Type.Popup_Hero_Lobby_Guild_Main;
		}
	}
	protected override void _BindFunction(fcUIMessage_Basic ui_info)
	{
		switch ((fcUI_GuildMainPopup.fcE_Sub_Type)ui_info._sub_type)
		{
		case fcUI_GuildMainPopup.fcE_Sub_Type.GuildBossInfo:
			this._SetBossInfo();
			break;
		case fcUI_GuildMainPopup.fcE_Sub_Type.ReceiveReward:
			this._CheckRewardTag();
			break;
		case fcUI_GuildMainPopup.fcE_Sub_Type.SquadWarState:
			this._Check_SquadWarState();
			break;
		}
	}
	protected override void _Inner_Bind()
	{
		// Subscribes to three sync events; guild info rebuilds the whole view, member changes
		// refresh the boss panel, badge and option button, and stamina changes update only the
		// ticket text.
		base.Bind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Guild_Info_Update, new Action<fcSyncSendInfo_Basic>(this._OnNotify_InfoUpdate));
		base.Bind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Guild_Member_Update, new Action<fcSyncSendInfo_Basic>(this._OnNotify_MemberUpdate));
		base.Bind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Guild_NotoriusBoss_Stamina_Update, new Action<fcSyncSendInfo_Basic>(this._OnNotify_NotoriusStaminaUpdate));
	}
	protected override void _Inner_UnBind()
	{
		// Fresh delegates are passed here, which still match the bound ones because C# delegates
		// with the same target and method compare equal.
		base.UnBind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Guild_Info_Update, new Action<fcSyncSendInfo_Basic>(this._OnNotify_InfoUpdate));
		base.UnBind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Guild_Member_Update, new Action<fcSyncSendInfo_Basic>(this._OnNotify_MemberUpdate));
		base.UnBind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Guild_NotoriusBoss_Stamina_Update, new Action<fcSyncSendInfo_Basic>(this._OnNotify_NotoriusStaminaUpdate));
	}
	protected override void OnAwake()
	{
		base.OnAwake();
		this._member_button_lable.text = fcSingleton<fcGameText>.Instance.GetText("UI_Guild_Main_GuildMember", true);
		this._notice_button_lable.text = fcSingleton<fcGameText>.Instance.GetText("UI_Guild_Main_GuildNotice", true);
		this._tyrant_button_lable.text = fcSingleton<fcGameText>.Instance.GetText("UI_Guild_Main_TyrantBattle_Button", true);
		this._guild_level_desc_lable.text = fcSingleton<fcGameText>.Instance.GetText("UI_Guild_Main_GuildLevel", true);
		this._tyrant_button_lable_Calculating.text = fcSingleton<fcGameText>.Instance.GetText("UI_GuildBoss_Reward_Calculating", true);
		this._guild_log_Title.text = fcSingleton<fcGameText>.Instance.GetText("UI_Guild_Log_Title", true);
		// The reward badge shows a fixed star; only its parent object is toggled later, by
		// _CheckRewardTag.
		this._RewardTag.text = "★";
		this._exit_button.onClick.AddListener(new UnityAction(this._CloseWindow));
		this._cover_exit_button.onClick.AddListener(new UnityAction(this._CloseWindow));
		this._option_button.onClick.AddListener(new UnityAction(this._OnClick_Option));
		this._member_button.onClick.AddListener(new UnityAction(this._OnClick_Member));
		this._tyrantBattle_button.onClick.AddListener(new UnityAction(this._OnClick_TyrantBattle));
		this._notorious_rewardHelpBtn.onClick.AddListener(new UnityAction(this._OnClick_Question_Notorious));
		this._guildbattle_rewardHelpBtn.onClick.AddListener(new UnityAction(this._OnClick_Question_GuildBattleReward));
		this._guildbattle_RuleHelpBtn.onClick.AddListener(new UnityAction(this._OnClick_Question_GuildBattleRule));
		this._RewardTagText.text = "★";
		this._squadWar_label.text = fcSingleton<fcGameText>.Instance.GetText("UI_GuildBattle_Title", true);
		this._squadWarButton.onClick.AddListener(new UnityAction(this._OnClick_SquadWar));
		// Closing right after wiring leaves the popup hidden until _OpenUI, and also sends the
		// hero-objects-on notification.
		this._CloseWindow();
		string p_GuildBattleSeasonTagStr_Key = fcSingleton<fcDataManager>.Instance._other_data.p_GuildBattleSeasonTagStr_Key;
		// The season tag is shown only when the data manager supplies a non-empty text key, and
		// the key is looked up only in that case.
		this._seasonTagObj.SetActive(p_GuildBattleSeasonTagStr_Key != string.Empty);
		if (p_GuildBattleSeasonTagStr_Key != string.Empty)
		{
			this._seasonTag.text = fcSingleton<fcGameText>.Instance.GetText(p_GuildBattleSeasonTagStr_Key, true);
		}
	}
	private void Start()
	{
		// Loads the four guild sub-popups ahead of time so that the buttons can open them later;
		// each call passes false for both flags.
		fcSingleton<fcUIManager>.Instance.LoadUI(fcE_UI_Type.Popup_Hero_Lobby_Guild_Memeber, fcE_Canvas_SortOrder.Popup, false, false);
		fcSingleton<fcUIManager>.Instance.LoadUI(fcE_UI_Type.Popup_Hero_Lobby_Guild_Option, fcE_Canvas_SortOrder.Popup, false, false);
		fcSingleton<fcUIManager>.Instance.LoadUI(fcE_UI_Type.Popup_Hero_Lobby_Guild_RegionBoss, fcE_Canvas_SortOrder.Popup, false, false);
		fcSingleton<fcUIManager>.Instance.LoadUI(fcE_UI_Type.Popup_Hero_Lobby_Guild_RegionBossReward, fcE_Canvas_SortOrder.Popup, false, false);
		// Asks the server for stamina of type 4, the same request _OpenUI and
		// _UpdateBossStaminaTime send to refresh the boss ticket count.
		fcSingleton<fcNetManager>.Instance.m_packetHandler_System.Packet_GetStaminaByType(4);
	}
	/// <summary>
	/// Watches for boss season changes: after a five second delay it ticks once per second, and
	/// whenever RemainTimeUpdate reports a state change it shows a message and closes all guild
	/// popups.
	/// </summary>
	private IEnumerator RemainTimeUpdate()
	{
		yield return new WaitForSeconds(5f);
		fcGuildBossTimeInfo guildBossTimeInfo = fcSingleton<fcGuildManager>.Instance.p_Current_BossTimeInfo;
		while (true)
		{
			bool stateChanged = guildBossTimeInfo.RemainTimeUpdate();
			if (stateChanged)
			{
				// States other than Start and End leave the text empty, so the message box still
				// opens but with an empty message.
				string text = string.Empty;
				switch (fcSingleton<fcGuildManager>.Instance.p_Current_BossTimeInfo.p_State)
				{
				case fcE_GuildBoss_State.Start:
					text = fcSingleton<fcGameText>.Instance.GetText("UI_GuildBoss_Season_Start", true);
					break;
				case fcE_GuildBoss_State.End:
					text = fcSingleton<fcGameText>.Instance.GetText("UI_GuildBoss_Season_End", true);
					break;
				}
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(text, fcE_MESSAGEBOX_TYPE.OK, null, 0f, string.Empty);
				fcSingleton<fcGuildManager>.Instance.CloseAllGuildPopup();
			}
			yield return new WaitForSeconds(1f);
		}
	}
	protected override void _OpenUI(object param = null)
	{
		// The stamina request is resent only when more than 10 has elapsed on the timer, which is
		// then reset; otherwise the values from the earlier request are kept.
		if (this._guildmainTimer.Get_Elapse() > 10.0)
		{
			fcSingleton<fcNetManager>.Instance.m_packetHandler_System.Packet_GetStaminaByType(4);
			this._guildmainTimer.Reset();
		}
		base._OpenUI(null);
		this._SetGuildInfo();
		// All three coroutines are started on every open and keep running until they end or are
		// stopped.
		base.StartCoroutine(this._UpdateBossStaminaTime());
		base.StartCoroutine(this.RemainTimeUpdate());
		base.StartCoroutine(this._NextSeasonRemainTimeCo());
		fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.Hero_Lobby_HeroObjectOnOff)
		{
			_data_bool1 = false
		});
		fcSingleton<fcGuildManager>.Instance.AutoOpenGuildUI();
		// A guild name beginning with '#' makes the rename popup open with the GuildName_OverLap
		// type, but only for the guild master.
		if (this._player_guildInfo != null && this._player_guildInfo.p_Name[0] == '#' && fcSingleton<fcGuildManager>.Instance.p_Player_memberInfo != null && fcSingleton<fcGuildManager>.Instance.p_Player_memberInfo.p_isMaster)
		{
			fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_ChangeNickName, fcUI_ChangeNickName.ChangeType.GuildName_OverLap, fcE_Canvas_SortOrder.TopUI);
		}
		// Runs last, after AutoOpenGuildUI, so the squad war banner reflects the manager's current
		// season and match state.
		this._Check_SquadWarState();
	}
	protected override void _CloseWindow()
	{
		base._CloseWindow();
		fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.Hero_Lobby_HeroObjectOnOff)
		{
			_data_bool1 = true
		});
	}
	private void _OnClick_Option()
	{
		fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Hero_Lobby_Guild_Option, null, fcE_Canvas_SortOrder.Popup);
	}
	/// <summary>
	/// Start and Calculating both open the boss popup and End opens the reward popup; any other
	/// state leaves the click with no effect.
	/// </summary>
	private void _OnClick_TyrantBattle()
	{
		switch (fcSingleton<fcGuildManager>.Instance.p_Current_BossTimeInfo.p_State)
		{
		case fcE_GuildBoss_State.Start:
		case fcE_GuildBoss_State.Calculating:
			fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Hero_Lobby_Guild_RegionBoss, null, fcE_Canvas_SortOrder.Popup);
			break;
		case fcE_GuildBoss_State.End:
			fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Hero_Lobby_Guild_RegionBossReward, null, fcE_Canvas_SortOrder.Popup);
			break;
		}
	}
	private void _OnClick_Member()
	{
		// The member list request is sent before the popup opens; the false argument is passed as
		// it stands.
		fcSingleton<fcNetManager>.Instance.m_packetHandler_Guild.GetGuildMemberListReq(false);
		fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Hero_Lobby_Guild_Memeber, null, fcE_Canvas_SortOrder.Popup);
	}
	private void _SetGuildInfo()
	{
		this._player_guildInfo = fcSingleton<fcGuildManager>.Instance.p_Player_guild;
		// With no guild every label keeps its earlier text, including those on the boss panel and
		// the badges.
		if (this._player_guildInfo == null)
		{
			return;
		}
		this._guild_name.text = this._player_guildInfo.p_Name;
		this._guild_level.text = this._player_guildInfo.p_Level.ToString();
		// p_Exp_desc is a 0 to 1 fraction shown with two decimals, for example 0.4567 gives
		// "45.67%" and the same value sets the slider.
		this._level_slider_text.text = string.Format("{0:f2}%", this._player_guildInfo.p_Exp_desc * 100f);
		this._level_slider.value = this._player_guildInfo.p_Exp_desc;
		this._member_count.text = this._player_guildInfo.p_Member_count_string;
		this._guild_notice.text = this._player_guildInfo.p_Guild_notice;
		this._SetGuildLog();
		this._SetBossInfo();
		this._CheckNewTag();
		this._CheckRewardTag();
	}
	/// <summary>
	/// Joins the guild log entries into one text with a newline after every entry but the last, for
	/// example three entries give "a\nb\nc" with no trailing newline; an empty log gives empty
	/// text.
	/// </summary>
	private void _SetGuildLog()
	{
		string_Expension.Reset(this._log);
		int lineIndex = 0;
		foreach (string current in this._player_guildInfo.p_Guild_log)
		{
			if (lineIndex == this._player_guildInfo.p_Guild_log.Count - 1)
			{
				this._log.Append(current);
			}
			else
			{
				this._log.AppendLine(current);
			}
			lineIndex++;
		}
		this._guild_log.text = this._log.ToString();
		// Sets the rect's height to the text's preferred height and zeroes its anchored position,
		// so the enlarged text starts from its origin.
		RectTransform component = this._guild_log.gameObject.GetComponent<RectTransform>();
		if (null != component)
		{
			Vector2 sizeDelta = component.sizeDelta;
			sizeDelta.y = this._guild_log.preferredHeight;
			component.sizeDelta = sizeDelta;
			component.anchoredPosition3D = Vector3.zero;
		}
	}
	/// <summary>
	/// Updates the boss ticket recovery countdown once per second while the boss season is in
	/// Start, and hides the countdown for good once it leaves that state.
	/// </summary>
	private IEnumerator _UpdateBossStaminaTime()
	{
		if (null == this._tiket_recovery_Time)
		{
			yield break;
		}
		fcGuildBossTimeInfo bossTimeInfo = fcSingleton<fcGuildManager>.Instance.p_Current_BossTimeInfo;
		GameObject RemainTimeObj = this._tiket_recovery_Time.transform.parent.gameObject;
		while (true)
		{
			int maxStamina = fcSingleton<fcDataManager>.Instance.GetMaxStamina(fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.level, STAMINA_TYPE.NotoriousBoss);
			StaminaInfo staminaInfo = null;
			if (fcSingleton<fcPlayerInfo>.Instance.GetStaminaInfo(STAMINA_TYPE.NotoriousBoss, out staminaInfo))
			{
				// The countdown is shown only while stamina is below the level's maximum; at or
				// above the maximum there is nothing to recover.
				if ((long)staminaInfo._stamina < (long)maxStamina)
				{
					TimeSpan timeSpan = staminaInfo._recovery_dateTime - DateTime.Now;
					RemainTimeObj.SetActive(true);
					this._tiket_recovery_Time.text = fcSingleton<fcGameText>.Instance.GetTimeShortString(timeSpan);
					// Once the recovery time has passed, the stamina request is sent on every tick
					// until the server's reply moves the recovery time forward.
					if (timeSpan.TotalSeconds <= 0.0)
					{
						fcSingleton<fcNetManager>.Instance.m_packetHandler_System.Packet_GetStaminaByType(4);
					}
				}
				else
				{
					RemainTimeObj.SetActive(false);
				}
			}
			else
			{
				RemainTimeObj.SetActive(false);
			}
			// The state is checked after the update, so at least one pass runs even when the boss
			// is not in Start.
			if (bossTimeInfo.p_State != fcE_GuildBoss_State.Start)
			{
				RemainTimeObj.SetActive(false);
				break;
			}
			yield return new WaitForSeconds(1f);
		}
		yield break;
	}
	/// <summary>
	/// Rebuilds the boss panel from the manager's current boss info, first clearing the name and
	/// level and showing the ticket and HP widgets, then filling them in by boss state.
	/// </summary>
	private void _SetBossInfo()
	{
		fcGuildBossInfo p_Current_BossInfo = fcSingleton<fcGuildManager>.Instance.p_Current_BossInfo;
		if (p_Current_BossInfo == null)
		{
			return;
		}
		this._tyrant_name.text = string.Empty;
		this._tyrant_level.text = string.Empty;
		this._tyrant_tiket_text.transform.parent.gameObject.SetActive(true);
		this._tyrant_hp_slider.gameObject.SetActive(true);
		this._tyrant_tiket_text.text = p_Current_BossInfo.p_TiketString;
		// Start shows the live boss with level and HP; Calculating and End show a closed image
		// with the calculating text and hide tickets and HP; any other state keeps the cleared
		// defaults.
		switch (fcSingleton<fcGuildManager>.Instance.p_Current_BossTimeInfo.p_State)
		{
		case fcE_GuildBoss_State.Start:
			this._tyrant_image.sprite = p_Current_BossInfo.p_BossImage;
			this._tyrant_name.text = p_Current_BossInfo.p_Name;
			// The localized level text has its "{level}" placeholder replaced with the boss level
			// number.
			this._tyrant_level.text = fcSingleton<fcGameText>.Instance.GetText("UI_GuildBoss_Level", true).Replace("{level}", p_Current_BossInfo.p_Level.ToString());
			this._tyrant_hp_slider.value = p_Current_BossInfo.p_hp_Rate;
			this._tyrant_hp_slider_text.text = string.Format("{0:f2}%", p_Current_BossInfo.p_hp_Rate * 100f);
			this._tyrant_button_lable.gameObject.SetActive(true);
			this._tyrant_button_lable_Calculating.gameObject.SetActive(false);
			break;
		case fcE_GuildBoss_State.Calculating:
		case fcE_GuildBoss_State.End:
			this._tyrant_image.sprite = fcResourceManager.Load<Sprite>(AssetName.Ui_Main.GUILD_BOSS_CLOSED, fcE_Preload_Type.None, true);
			this._tyrant_tiket_text.transform.parent.gameObject.SetActive(false);
			this._tyrant_hp_slider.gameObject.SetActive(false);
			this._tyrant_name.text = fcSingleton<fcGameText>.Instance.GetText("UI_GuildBoss_Reward_Calculating", true);
			this._tyrant_button_lable.gameObject.SetActive(false);
			this._tyrant_button_lable_Calculating.gameObject.SetActive(true);
			break;
		}
	}
	private void _OnNotify_InfoUpdate(fcSyncSendInfo_Basic sendInfo)
	{
		if (fcSingleton<fcGuildManager>.Instance.p_Player_guild == null)
		{
			return;
		}
		this._SetGuildInfo();
	}
	private void _OnNotify_MemberUpdate(fcSyncSendInfo_Basic sendInfo)
	{
		this._SetBossInfo();
		this._CheckNewTag();
		// The option button is shown only to the guild master, so it is updated whenever the
		// member list changes.
		this._option_button.gameObject.SetActive(fcSingleton<fcGuildManager>.Instance.p_Player_memberInfo.p_isMaster);
	}
	/// <summary>
	/// Counts the members flagged as join requests; the badge shows the count and is visible only
	/// when it is above zero.
	/// </summary>
	private void _CheckNewTag()
	{
		int requestCount = 0;
		foreach (fcGuildMemberInfo current in fcSingleton<fcGuildManager>.Instance.p_Guild_members)
		{
			if (current.p_isRequestUser)
			{
				requestCount++;
			}
		}
		this._newTag.transform.parent.gameObject.SetActive(requestCount > 0);
		this._newTag.text = requestCount.ToString();
	}
	/// <summary>
	/// Hides the reward badge first, then shows it only when the player has a guild, the boss is
	/// not in Start, and the completion reward is flagged Can_Receive.
	/// </summary>
	private void _CheckRewardTag()
	{
		this._RewardTag.transform.parent.gameObject.SetActive(false);
		fcGuildInfo p_Player_guild = fcSingleton<fcGuildManager>.Instance.p_Player_guild;
		if (p_Player_guild != null)
		{
			fcE_GuildBoss_State p_State = fcSingleton<fcGuildManager>.Instance.p_Current_BossTimeInfo.p_State;
			if (p_State != fcE_GuildBoss_State.Start && fcSingleton<fcGuildManager>.Instance.p_Complete_reward == fcE_GuildRewardFlag.Can_Receive)
			{
				this._RewardTag.transform.parent.gameObject.SetActive(true);
			}
		}
	}
	private void _OnNotify_NotoriusStaminaUpdate(fcSyncSendInfo_Basic sendinfo)
	{
		if (null != this._tyrant_tiket_text)
		{
			fcGuildBossInfo p_Current_BossInfo = fcSingleton<fcGuildManager>.Instance.p_Current_BossInfo;
			if (p_Current_BossInfo == null)
			{
				return;
			}
			this._tyrant_tiket_text.text = p_Current_BossInfo.p_TiketString;
		}
	}
	private void _OnClick_Question_Notorious()
	{
		fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Hero_Lobby_Guild_RewardList, fcE_DATAINFO_TYPE.NotoriousBossReward, fcE_Canvas_SortOrder.Popup);
	}
	private void _OnClick_Question_GuildBattleReward()
	{
		fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Hero_Lobby_Guild_RewardList, fcE_DATAINFO_TYPE.GuildBattleReward, fcE_Canvas_SortOrder.Popup);
	}
	private void _OnClick_Question_GuildBattleRule()
	{
		fcSingleton<fcUIManager>.Instance.ShowMessageBoxScroll(fcSingleton<fcGameText>.Instance.GetText("UI_GuildBattle_Title", true), fcSingleton<fcGameText>.Instance.GetText("UI_GuildBattle_HelpDescription", true));
	}
	/// <summary>
	/// Polls the guild battle season and match timers every half second, asking the server again
	/// once a countdown goes below zero.
	/// </summary>
	private IEnumerator _NextSeasonRemainTimeCo()
	{
		yield return null;
		while (true)
		{
			// TimeSpan.MaxValue stands for no deadline, so states other than Season_Start and
			// Season_End never trigger the season request.
			TimeSpan ts = TimeSpan.MaxValue;
			if (fcE_GuildBattle_SesonState.Season_Start == fcSingleton<fcGuildManager>.Instance.p_GuildBattle_SeasonState)
			{
				ts = fcSingleton<fcGuildManager>.Instance.p_GuildBattle_Seasonfinish_RemainTime;
			}
			else if (fcE_GuildBattle_SesonState.Season_End == fcSingleton<fcGuildManager>.Instance.p_GuildBattle_SeasonState)
			{
				ts = fcSingleton<fcGuildManager>.Instance.p_GuildBattle_SeasonStart_RemainTime;
			}
			if (fcSingleton<fcGuildManager>.Instance.p_GuildBattle_SeasonState != fcE_GuildBattle_SesonState.DisconnectGuildBattle && ts.TotalSeconds < 0.0)
			{
				fcSingleton<fcGuildManager>.Instance.GetGuildSeasonStateReq();
				// The three second wait after a request gives the reply time to arrive, so the
				// request is not repeated on each half second tick.
				yield return new WaitForSeconds(3f);
			}
			if (fcE_GuildBattle_SesonState.Season_Start == fcSingleton<fcGuildManager>.Instance.p_GuildBattle_SeasonState)
			{
				// While a battle is in progress the battle end time is watched; once a battle is
				// finished the reward end time is watched, and either one sends a battle state
				// request when it expires.
				if (fcE_GuildBattle_MatchState.Battle_Progress == fcSingleton<fcGuildManager>.Instance.p_GuildBattleMatchState)
				{
					TimeSpan timeSpan = fcSingleton<fcGuildManager>.Instance.p_GuildBattle_finish_RemainTime;
					if (timeSpan.TotalSeconds < 0.0)
					{
						fcSingleton<fcGuildManager>.Instance.GetGuildBattleStateReq();
						yield return new WaitForSeconds(2f);
					}
				}
				else if (fcE_GuildBattle_MatchState.Battle_Finished == fcSingleton<fcGuildManager>.Instance.p_GuildBattleMatchState)
				{
					TimeSpan timeSpan = fcSingleton<fcGuildManager>.Instance.p_GuildBattleReward_finish_RemainTime;
					if (timeSpan.TotalSeconds < 0.0)
					{
						fcSingleton<fcGuildManager>.Instance.GetGuildBattleStateReq();
						yield return new WaitForSeconds(2f);
					}
				}
			}
			yield return new WaitForSeconds(0.5f);
		}
	}
	/// <summary>
	/// Maps the season and match state to the squad war banner text, the popup type to open and a
	/// click action; it first resets all three to the disconnected text, Count and null.
	/// </summary>
	private void _Check_SquadWarState()
	{
		this._squadWar_StateText.text = fcSingleton<fcGameText>.Instance.GetText("UI_GuildProxy_Disconnect", true);
		this._currentSquadWarStateOpenUI = fcE_UI_Type.Count;
		this._StateClickAction = null;
		switch (fcSingleton<fcGuildManager>.Instance.p_GuildBattle_SeasonState)
		{
		case fcE_GuildBattle_SesonState.Season_Start:
			// Match states other than the four listed leave the reset defaults in place during
			// Season_Start.
			switch (fcSingleton<fcGuildManager>.Instance.p_GuildBattleMatchState)
			{
			case fcE_GuildBattle_MatchState.MatchAble:
				this._squadWar_StateText.text = fcSingleton<fcGameText>.Instance.GetText("UI_GuildBattle_Match_State_MatchAble", true);
				this._currentSquadWarStateOpenUI = fcE_UI_Type.Popup_GuildBattle_GuildSquadWarApplyPopup;
				// Both match states MatchAble and Matching share the apply popup type and send the
				// same two requests for the member list and guild info.
				this._StateClickAction = delegate
				{
					fcSingleton<fcNetManager>.Instance.m_packetHandler_GuildBattle.GetGuildBattleMemberListReq();
					fcSingleton<fcNetManager>.Instance.m_packetHandler_GuildBattle.GetGuildBattleGuildInfoReq();
				};
				break;
			case fcE_GuildBattle_MatchState.Matching:
				this._squadWar_StateText.text = fcSingleton<fcGameText>.Instance.GetText("UI_GuildBattle_Match_State_Matching", true);
				this._currentSquadWarStateOpenUI = fcE_UI_Type.Popup_GuildBattle_GuildSquadWarApplyPopup;
				this._StateClickAction = delegate
				{
					fcSingleton<fcNetManager>.Instance.m_packetHandler_GuildBattle.GetGuildBattleMemberListReq();
					fcSingleton<fcNetManager>.Instance.m_packetHandler_GuildBattle.GetGuildBattleGuildInfoReq();
				};
				break;
			// Battle_Progress and Battle_Finished use the battle user popup type and request the
			// enemy list.
			case fcE_GuildBattle_MatchState.Battle_Progress:
				this._squadWar_StateText.text = fcSingleton<fcGameText>.Instance.GetText("UI_GuildBattle_Match_State_BattleProgress", true);
				this._currentSquadWarStateOpenUI = fcE_UI_Type.Popup_GuildBattle_BattleUserPopup;
				this._StateClickAction = delegate
				{
					fcSingleton<fcNetManager>.Instance.m_packetHandler_GuildBattle.GetGuildBattleEnemyListReq();
				};
				break;
			case fcE_GuildBattle_MatchState.Battle_Finished:
				this._squadWar_StateText.text = fcSingleton<fcGameText>.Instance.GetText("UI_GuildBattle_Match_State_BattleEnd", true);
				this._currentSquadWarStateOpenUI = fcE_UI_Type.Popup_GuildBattle_BattleUserPopup;
				this._StateClickAction = delegate
				{
					fcSingleton<fcNetManager>.Instance.m_packetHandler_GuildBattle.GetGuildBattleEnemyListReq();
				};
				break;
			}
			break;
		case fcE_GuildBattle_SesonState.Season_End:
			this._squadWar_StateText.text = fcSingleton<fcGameText>.Instance.GetText("UI_GuildBattle_Match_State_SeasonEnd", true);
			this._currentSquadWarStateOpenUI = fcE_UI_Type.Popup_GuildBattle_ResultGuildPopup;
			this._StateClickAction = delegate
			{
				fcSingleton<fcNetManager>.Instance.m_packetHandler_GuildBattle.GetGuildBattleSeasonRewardRankReq();
			};
			break;
		case fcE_GuildBattle_SesonState.DisconnectGuildBattle:
			this._squadWar_StateText.text = fcSingleton<fcGameText>.Instance.GetText("UI_GuildProxy_Disconnect", true);
			// None, unlike the Count reset value, is the one value that _OnClick_SquadWar skips
			// when there is no action.
			this._currentSquadWarStateOpenUI = fcE_UI_Type.None;
			this._StateClickAction = null;
			break;
		}
	}
	/// <summary>
	/// A set click action runs in place of opening the stored popup type; the type is opened
	/// directly only when no action is set and it is not None.
	/// </summary>
	private void _OnClick_SquadWar()
	{
		if (this._StateClickAction != null)
		{
			this._StateClickAction();
		}
		else if (fcE_UI_Type.None != this._currentSquadWarStateOpenUI)
		{
			fcSingleton<fcUIManager>.Instance.OpenUI(this._currentSquadWarStateOpenUI, null, fcE_Canvas_SortOrder.Popup);
		}
	}
}

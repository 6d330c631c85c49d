/*
 * Shows the current guild boss popup: boss portrait, level, reward, HP, the phase timer, the
 * notorious-boss ticket count and its recovery countdown, the guild rank and a damage-ordered list
 * of member rows. Opening reads the manager's current boss info once into a field, fills the fixed
 * fields, rebuilds the member list and starts one-second coroutines. The boss phase (Start,
 * Calculating, End) decides both which timer runs and what the main button does. While bound,
 * stamina and rank sync notifications refresh the ticket text and the rank label.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class fcUI_GuildRegionBoss : fcUI_PopupBase
{
	////////////////////////////////////////////////////////////////////////////////////////
	// serialize
	////////////////////////////////////////////////////////////////////////////////////////


	[SerializeField]
	private fcUIButton _cover_close_button;
	[SerializeField]
	private fcUIButton _x_button;

	[SerializeField]
	private Image _boss_image;
	[SerializeField]
	private Text _boss_level_text;
	[SerializeField]
	private Text _boss_name_text;
	[SerializeField]
	private Text _boss_reward_amount_text;
	[SerializeField]
	private Slider _boss_hp_slider;
	[SerializeField]
	private Text _boss_hp_slider_text;

	[SerializeField]
	private Text _guild_name_text;


	[SerializeField]
	private fcUIButton _battel_start_button;
	[SerializeField]
	private Text _battel_start_text;

	[SerializeField]
	private Text _boss_ticket_text;

	[SerializeField]
	private Text _tiket_recovery_Time;

	[SerializeField]
	private fcUIButton _boss_question_button;

	[SerializeField]
	private Text _reward_accrue_text;
	[SerializeField]
	private Text _timer_text;
	[SerializeField]
	private Text _accrue_carat_text;
	[SerializeField]
	private Text _accrue_gold_text;

	[SerializeField]
	private fcUI_GridLayoutGroup _reward_grid;
	[SerializeField]
	private GameObject _grid_item;

	[SerializeField]
	private fcBattleUI_ToolTip _reward_toolTip;

	[SerializeField]
	private Text _CurrentRank;

	/// <summary>
	/// Snapshot taken in _OpenUI. _SetBossInfo and the battle-start click both read it, so it must
	/// be set before either runs.
	/// </summary>
	private fcGuildBossInfo _boss_info;

	private string _toolTip_string = string.Empty;
	/// <summary>
	/// Receives every ranking item built by _RefreshRewardItem, and nothing here clears it.
	/// </summary>
	private List<fcUI_GuildRegionBoss_RankingItem> _rewardItems = new List<fcUI_GuildRegionBoss_RankingItem>();

	public override fcE_UI_Type p_ui_type
	{
		get { return fcE_UI_Type.Popup_Hero_Lobby_Guild_RegionBoss; }
	}

	/// <summary>
	/// Each Bind here has a matching UnBind in _Inner_UnBind with the same key and handler, so keep
	/// the pairs in step.
	/// </summary>
	protected override void _Inner_Bind()
	{
		Bind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Guild_NotoriusBoss_Stamina_Update, _OnNotify_NotoriusStaminaUpdate);
		Bind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Guild_CurrentRank_Update, _OnNotify_CurrentRankUpdate);
	}

	protected override void _Inner_UnBind()
	{
		UnBind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Guild_NotoriusBoss_Stamina_Update, _OnNotify_NotoriusStaminaUpdate);
		UnBind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Guild_CurrentRank_Update, _OnNotify_CurrentRankUpdate);
	}

	protected override void OnAwake()
	{

		_cover_close_button.onClick.AddListener(_CloseWindow);
		_x_button.onClick.AddListener(_CloseWindow);

		_boss_question_button.onClick.AddListener(_OnClick_Question);

		_battel_start_button.onClick.AddListener(_OnClick_BattelStart);

		_reward_accrue_text.text = fcSingleton<fcGameText>.Instance.GetText("UI_GuildBoss_Reward_Accrue2");

		// Hides the popup right after wiring, so it stays closed until it is opened through
		// _OpenUI.
		_CloseWindow();

		if (_reward_toolTip)
		{
			_reward_toolTip.close_delayTime = 1.0f;
		}
	}

	protected override void _OpenUI(object param = null)
	{
		base._OpenUI();

		_boss_info = fcSingleton<fcGuildManager>.Instance.p_Current_BossInfo;

		// Order matters: _SetBossInfo may call StopAllCoroutines, so the stamina coroutine is
		// started after it and keeps running in every phase.
		_SetBossInfo();
		_RefreshRewardItem();
		StartCoroutine(_UpdateBossStaminaTime());
	}

	protected override void _CloseWindow()
	{
		base._CloseWindow();
	}

	/// <summary>
	/// Counts down to the end of the Start phase. It writes the label first and checks only after
	/// the one-second wait, so at least one value is shown. It writes zeros once the time runs out
	/// or the state turns Calculating.
	/// </summary>
	private IEnumerator _UpdateTimer()
	{
		fcGuildBossTimeInfo boss_TimeInfo = fcSingleton<fcGuildManager>.Instance.p_Current_BossTimeInfo;

		while (true)
		{
			System.TimeSpan time = boss_TimeInfo.p_Remain_time_to_end;

			// The TimeSpan parts are passed separately: 1 day 2:03:04 gives Days 1, Hours 2,
			// Minutes 3 and Seconds 4.
			_timer_text.text = fcSingleton<fcGameText>.Instance.GetTimeString("{Day}{Hours}{Minutes}{Seconds}", time.Days, time.Hours, time.Minutes, time.Seconds, true);

			yield return new WaitForSeconds(1.0f);

			if (boss_TimeInfo.p_Remain_time_to_end.TotalSeconds <= 0.0f || boss_TimeInfo.p_State == fcE_GuildBoss_State.Calculating)
			{
				_timer_text.text = fcSingleton<fcGameText>.Instance.GetTimeString("{Day}{Hours}{Minutes}{Seconds}", 0, 0, 0, 0, true);
				yield break;
			}
		}
	}

	/// <summary>
	/// Same loop as _UpdateTimer, but it counts to the end of the Calculating phase and stops on
	/// End.
	/// </summary>
	private IEnumerator _UpdateTimerCalculating()
	{
		fcGuildBossTimeInfo boss_TimeInfo = fcSingleton<fcGuildManager>.Instance.p_Current_BossTimeInfo;

		while (true)
		{
			System.TimeSpan time = boss_TimeInfo.p_Remain_time_to_calculate_end;

			_timer_text.text = fcSingleton<fcGameText>.Instance.GetTimeString("{Day}{Hours}{Minutes}{Seconds}", time.Days, time.Hours, time.Minutes, time.Seconds, true);

			yield return new WaitForSeconds(1.0f);

			if (boss_TimeInfo.p_Remain_time_to_calculate_end.TotalSeconds <= 0.0f || boss_TimeInfo.p_State == fcE_GuildBoss_State.End)
			{
				_timer_text.text = fcSingleton<fcGameText>.Instance.GetTimeString("{Day}{Hours}{Minutes}{Seconds}", 0, 0, 0, 0, true);
				yield break;
			}
		}
	}

	/// <summary>
	/// Shows the time until the next notorious-boss ticket, once per second. It never ends on its
	/// own and stops only along with the component's coroutines.
	/// </summary>
	private IEnumerator _UpdateBossStaminaTime()
	{
		// Without the label there is nothing to show, and the parent object below is reached
		// through it.
		if (_tiket_recovery_Time == null)
		{
			yield break;
		}
		GameObject RemainTimeObj = _tiket_recovery_Time.transform.parent.gameObject;
		while (true)
		{
			// The max is read again each tick from the player's level, so a level-up while the
			// popup is open changes whether the countdown shows.
			int maxStamina = fcSingleton<fcDataManager>.Instance.GetMaxStamina(fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.level, STAMINA_TYPE.NotoriousBoss);
			StaminaInfo stamina_info = null;
			if (fcSingleton<fcPlayerInfo>.Instance.GetStaminaInfo(STAMINA_TYPE.NotoriousBoss, out stamina_info))
			{
				if (stamina_info._stamina < maxStamina)
				{
					// Compares the local clock with the stored recovery time: recovery at 12:05:00
					// with the clock at 12:04:30 gives 30 seconds.
					System.TimeSpan timerSpan = stamina_info._recovery_dateTime - System.DateTime.Now;

					RemainTimeObj.SetActive(true);

					_tiket_recovery_Time.text = fcSingleton<fcGameText>.Instance.GetTimeShortString(timerSpan);
					// Once the time is reached, stamina is requested from the server. The request
					// repeats on each tick while the stored recovery time stays in the past.
					if (timerSpan.TotalSeconds <= 0.0f)
					{
						fcSingleton<fcNetManager>.Instance.m_packetHandler_System.Packet_GetStaminaByType((byte)STAMINA_TYPE.NotoriousBoss);
					}
				}
				else
				{
					// At or above max there is nothing to recover, so the countdown group is
					// hidden, as it is when no stamina info exists.
					RemainTimeObj.SetActive(false);
				}
			}
			else
			{
				RemainTimeObj.SetActive(false);
			}
			yield return new WaitForSeconds(1.0f);
		}
	}

	/// <summary>
	/// Fills the popup from _boss_info and the manager's time info, so _boss_info must already be
	/// set.
	/// </summary>
	private void _SetBossInfo()
	{
		_boss_image.sprite = _boss_info.p_BossImage_Enter;
		_boss_name_text.text = _boss_info.p_Name;
		string levelStr = fcSingleton<fcGameText>.Instance.GetText("UI_GuildBoss_Level");
		_boss_level_text.text = levelStr.Replace("{level}", _boss_info.p_Level.ToString());
		_boss_reward_amount_text.text = fcUIUtil.ConvertNumberToString(_boss_info.p_Reward_value);
		// The rate is a fraction: 0.4567 shows "45.67%", while the slider receives 0.4567 itself.
		_boss_hp_slider_text.text = string.Format("{0:f2}%", _boss_info.p_hp_Rate * 100);
		_boss_hp_slider.value = _boss_info.p_hp_Rate;

		fcGuildBossTimeInfo boss_TimeInfo = fcSingleton<fcGuildManager>.Instance.p_Current_BossTimeInfo;


		// A state other than these three leaves the button label and the timer unchanged.
		if (boss_TimeInfo.p_State == fcE_GuildBoss_State.Start)
		{
			_battel_start_text.text = fcSingleton<fcGameText>.Instance.GetText("UI_GuildBoss_Battel_Start");

			StartCoroutine(_UpdateTimer());
		}
		else if (boss_TimeInfo.p_State == fcE_GuildBoss_State.Calculating)
		{
			_battel_start_text.text = fcSingleton<fcGameText>.Instance.GetText("UI_GuildBoss_Reward_Calculating");
			// Stops the running coroutines first, so only the calculating countdown drives
			// _timer_text.
			StopAllCoroutines();
			StartCoroutine(_UpdateTimerCalculating());
		}
		else if (boss_TimeInfo.p_State == fcE_GuildBoss_State.End)
		{
			_battel_start_text.text = fcSingleton<fcGameText>.Instance.GetText("UI_GuildBoss_Reward_Get"); ;
			StopAllCoroutines();
			_timer_text.text = fcSingleton<fcGameText>.Instance.GetTimeShortString(new System.TimeSpan(0));
		}

		_accrue_gold_text.text = fcUIUtil.ConvertNumberToString(fcSingleton<fcGuildManager>.Instance.p_Player_guild.p_Guild_notorious_reward);
		_boss_ticket_text.text = _boss_info.p_TiketString;

		_guild_name_text.text = fcSingleton<fcGuildManager>.Instance.p_Player_guild.p_Name;

		_CurrentRank.text = fcSingleton<fcGuildManager>.Instance.GetMyGuildRankText();
	}
	/// <summary>
	/// Releases the grid's items and refills the grid from the member reward list, one ranking item
	/// per entry.
	/// </summary>
	private void _RefreshRewardItem()
	{
		_reward_grid.ReleaseScrollItem();

		List<fcGuildBossRewardInfo> reward_infos = fcSingleton<fcGuildManager>.Instance.p_BossRewardinfo_myMember;
		// The list is passed by reference to be sorted by damage. The loop below reads the
		// manager's list again.
		fcGuildBossRewardInfo.SortWithDamage(ref reward_infos);

		foreach (fcGuildBossRewardInfo reward_info in fcSingleton<fcGuildManager>.Instance.p_BossRewardinfo_myMember)
		{
			GameObject go = null;
			fcUIUtil.CreateUIInstanceObject(out go, _grid_item, null);

			fcUI_GuildRegionBoss_RankingItem item = go.GetComponent<fcUI_GuildRegionBoss_RankingItem>();
			item.SetData(reward_info);
			_rewardItems.Add(item);

			_reward_grid.AddScrollItem(go);
		}

		// The coroutine is started by name on the grid, so the grid must have a coroutine method
		// called UpdateChildrenPosition.
		_reward_grid.StartCoroutine("UpdateChildrenPosition");
	}

	private void _OnClick_Question()
	{
		fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Hero_Lobby_Guild_RewardList, fcE_DATAINFO_TYPE.NotoriousBossReward);
	}

	private void _OnNotify_CurrentRankUpdate(fcSyncSendInfo_Basic sendinfo)
	{
		_CurrentRank.text = fcSingleton<fcGuildManager>.Instance.GetMyGuildRankText();
	}

	/// <summary>
	/// The phase is read at click time, so the action can differ from the button label set when the
	/// popup opened.
	/// </summary>
	private void _OnClick_BattelStart()
	{
		fcGuildBossTimeInfo boss_TimeInfo = fcSingleton<fcGuildManager>.Instance.p_Current_BossTimeInfo;

		if (boss_TimeInfo.p_State == fcE_GuildBoss_State.Start)
		{
			fcSingleton<fcUIManager>.Instance.OpenStageInfoUI(_boss_info.p_Boss_stage_data);
		}
		else if (boss_TimeInfo.p_State == fcE_GuildBoss_State.Calculating)
		{
			string str = fcSingleton<fcGameText>.Instance.GetText("UI_GuildBoss_Reward_Waiting_Help1");

			System.TimeSpan remain_Time = boss_TimeInfo.p_Remain_time_to_calculate_end;
			// The remaining calculation time goes into the message's {Time} placeholder.
			string timeFormat = fcSingleton<fcGameText>.Instance.GetTimeString("{Day}{Hours}{Minutes}{Seconds}", remain_Time.Days, remain_Time.Hours, remain_Time.Minutes, remain_Time.Seconds, true);

			str = str.Replace("{Time}", timeFormat);

			fcSingleton<fcUIManager>.Instance.ShowMessageBox(str, fcE_MESSAGEBOX_TYPE.OK);
		}
		else if (boss_TimeInfo.p_State == fcE_GuildBoss_State.End)
		{
			// 토벌전이 끝난 상태면 보상받기
			fcSingleton<fcNetManager>.Instance.m_packetHandler_Guild.GetBossRewardRakInfoReq();
		}
	}

	/// <summary>
	/// Reads the boss info fresh from the manager into a local that hides the field. It skips the
	/// update when no boss is current.
	/// </summary>
	private void _OnNotify_NotoriusStaminaUpdate(fcSyncSendInfo_Basic sendinfo)
	{
		if (_boss_ticket_text != null)
		{
			fcGuildBossInfo _boss_info = fcSingleton<fcGuildManager>.Instance.p_Current_BossInfo;
			if (_boss_info == null)
			{
				return;
			}
			_boss_ticket_text.text = _boss_info.p_TiketString;
		}
	}
}

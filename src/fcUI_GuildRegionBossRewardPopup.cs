/*
 * Shows the guild boss reward ranking and lets the guild claim its reward. Opening asks the server
 * for reward rank info. The reply reaches _BindFunction as a BossRewardRankInfo message, which
 * rebuilds the list from the manager while the popup is active. p_Complete_reward decides whether
 * the claim button or the rank label shows, and a reward-get sync swaps them after a claim. While
 * the popup is enabled, a coroutine counts down to the next boss start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class fcUI_GuildRegionBossRewardPopup : fcUI_PopupBase
{
	/// <summary>
	/// Message sub types handled by _BindFunction. Count marks the end of the list.
	/// </summary>
	public enum fcE_Sub_Type
	{
		BossRewardRankInfo = 0,
		Count,
	}

	// serialize
	[SerializeField]
	private fcUIButton _cover_close_button;
	[SerializeField]
	private fcUIButton _x_button;

	[SerializeField]
	private Text _titletext;
	[SerializeField]
	private fcUIButton _button_reward;
	[SerializeField]
	private Text _button_reward_label;
	[SerializeField]
	private Text _remainTime_text;

	[SerializeField]
	private Text _myguildRankText;

	[SerializeField]
	private fcUI_GridLayoutGroup _reward_grid;
	[SerializeField]
	private GameObject _grid_item_Reward;
	[SerializeField]
	private fcUIButton _rewardHelpBtn;


	// local variable
	private fcGuildBossRewardInfo _myguildRewardInfo;
	private List<fcGuildBossRewardInfo> _rewardInfos = new List<fcGuildBossRewardInfo>();

	/// <summary>
	/// Throttles claim requests in _OnClick_Get_Reward.
	/// </summary>
	private fcSimpleTimer _rewardCheckTimer = new fcSimpleTimer();


	public override fcE_UI_Type p_ui_type
	{
		get { return fcE_UI_Type.Popup_Hero_Lobby_Guild_RegionBossReward; }
	}

	protected override void _BindFunction(fcUIMessage_Basic ui_info)
	{

		fcE_Sub_Type sub_type = (fcE_Sub_Type)ui_info._sub_type;
		switch (sub_type)
		{
			case fcE_Sub_Type.BossRewardRankInfo:
				{
					// A reply that arrives while the popup is inactive is dropped, and the next
					// open requests it again.
					if (isActiveAndEnabled)
					{
						_Refresh();
					}
				}
				break;
			default:
				break;
		}
	}

	protected override void _Inner_Bind()
	{
		Bind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Guild_RewardGet_Update, _OnNotify_GetReward);
	}

	protected override void _Inner_UnBind()
	{
		UnBind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Guild_RewardGet_Update, _OnNotify_GetReward);
	}

	protected override void OnAwake()
	{
		base.OnAwake();
		_button_reward_label.text = fcSingleton<fcGameText>.Instance.GetText("UI_GuildBoss_Reward_Get");
		_titletext.text = fcSingleton<fcGameText>.Instance.GetText("UI_GuildBoss_RewardPopup_Title");

		_cover_close_button.onClick.AddListener(_CloseWindow);
		_x_button.onClick.AddListener(_CloseWindow);

		_button_reward.onClick.AddListener(_OnClick_Get_Reward);

		_rewardHelpBtn.onClick.AddListener(_OnClick_Question);

		// Keeps the popup closed until _OpenUI runs.
		_CloseWindow();
	}

	/// <summary>
	/// Runs on every enable, so each showing starts a fresh countdown.
	/// </summary>
	public void OnEnable()
	{
		StartCoroutine(_UpdateTimer());
	}

	protected override void _OpenUI(object param = null)
	{
		base._OpenUI();

		fcSingleton<fcNetManager>.Instance.m_packetHandler_Guild.GetBossRewardRakInfoReq();
	}

	protected override void _CloseWindow()
	{
		base._CloseWindow();
	}

	/// <summary>
	/// Counts down to the next Start phase. The stop check uses the value shown before the wait, so
	/// the zeroed label appears one tick after the displayed time reaches zero. It also appears as
	/// soon as the state is Start.
	/// </summary>
	private IEnumerator _UpdateTimer()
	{
		_remainTime_text.gameObject.SetActive(true);
		fcGuildBossTimeInfo bossTimeInfo = fcSingleton<fcGuildManager>.Instance.p_Current_BossTimeInfo;

		while (true)
		{
			System.TimeSpan time = bossTimeInfo.p_Remain_time_to_start;
			_remainTime_text.text = fcSingleton<fcGameText>.Instance.GetTimeString(fcSingleton<fcGameText>.Instance.GetText("UI_GuildBoss_Remain_Time_Next"), time.Days, time.Hours, time.Minutes, time.Seconds, true);

			yield return new WaitForSeconds(1.0f);

			if (time.TotalSeconds <= 0.0f || bossTimeInfo.p_State == fcE_GuildBoss_State.Start)
			{
				_remainTime_text.text = fcSingleton<fcGameText>.Instance.GetTimeString(fcSingleton<fcGameText>.Instance.GetText("UI_GuildBoss_Remain_Time_Next"), 0, 0, 0, 0, true);
				yield break;
			}
		}
	}

	private void _SetData()
	{
		_myguildRankText.text = fcSingleton<fcGuildManager>.Instance.GetMyGuildRankText();
		// Zero means the reward is not yet claimed, so the claim button shows. Otherwise the
		// guild's rank text shows instead.
		if (fcSingleton<fcGuildManager>.Instance.p_Complete_reward == 0)
		{
			_button_reward.gameObject.SetActive(true);
			_myguildRankText.gameObject.SetActive(false);
		}
		else
		{
			_button_reward.gameObject.SetActive(false);
			_myguildRankText.gameObject.SetActive(true);
		}

	}

	private void _Refresh()
	{
		_rewardInfos = fcSingleton<fcGuildManager>.Instance.p_BossRewardInfo_server_reward;
		// Shows at most 10 entries of the server's reward list.
		_ListRefresh(_rewardInfos, _grid_item_Reward, 10);
		_SetData();
	}

	/// <summary>
	/// A countMax of zero or less means no limit, while 10 with 25 entries builds only the first
	/// 10. A null list or prefab returns before the grid is released, so the old rows stay.
	/// </summary>
	private void _ListRefresh(List<fcGuildBossRewardInfo> list, GameObject makeObject, int countMax = -1)
	{
		if (list == null || makeObject == null)
		{
			return;
		}

		_reward_grid.ReleaseScrollItem();

		int cnt = 0;

		foreach (fcGuildBossRewardInfo info in list)
		{
			if (countMax > 0 && cnt >= countMax)
			{
				break;
			}

			GameObject go = null;
			fcUIUtil.CreateUIInstanceObject(out go, makeObject, null);

			// The item is looked up through the interface, so either reward row prefab can be
			// used.
			fcUI_IGuildRegionBoss_PopUpItem item = go.GetComponent<fcUI_IGuildRegionBoss_PopUpItem>();
			item.SetData(info);

			_reward_grid.AddScrollItem(go);

			++cnt;
		}

		StartCoroutine(_reward_grid.UpdateChildrenPosition());
	}

	private void _OnClick_Get_Reward()
	{
		if (fcSingleton<fcGuildManager>.Instance.p_Complete_reward == 0)
		{
			// A claim is sent only when more than 2.0 has elapsed on the timer since its last
			// reset. Quicker clicks do nothing.
			if(_rewardCheckTimer.Get_Elapse() > 2.0d)
			{
				_rewardCheckTimer.Reset();
				fcSingleton<fcNetManager>.Instance.m_packetHandler_Guild.ReceiveNotoriousBossReward();
			}
			
		}
	}

	/// <summary>
	/// The claim is confirmed: hide the button and show the rank label, matching the claimed state
	/// in _SetData.
	/// </summary>
	private void _OnNotify_GetReward(fcSyncSendInfo_Basic sendinfo)
	{
		_button_reward.gameObject.SetActive(false);
		_myguildRankText.gameObject.SetActive(true);
	}


	private void _OnClick_Question()
	{
		fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Hero_Lobby_Guild_RewardList, fcE_DATAINFO_TYPE.NotoriousBossReward);
	}
}

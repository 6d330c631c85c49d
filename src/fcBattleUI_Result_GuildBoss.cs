/*
 * Shows the guild boss result, with a reward page and a statistics page swapped by a button, a
 * score count-up, the battle time and a retry button. _OnAwake labels the texts, tabs and buttons,
 * wires their callbacks and builds a plain Result_HeroInfo per hero object. _InitializeResult
 * resets to the reward page, the Attack tab and a score of "0". _OnUpdate re-evaluates the retry
 * button's visibility and ticket text on every call. _SetResultPlayFunc registers the score
 * coroutine, the reward steps including guild points, the reward end and _EndAnimation, and
 * decides whether to show the no-reward label. The NotoriousBoss content reward entries are
 * removed at reward end, on returning to the world map and on a successful retry.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;

public class fcBattleUI_Result_GuildBoss : fcBattleUI_Result_Base
{
	#region UI_Option
	[SerializeField]	GameObject			_reward_page_obj;
	[SerializeField]	GameObject			_statistics_page_obj;

	[SerializeField]	Text				_reward_desc_label;
	[SerializeField]	Text				_no_reward_label;

	[SerializeField]	Text				_txtScoreValue;
	[SerializeField]	Text				_txtScore_label;

	[SerializeField]	fcUIButton			_back_to_worldmap_button;
	[SerializeField]	fcUIButton			_change_page_button;
	[SerializeField]	fcUIButton			_retry_button;
	Text									_change_page_label;

	[SerializeField]	Text				_retry_text;
	[SerializeField]	Text				_timerText;

	[SerializeField]	GameObject[]		_heroInfo_objects;
	[SerializeField]	fcUIToggle[]		_tapToggles = new fcUIToggle[(int)fcE_battle_resultTap.Count];

	/// <summary>
	/// True while the reward page is showing. _InitializeResult and _OnClick_ChangePage keep the
	/// two page objects in step with it.
	/// </summary>
	bool _isReward_page = true;
	#endregion

	#region Property
	public	override	fcE_UI_Type	p_ui_type	{ get { return fcE_UI_Type.Panel_Battle_Result_NotoriousBoss; } }
	#endregion // Property

	#region UI Functional Function
	#region Helper Function

	protected	override	void	_OnAwake()
	{
		base._OnAwake();

		//Text title Setting
		_reward_desc_label.text		= fcGameText.Instance.GetText("UI_GuildBossResult_RewardList");
		_no_reward_label.text		= fcGameText.Instance.GetText("UI_GuildBossResult_NO_Reward");
		// Hidden here; only _SetResultPlayFunc turns it on, once it knows there is nothing to
		// show.
		_no_reward_label.gameObject.SetActive(false);

		_txtScore_label.text		= fcGameText.Instance.GetText("UI_Battle_WorldBoss_LastScore");
		//Toggle title Setting
		Text text = fcUIUtil.FindComponent<Text>(_tapToggles[(int)fcE_battle_resultTap.Attack].gameObject, "Text");
		text.text				= fcGameText.Instance.GetText("UI_Battle_WorldBoss_AttackLable");
		text = fcUIUtil.FindComponent<Text>(_tapToggles[(int)fcE_battle_resultTap.Defense].gameObject, "Text");
		text.text				= fcGameText.Instance.GetText("UI_Battle_WorldBoss_DefenseLable");
		text = fcUIUtil.FindComponent<Text>(_tapToggles[(int)fcE_battle_resultTap.Support].gameObject, "Text");
		text.text				= fcGameText.Instance.GetText("UI_Battle_WorldBoss_SupportLable");

		//Button title Setting
		text  =  fcUIUtil.FindComponent<Text>(_back_to_worldmap_button.gameObject,"Text");
		text.text = fcGameText.Instance.GetText("UI_BATTLE_RESULT_MoveWorldMapBtn");
		// The label is kept in a field because _OnClick_ChangePage rewrites it on every page
		// switch.
		_change_page_label		= fcUIUtil.FindComponent<Text>(_change_page_button.gameObject, "Text");
		_change_page_label.text = fcGameText.Instance.GetText("UI_GuildBossResult_Statistics");
		text = fcUIUtil.FindComponent<Text>(_retry_button.gameObject, "Text");
		text.text				= fcGameText.Instance.GetText("UI_BATTLE_RESULT_AgainBtn");

		_back_to_worldmap_button.onClick.AddListener(_OnClick_BackToWorldMap);
		_change_page_button.onClick.AddListener(_OnClick_ChangePage);
		_retry_button.onClick.AddListener(_OnClick_ReTry);

		for (int i = 0; i < (int)fcE_battle_resultTap.Count; i++)
		{
			// The tab is copied per iteration so that each lambda keeps its own tab rather than
			// the shared loop variable.
			fcBattleUI_Result_Base.fcE_battle_resultTap	tap = (fcBattleUI_Result_Base.fcE_battle_resultTap)i;
			_tapToggles[i].onValueChanged.AddListener((bool isOn) =>
			{
				_ChangeTap(tap, isOn);
			});
		}

		_heroInfos = new Result_HeroInfo[_heroInfo_objects.Length];
		for (int i = 0; i < _heroInfo_objects.Length; i++)
		{
			_heroInfos[i] = new Result_HeroInfo(_heroInfo_objects[i]);
		}
	}

	protected	override	void	_InitializeResult()
	{
		// The Attack tab, the reward page and a zero score are the starting state every time the
		// result is set up.
		_tapToggles[(int)fcE_battle_resultTap.Attack].isOn = true;
		_isReward_page = true;
		_reward_page_obj.SetActive(_isReward_page);
		_statistics_page_obj.SetActive(!_isReward_page);

		_no_reward_label.gameObject.SetActive(false);

		_txtScoreValue.text = "0";
	}

	protected override void _OnUpdate()
	{
		// The retry button is first shown only when there is current boss info and the boss was
		// not changed in the battle room. The checks below can then only hide it again.
		_retry_button.gameObject.SetActive(fcGuildManager.Instance.p_Current_BossInfo != null && fcGuildManager.Instance.p_Current_BossInfo.p_ChangeBoss_in_battleRoom == false);

		if (_retry_button.gameObject.activeInHierarchy)
		{
			var boss_time = fcGuildManager.Instance.p_Current_BossTimeInfo;
			// A negative remaining time means the boss period is over, so retrying is hidden.
			var bIsEnd = (boss_time.p_Remain_time_to_end.TotalSeconds < 0);
			_retry_button.gameObject.SetActive(bIsEnd == false);

			//이미 도전했으니, 다시도전 버튼 숨김
			if (fcBattleManager.Instance.p_Alreadyfinish)
				_retry_button.gameObject.SetActive(false);
		}

		// The ticket text is refreshed on every update, so it follows changes to the current boss
		// info.
		if (fcGuildManager.Instance.p_Current_BossInfo != null)
			_retry_text.text = fcGuildManager.Instance.p_Current_BossInfo.p_TiketString;
	}

	protected override void _SetResultPlayFunc(fcContentRewardInfo content_reward_info, BattleResult battle_result)
	{
		_AddResultPlayFunc(_PlayResult());

		_AddResultPlayFunc(_PlayEventReward(content_reward_info));

		// 보상골드
		_AddResultPlayFunc(_PlayRewardGold(content_reward_info));

		// 보상Mastery포인트
		_AddResultPlayFunc(_PlayRewardTalentPoint(content_reward_info));

		// 보상Hero경험치
		bool bExpExist = _AddResultPlayFuncByHeroExp();

		// 보상Hero
		_AddResultPlayFunc(_PlayRewardHero(content_reward_info));

		// 보상아이템
		_AddResultPlayFunc(_PlayRewardItem(content_reward_info));

		// 보상
		_AddResultPlayFunc(_PlayRewardJewel(content_reward_info));

		// 보상장비
		_AddResultPlayFunc(_PlayRewardEquip(content_reward_info));

		// 보상스태미너
		_AddResultPlayFunc(_PlayRewardStamina(content_reward_info));

		// 보상 길드전용 포인트
		_AddResultPlayFunc(_PlayRewardGuildPoint(content_reward_info));

		// 보상 종료
		_AddResultPlayFunc(_PlayRewardEnd());

		_AddResultPlayFunc(_EndAnimation());

		// The no-reward label appears only when the reward info exists, its list is empty, the
		// battle succeeded and no hero experience was registered. A null reward info or a failed
		// battle leaves the label hidden.
		if (content_reward_info != null && content_reward_info._reward_info_list.Count <= 0 && battle_result == BattleResult.Succeed && bExpExist == false)
		{
			_no_reward_label.gameObject.SetActive(true);
		}

		// The Attack tab is shown by default.
		_ChangeTap(fcBattleUI_Result_Base.fcE_battle_resultTap.Attack, true);
	}

	IEnumerator _PlayResult()
	{
		yield return null;

		_timerText.text = fcUIUtil.GetTimeSpanText(TimeSpan.FromSeconds(fcBattleManager.Instance.p_BattleTime));

		if (fcGuildManager.Instance.p_Current_BossInfo != null)
			_retry_text.text = fcGuildManager.Instance.p_Current_BossInfo.p_TiketString;


		float score = 0;
		float addRate = 1.0f;
		// The target is read again on every pass. Each step grows by deltaTime * target * 0.2 with
		// a minimum of 1, for example 1 + 1000 * 0.2 / 60 ≈ 4.33 on the first frame at 60 fps. A
		// target of zero or less skips the loop and leaves "0".
		while (score < fcBattleManager.Instance.p_battle_Attack_total)
		{
			addRate = Mathf.Clamp(addRate + (Time.deltaTime * fcBattleManager.Instance.p_battle_Attack_total * 0.2f), 1, fcBattleManager.Instance.p_battle_Attack_total);
			score += addRate;

			if (score > fcBattleManager.Instance.p_battle_Attack_total)
				score = fcBattleManager.Instance.p_battle_Attack_total;

			fcGameText.SetText("UI_Battle_WorldBoss_Point");
			// The running score is a float and is truncated to an int for display.
			fcGameText.Replace("{point}", fcUIUtil.ConvertNumberToString((int)score));
			if (_txtScoreValue)
				_txtScoreValue.text = fcGameText.p_temp_text;

			if (!_isEnableSkip)
				yield return null;
		}
	}

	protected override IEnumerator _PlayRewardEnd()
	{
		// The base reward-end step runs to completion before the NotoriousBoss reward entries are
		// removed.
		yield return base._PlayRewardEnd();

		fcUIManager.Instance.RemoveContentsRewardInfoList(ContentsRewardType.NotoriousBoss);
	}

	#endregion // Helper Function

	#endregion // UI Functional Function

	public override	bool		IsUseToolTip() { return true; }

	#region UI Callback Function
	void	_OnClick_BackToWorldMap()
	{
		// The reward entries are cleared before the exit request, as on the other exit paths.
		fcUIManager.Instance.RemoveContentsRewardInfoList(ContentsRewardType.NotoriousBoss);
		fcNetManager.Instance.m_packetHandler_Battle.ExitBattleReq();
	}

	void	_OnClick_ChangePage()
	{
		// The button label always names the page that is not showing.
		_isReward_page = !_isReward_page;
		_reward_page_obj.SetActive(_isReward_page);
		_statistics_page_obj.SetActive(!_isReward_page);

		if (!_isReward_page)
		{
			_change_page_label.text = fcGameText.Instance.GetText("UI_GuildBossResult_Reward");
		}
		else
		{
			_change_page_label.text = fcGameText.Instance.GetText("UI_GuildBossResult_Statistics");
		}
	}

	void _OnClick_ReTry()
	{
		// The stage is looked up from the selected stage key. If IsStageEnterByResultPanel refuses
		// entry, nothing is cleared or sent.
		fcDataInfoStage dataInfoStage = fcDataManager.Instance.GetDataInfo<fcDataInfoStage>(fcBattleManager.Instance.SelectStageKey, fcE_DATAINFO_TYPE.Stage);
		bool isEnter = fcPlayerInfo.Instance.IsStageEnterByResultPanel(dataInfoStage);
		if (!isEnter) return;
		fcUIManager.Instance.RemoveContentsRewardInfoList(ContentsRewardType.NotoriousBoss);
		// The NotoriousBoss deck index is narrowed to a byte for the request and sent together
		// with the current talent point preset.
		fcNetManager.Instance.m_packetHandler_Guild.StartNotoriousBossReq((byte)fcPlayerInfo.Instance.GetContentUseHeroDeckIndex(StageType.NotoriousBoss), fcPlayerInfo.Instance.p_talentPointPreset);
	}
	#endregion // UI Callback Function
}

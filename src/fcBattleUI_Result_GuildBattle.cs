/*
 * Shows the guild battle result: both sides' names and ranks, winner and loser arrows, win and
 * lose markers, the battle time, and per-hero statistics behind Attack, Defense and Support tabs.
 * _OnAwake gives this object a CanvasGroup, labels the buttons and tabs, wires their callbacks and
 * builds one Result_HeroInfo_GuildBattle per hero object. _InitializeResult hides the main group
 * and the arena result. _SetResultPlayFunc works out the displayed ranks from the before and after
 * arena ranks, then registers _PlayResult's fade-in and _EndAnimation. _HeroInfoResult animates
 * the hero bars, and the _sortie flag set by each hero's SetData decides whether a bar is blanked.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;

public class fcBattleUI_Result_GuildBattle : fcBattleUI_Result_Base
{
	#region Serialize Field

	[SerializeField]	private GameObject			_goArenaResult = null;
	[SerializeField]	private fcTweenPosition		_tweenWinnerArrow = null;
	[SerializeField]	private fcTweenPosition		_tweenLoserArrow = null;
	[SerializeField]	private Text				_txtEnemyName = null;
	[SerializeField]	private Text				_txtUserName = null;
	[SerializeField]	private Text				_txtPlayerRankValue = null;
	[SerializeField]	private Text				_txtEnemyRankValue = null;
	[SerializeField]	private CanvasGroup			_canvasGroupMain = null;
	[SerializeField]	private GameObject			_goWinLoseText = null;
	[SerializeField]	private RectTransform 		_rtWin;
	[SerializeField]	private RectTransform 		_rtLose;
	#endregion // Serialize Field

	#region UI Option
	[SerializeField]	private		fcUIButton		_back_to_worldmap_button;
	[SerializeField]	private		fcUIButton		_show_statisice;
	[SerializeField]	private		GameObject[]	_heroInfo_objects;
	[SerializeField]	private		Text			_timerText;
	[SerializeField]	private		GameObject		_statistics_page_obj;
	/// <summary>
	/// The array is indexed by fcE_battle_resultTap values in _OnAwake, so it needs an entry for
	/// every tab.
	/// </summary>
	[SerializeField]	private		fcUIToggle[]	_tapToggles = new fcUIToggle[(int)fcE_battle_resultTap.Count];

	#endregion

	CanvasGroup		_canvasGroupRegionRewardButton									= null;
	bool			_isRankUp														= false;
	int				_rank															= 0;

	#region Property
	public	override	fcE_UI_Type	p_ui_type	{ get { return fcE_UI_Type.Panel_Battle_Result_GuildBattle; } }
	#endregion // Property

	#region Unity Functions
	#endregion // Unity Functions

	#region UI Functional Function
	protected	override	void	_OnAwake()
	{
		// This replaces any serialized _canvasGroupMain with the CanvasGroup that
		// fcUIUtil.CreateComponent returns for this object. That group is the one faded later.
		_canvasGroupMain = fcUIUtil.CreateComponent<CanvasGroup>(this.gameObject);

		Text text =  fcUIUtil.FindComponent<Text>(_back_to_worldmap_button.gameObject,"Text");
		text.text = fcGameText.Instance.GetText("UI_BATTLE_RESULT_MoveWorldMapBtn");

		text = fcUIUtil.FindComponent<Text>(_show_statisice.gameObject, "Text");
		text.text = fcGameText.Instance.GetText("UI_GuildBossResult_Statistics");

		_back_to_worldmap_button.onClick.AddListener(_OnClick_BackToWorldMap);
		_show_statisice.onClick.AddListener(_OnClick_ShowStatis);

		//Toggle title Setting
		text = fcUIUtil.FindComponent<Text>(_tapToggles[(int)fcE_battle_resultTap.Attack].gameObject, "Text");
		text.text				= fcGameText.Instance.GetText("UI_Battle_WorldBoss_AttackLable");
		text = fcUIUtil.FindComponent<Text>(_tapToggles[(int)fcE_battle_resultTap.Defense].gameObject, "Text");
		text.text				= fcGameText.Instance.GetText("UI_Battle_WorldBoss_DefenseLable");
		text = fcUIUtil.FindComponent<Text>(_tapToggles[(int)fcE_battle_resultTap.Support].gameObject, "Text");
		text.text				= fcGameText.Instance.GetText("UI_Battle_WorldBoss_SupportLable");

		for (int i = 0; i < (int)fcE_battle_resultTap.Count; i++)
		{
			// The tab is copied into a fresh local on each pass because a for-loop variable is
			// shared by all iterations. Without the copy, every lambda would see the final value,
			// Count.
			fcBattleUI_Result_Base.fcE_battle_resultTap	tap = (fcBattleUI_Result_Base.fcE_battle_resultTap)i;
			_tapToggles[i].onValueChanged.AddListener((bool isOn) =>
			{
				_ChangeTap(tap, isOn);
			});
		}

		//각 영웅의 결과창 셋팅
		_heroInfos = new Result_HeroInfo_GuildBattle[_heroInfo_objects.Length];
		for (int i = 0; i < _heroInfo_objects.Length; i++)
		{
			// Each entry wraps one hero object, in the same order as _heroInfo_objects.
			_heroInfos[i] = new Result_HeroInfo_GuildBattle(_heroInfo_objects[i]);
		}
	}

	protected	override	void	_InitializeResult()
	{
		// Starting at alpha 0 lets _PlayResult fade the panel in. The arena UI and the arena
		// result object are hidden until then.
		_canvasGroupMain.alpha		= 0;
		if (_canvasGroupRegionRewardButton)
			_canvasGroupRegionRewardButton.alpha		= 0;

		fcBattleUIManager.instance.SetArenaUIAlpha(false);
		fcUIUtil.SetActive(_goArenaResult, false);
		fcUIUtil.SetActive(_goWinLoseText, true);
		_statistics_page_obj.SetActive(false);
	}

	protected	override	void	_SetResultPlayFunc(fcContentRewardInfo content_reward_info, BattleResult battle_result)
	{
		int beforeRank = fcBattleManager.Instance.battleResultInfo._arenaBeforeRank;
		int afterRank = fcBattleManager.Instance.battleResultInfo._arenaAfterRank;

		// A smaller rank number is better, so a drop from before to after counts as a rank up. For
		// example, going from 5 to 3 is a rank up, and staying at 3 is the same rank.
		_isRankUp = (beforeRank > afterRank);
		bool		isSameRank	= (afterRank == beforeRank);

		int 		enemyRank = (int)fcBattleManager.Instance.selectArenaEnemyDeck._enemy_rank;

		int			targetRank	= _isRankUp ? afterRank : beforeRank;

		// On a rank up the two values swap roles. With before 5 and after 3, the player shows 3
		// and the enemy shows 5, the player's old rank. Otherwise, with before 3 and an enemy deck
		// rank of 7, the player shows 3 and the enemy shows 7.
		if (_isRankUp)
		{
			enemyRank = afterRank;
			targetRank = beforeRank;
		}

		if (_rtWin)
		{
			// On success the win marker sits at x -181 and the lose marker at 181. On any other
			// result the two swap sides, and both stay at y 104.
			_rtWin.anchoredPosition = new Vector2(fcBattleManager.Instance.battleResult == BattleResult.Succeed ? -181 : 181, 104);
		}
		if (_rtLose)
		{
			_rtLose.anchoredPosition = new Vector2(fcBattleManager.Instance.battleResult == BattleResult.Succeed ? 181 : -181, 104);
		}

		ArenaEnemyRankInfo	rankInfo	= fcBattleManager.Instance.selectedArenaEnemy;
		string 				enemyName	= rankInfo != null ? fcNetManager.ConvertString(rankInfo._nick_name) : string.Empty;

		if (_txtUserName)
			_txtUserName.text				= fcPlayerInfo.Instance.playerBasicInfo.name;

		if (_txtEnemyName)
			_txtEnemyName.text				= enemyName;

		int playerRankValue = _isRankUp ? enemyRank : targetRank;
		int enemyRankValue	= !_isRankUp ? enemyRank : targetRank;

		// The template is shared by both labels. string.Replace returns a new string, so the
		// template stays intact for the second label.
		string	text = fcGameText.Instance.GetText("UI_Result_ArenaRankUp");
		if (_txtPlayerRankValue)
		{
			// A rank of 0, or one above twice p_GuildBattle_NeedMemberDeck, shows the not-entered
			// text. For example, with 5 needed decks any value above 10 counts as not entered.
			if (playerRankValue == 0 || playerRankValue > fcDataManager.Instance._other_data.p_GuildBattle_NeedMemberDeck * 2)
				_txtPlayerRankValue.text = fcGameText.Instance.GetText("UI_Battle_WorldBoss_NotEntered");
			else
				_txtPlayerRankValue.text		= text.Replace("{Value}", fcUIUtil.ConvertNumberToString(playerRankValue));
		}
		if (_txtEnemyRankValue)
		{
			if (enemyRankValue == 0 || enemyRankValue > fcDataManager.Instance._other_data.p_GuildBattle_NeedMemberDeck * 2)
				_txtEnemyRankValue.text = fcGameText.Instance.GetText("UI_Battle_WorldBoss_NotEntered");
			else
				_txtEnemyRankValue.text		= text.Replace("{Value}", fcUIUtil.ConvertNumberToString(enemyRankValue));
		}

		if (_tweenWinnerArrow)
		{
			// Both arrows are hidden when the rank did not change. A rank up puts the winner arrow
			// at x -315 and the loser arrow at 315, otherwise the two are mirrored. Both arrows
			// move to y -29, the winner from -90 and the loser from 60.
			fcUIUtil.SetActive(_tweenWinnerArrow, !isSameRank);
			_tweenWinnerArrow._startValue	= new Vector3( _isRankUp ? -315 : 315, -90, 0);
			_tweenWinnerArrow._targetValue	= new Vector3( _isRankUp ? -315 : 315, -29, 0);
		}

		if (_tweenLoserArrow)
		{
			fcUIUtil.SetActive(_tweenLoserArrow, !isSameRank);
			_tweenLoserArrow._startValue	= new Vector3( _isRankUp ? 315 : -315, 60, 0);
			_tweenLoserArrow._targetValue	= new Vector3( _isRankUp ? 315 : -315, -29, 0);
		}

		if (_canvasGroupMain)
			_canvasGroupMain.alpha = _isRankUp ? 1.0f : 0;

		// 결과처리 등록
		_AddResultPlayFunc(_PlayResult(_isRankUp));
		_AddResultPlayFunc(_EndAnimation());

		//경과시간 설정
		_timerText.text = fcUIUtil.GetTimeSpanText(TimeSpan.FromSeconds(fcBattleManager.Instance.p_BattleTime));

		//기본 선택은 공격 팀으로 표시
		_ChangeTap(fcBattleUI_Result_Base.fcE_battle_resultTap.Attack, true);
	}

	IEnumerator		_PlayResult(bool isRankUp)
	{
		yield return null;

		// The fade runs at 3 alpha per second, about a third of a second in all. In skip mode the
		// loop does not yield and finishes in one frame.
		while (_canvasGroupMain.alpha < 1.0f)
		{
			_canvasGroupMain.alpha = Mathf.Clamp(_canvasGroupMain.alpha + (Time.deltaTime * 3.0f), 0, 1.0f);
			if (!_isEnableSkip)
				yield return null;
		}

		// The arena result appears only after the main group is fully visible.
		fcUIUtil.SetActive(_goArenaResult, true);

		yield return null;

		// The extra half-second pause happens only on a rank up, and not in skip mode.
		if (isRankUp && !_isEnableSkip)
			yield return new WaitForSeconds(0.5f);
	}

	#endregion // UI Functional Function

	#region Function
	public	override	bool	IsActiveNextBattle()		{ return false; }
	public	override	bool	IsActiveTryAgain()			{ return false; }
	public	override	bool	IsActiveReturnWorldMap()	{ return false; }
	public	override	bool	IsEnableReturnWorldMap()	{ return false; }
	#endregion // Function

	#region UI ButtonCallback Function
	void _OnClick_BackToWorldMap()
	{
		fcNetManager.Instance.m_packetHandler_Battle.ExitBattleReq();
	}

	void _OnClick_ShowStatis()
	{
		// Each click flips the statistics page between shown and hidden.
		if (_statistics_page_obj.activeInHierarchy == false)
		{
			_statistics_page_obj.SetActive(true);
		}
		else
		{
			_statistics_page_obj.SetActive(false);
		}
	}

	protected override IEnumerator _HeroInfoResult()
	{
		// With no hero entries the coroutine ends at once.
		if (_heroInfos == null)
			yield break;

		yield return null;

		int count = 0;
		int loof = 0;
		while (count < _heroInfos.Length)
		{
			// The heroes are visited round-robin. `count` counts how many finished during this
			// loop, and the loop ends when it reaches the number of heroes.
			Result_HeroInfo process = _heroInfos[loof];
			if (process._complete == false)
			{
				// As in the score count-ups, the step grows each visit by deltaTime * _amountValue
				// * 0.2 and is clamped between 1 and _totalValue. For example, with an amount of
				// 500 at 60 fps the first step is about 2.67.
				process._addRate = Mathf.Clamp(process._addRate + (Time.deltaTime * process._amountValue * 0.2f), 1, process._totalValue);
				process._tempValue += process._addRate;
				// Once the running value passes the hero's amount, it is pinned to that amount and
				// the hero is marked complete, so later passes skip it.
				if(process._amountValue < process._tempValue)
				{
					process._tempValue = process._amountValue;
					process._complete = true;
					++count;
				}

				// A total of zero gives 0% instead of dividing by zero. Otherwise the running
				// value is shown as a share of the total, for example 0.4567 becomes "45.7%".
				var	percent = (process._totalValue != 0 ? (process._tempValue / process._totalValue) : 0);				
				process._amount_text.text	= string.Format("{0:f1}%", percent * 100);
				process._slider.value		= percent;

				Result_HeroInfo_GuildBattle guildBattleInfo =  process as Result_HeroInfo_GuildBattle;

				//출전하지 않았다면 퍼센트바를 채우지 말고 0으로 처리하며 퍼센트 값을 없앰
				if(guildBattleInfo != null)
				{
					// Heroes that did not sortie show the non-sortie text and an empty bar. Their
					// damage number below is still updated.
					if (guildBattleInfo._sortie == false)
					{
						process._amount_text.text = fcGameText.Instance.GetText("UI_BATTLE_RESULT_Arena_NonSortie");
						process._slider.value = 0;
					}
				}

				process._damageText.text	= fcUIUtil.ConvertNumberToString(Mathf.RoundToInt(process._tempValue));
			}

			// Waiting only after a full pass means every hero's bar advances in the same frame.
			if (++loof >= _heroInfos.Length)
			{
				loof = 0;
				yield return null;
			}
		}
	}
	#endregion

	/// <summary>
	/// Adds a death icon, a survival time and a sortie flag to the base hero row. _HeroInfoResult
	/// reads the flag to blank the bar.
	/// </summary>
	private class Result_HeroInfo_GuildBattle : Result_HeroInfo
	{
		internal Image _dieIcon;
		internal Text _alive_statusText;
		internal Text _survivalTime;
		internal bool _sortie = true;

		public Result_HeroInfo_GuildBattle(GameObject obj) : base(obj)
		{
			_obj = obj;

			// For a null object the lookups are skipped and the extra fields stay null, while
			// _sortie keeps its default of true.
			if (_obj == null) return;

			_dieIcon = fcUIUtil.FindComponent<Image>(_obj, "DieImage");
			_alive_statusText = fcUIUtil.FindComponent<Text>(_obj, "Status");
			_survivalTime = fcUIUtil.FindComponent<Text>(_obj, "PlayTime");
			
			if(_alive_statusText != null)
			   _alive_statusText.text = string.Empty;
		}

		public override void SetData(ResultHeroInfoData heroInfo, float total, float amount)
		{
			base.SetData(heroInfo, total, amount);

			// The death icon is shown only when the hero is not alive.
			_dieIcon.gameObject.SetActive(heroInfo._isLive == false);

			// _aliveTick is truncated to whole seconds, and only the minutes and seconds parts are
			// printed. For example, 3725 seconds is 1 h 2 m 5 s and shows as "02:05".
			var timeSpan = TimeSpan.FromSeconds((int)heroInfo._aliveTick);
			_survivalTime.text = string.Format("{0:d2}:{1:d2}", timeSpan.Minutes, timeSpan.Seconds);
			_sortie = heroInfo._sortie; 
		}
	}
}

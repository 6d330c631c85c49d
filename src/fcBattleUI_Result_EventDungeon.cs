/*
 * Shows the result screen for an event dungeon battle. _OnAwake fills the fixed reward labels and
 * hides the no-item label, and _InitializeResult resets the score text to zero. _SetResultPlayFunc
 * then registers a fixed series of coroutines through _AddResultPlayFunc: the score count-up
 * first, then the reward steps fed by the content reward info, then _PlayResultEnd and
 * _EndAnimation. The score target is read from the battle manager's
 * battleResultInfo._eventDungeonPoint.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class fcBattleUI_Result_EventDungeon : fcBattleUI_Result_Base
{
	#region Serialize Field

	[SerializeField]	private Text				_txtRewardDescription = null;
	[SerializeField]	private Text				_txtPoint = null;
	[SerializeField]	private Text				_txtNoItemDescription = null;

	#endregion // Serialize Field

	#region Property
	public	override	fcE_UI_Type	p_ui_type	{ get { return fcE_UI_Type.Panel_Battle_Result_EventDungeon; } }
	#endregion // Property

	#region Unity Functions
	#endregion // Unity Functions

	#region UI Functional Function
	protected	override	void	_OnAwake()
	{
		// 보상안내
		if (_txtRewardDescription)			_txtRewardDescription.text			= fcGameText.Instance.GetText("UI_Result_Reward");
		
		// 획득한 보상 없음
		if (_txtNoItemDescription)			_txtNoItemDescription.text			= fcGameText.Instance.GetText("UI_BATTLE_RESULT_NoItemText");
		
		// 획득한 보상 없음
		fcUIUtil.SetActive(_txtNoItemDescription, false);
	}

	protected	override	void	_SetResultPlayFunc(fcContentRewardInfo content_reward_info, BattleResult battle_result)
	{
		// 총점
		_AddResultPlayFunc(_PlayResultPointPanel());

		// 보상재화
		_AddResultPlayFunc(_PlayEventReward(content_reward_info));
		
		// 보상골드
		_AddResultPlayFunc(_PlayRewardGold(content_reward_info));
		
		// 보상Mastery포인트
		_AddResultPlayFunc(_PlayRewardTalentPoint(content_reward_info));
		
		// 보상Hero경험치
		_AddResultPlayFuncByHeroExp();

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

		// 보상 종료
		_AddResultPlayFunc(_PlayRewardEnd());

		// 결과 종료
		_AddResultPlayFunc(_PlayResultEnd());

		_AddResultPlayFunc(_EndAnimation());
	}

	protected	override	void	_InitializeResult()
	{
		base._InitializeResult();

		if (_txtPoint)
		{
			// The score label starts at 0 so that _PlayResultPointPanel can count it up from
			// there.
			fcGameText.SetText("UI_Outpost_Result_TotalScore_Value");
			fcGameText.Replace("{Value}", 0.ToString());
			_txtPoint.text	= fcGameText.p_temp_text;
		}
	}

	IEnumerator		_PlayResultPointPanel()
	{
		if (_txtPoint)
		{
			int	resultTotalPoint = fcBattleManager.Instance.battleResultInfo._eventDungeonPoint;
			int	totalScore = 0;

			float	addRate = 1.0f;
			// Each pass grows the step by deltaTime * 0.2 * target, capped at the target. For
			// example, with a target of 1000 at 60 fps the step goes from 1 to about 4.33, so 4 is
			// added on the first frame. A target of zero or less skips the loop, leaving the 0
			// from _InitializeResult.
			while (totalScore < resultTotalPoint)
			{
				addRate = Mathf.Clamp(addRate + (Time.deltaTime * 0.2f * resultTotalPoint), 0, resultTotalPoint);
				totalScore += (int)addRate;

				// The last step can overshoot, so the score is pinned to the target. This also
				// makes the loop's exit condition hold.
				if (totalScore > resultTotalPoint)
					totalScore = resultTotalPoint;

				fcGameText.SetText("UI_Outpost_Result_TotalScore_Value");
				fcGameText.Replace("{Value}", fcUIUtil.ConvertNumberToString(totalScore));
				_txtPoint.text	= fcGameText.p_temp_text;

				// In skip mode the loop does not yield, so the count finishes within one frame.
				if (!_isEnableSkip)
					yield return null;
			}

			if (!_isEnableSkip)
				yield return new WaitForSeconds(0.25f);
		}
	}

	IEnumerator		_PlayResultEnd()
	{
		// Waits one frame before the story book collection is opened.
		yield return null;
		fcUIManager.Instance.OpenCollectNewStoryBook();
	}
	#endregion // UI Functional Function

	#region Function
	/// <summary>
	/// Tooltips are on, and the next-battle button is both disabled and hidden for this panel.
	/// </summary>
	public	override	bool	IsUseToolTip()			{ return true; }
	public	override	bool	IsEnableNextBattle()	{ return false; }
	public	override	bool	IsActiveNextBattle()	{ return false; }
	#endregion // Function
}

/*
 * Shows the region boss battle result: a fading main panel, the battle time, a count-up of points
 * gained and of the total, then the queued reward reveals, with a button that swaps between reward
 * and statistics pages. SetRegionBossData stores the boss data and sends this panel an UpdateScore
 * message, which _BindFunction handles by computing _mission_point as the damage gained since the
 * stored result point. _PlayResult, queued first by _SetResultPlayFunc, reads both _mission_point
 * and the boss data, so the data must be set and the message handled before it runs.
 * _InitializeResult hides the panel, clears the scores and returns to the reward page.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

public class fcBattleUI_Result_RegionBoss : fcBattleUI_Result_Base
{
	//========================
	// Inspector
	//========================

	[SerializeField] Text _remain_time;		// 남은 시간

	[SerializeField] Text _total_score_label;	// 총 점수 라벨
	[SerializeField] Text _total_score;			// 총 점수
	[SerializeField] Text _mission_score_label;	// 주간 점수 라벨
	[SerializeField] Text _mission_score;		// 주간 점수

	[SerializeField] fcUIButton _change_page_button;
	[SerializeField] Text _timerText;
	/// <summary>
	/// Indexed by fcE_battle_resultTap values, so the inspector array needs at least Count entries
	/// for the lookups and the listener loop in _OnAwake.
	/// </summary>
	[SerializeField] fcUIToggle[] _tapToggles = new fcUIToggle[ (int)fcE_battle_resultTap.Count ];
	[SerializeField] GameObject[] _heroInfo_objects;
	[SerializeField] GameObject _reward_page_obj;       // 보상 페이지
	[SerializeField] GameObject _statistics_page_obj;   // 통계 페이지

	//========================
	// Member Variable
	//========================

	bool _isReward_page = true;

	/// <summary>
	/// Text child of the page button; it is relabelled on every page swap.
	/// </summary>
	Text _change_page_label;
	CanvasGroup _canvasGroupMain;
	CanvasGroup _canvasGroupTotalScore;
	CanvasGroup _canvasGroupMissionScore;

	fcRegionBossData _region_boss_data;
	/// <summary>
	/// Points gained in this battle, set by _BindFunction; while it is 0 the points count-up loop
	/// in _PlayResult never runs and that label stays empty.
	/// </summary>
	int _mission_point = 0;

	//========================
	// Property
	//========================

	public override fcE_UI_Type p_ui_type { get { return fcE_UI_Type.Panel_Battle_Result_RegionBoss; } }

	/// <summary>
	/// Sub type carried in the UI message this panel sends to itself and reads back in
	/// _BindFunction.
	/// </summary>
	public enum fcE_Sub_Type
	{	
		UpdateScore,
	};

	//========================
	// Protected Function
	//========================

	protected override void _OnAwake ()
    {
		// CanvasGroups are added here so _InitializeResult and _PlayResult can fade the whole
		// panel and reveal each score line by alpha.
		_canvasGroupMain = fcUIUtil.CreateComponent < CanvasGroup > ( this.gameObject );
		_canvasGroupTotalScore = fcUIUtil.CreateComponent < CanvasGroup > ( _total_score.gameObject );
		_canvasGroupMissionScore = fcUIUtil.CreateComponent < CanvasGroup > ( _mission_score.gameObject );

		if (_total_score_label != null)
			_total_score_label.text = fcSingleton<fcGameText>.Instance.GetText( "UI_RegionBoss_Total_Score_Label" );
		if (_mission_score_label != null)
			_mission_score_label.text = fcSingleton<fcGameText>.Instance.GetText( "UI_RegionBoss_Mission_Score_Label" );
		if (_remain_time != null)
			_remain_time.text = string.Empty;

		Text attackLable = fcUIUtil.FindComponent < Text > ( _tapToggles [ (int)fcE_battle_resultTap.Attack ].gameObject, "Text" );
		attackLable.text = fcSingleton < fcGameText >.Instance.GetText ( "UI_Battle_WorldBoss_AttackLable" );	

		Text defenseLable = fcUIUtil.FindComponent < Text > ( _tapToggles [ (int)fcE_battle_resultTap.Defense ].gameObject, "Text" );
		defenseLable.text = fcSingleton < fcGameText >.Instance.GetText ( "UI_Battle_WorldBoss_DefenseLable" );

		Text supportLable = fcUIUtil.FindComponent < Text > ( _tapToggles [ (int)fcE_battle_resultTap.Support ].gameObject, "Text" );
		supportLable.text = fcSingleton < fcGameText >.Instance.GetText ( "UI_Battle_WorldBoss_SupportLable" );
		_change_page_label = fcUIUtil.FindComponent < Text > ( _change_page_button.gameObject, "Text" );
		_change_page_label.text = fcSingleton < fcGameText >.Instance.GetText ( "UI_GuildBossResult_Statistics" );
		_change_page_button.onClick.AddListener( _OnClick_ChangePage );

		for( int i = 0 ; i < (int)fcE_battle_resultTap.Count; ++i )
		{
			// Copied into a per-iteration local so each listener passes its own tab; capturing i
			// directly would give every lambda the final loop value.
			fcBattleUI_Result_Base.fcE_battle_resultTap tap = (fcBattleUI_Result_Base.fcE_battle_resultTap)i;
			_tapToggles [ i ].onValueChanged.AddListener( ( bool isOn ) => {
				_ChangeTap( tap, isOn );
			});
		}

		// One Result_HeroInfo wrapper per inspector hero slot, kept in the inherited _heroInfos
		// array.
		_heroInfos = new Result_HeroInfo[ _heroInfo_objects.Length ];
		for( int i = 0 ; i < _heroInfo_objects.Length; ++i )
			_heroInfos[i] = new Result_HeroInfo( _heroInfo_objects[ i ] );

		// Runs last, after the CanvasGroups exist, so the panel starts fully transparent with
		// empty scores on the reward page.
		_InitializeResult ();
    }

	/// <summary>
	/// 결과 초기화
	/// </summary>
	protected override void _InitializeResult ()
	{
		_canvasGroupMain.alpha = 0.0f;

		if (_total_score)
			_total_score.text = string.Empty;

		if (_mission_score)
			_mission_score.text = string.Empty;

		if (_canvasGroupTotalScore)
			_canvasGroupTotalScore.alpha = 0.0f;

		if (_canvasGroupMissionScore)
			_canvasGroupMissionScore.alpha = 0.0f;

		// Selects the Attack tab as the default.
		_tapToggles [ (int)fcE_battle_resultTap.Attack ].isOn = true;

		_isReward_page = true;
		_reward_page_obj.SetActive( _isReward_page );
		_statistics_page_obj.SetActive( !_isReward_page );
	}

	//======================
	// Public Function
	//======================

	public void SetRegionBossData( fcRegionBossData region_boss_data )
	{
		_region_boss_data = region_boss_data;
		// Storing the data here and then messaging this panel with UpdateScore recomputes
		// _mission_point before the result plays.
		fcUIManager.SendUIMessage(fcE_UI_Type.Panel_Battle_Result_RegionBoss, (int)fcE_Sub_Type.UpdateScore);
	}

	protected override void _SetResultPlayFunc (fcContentRewardInfo content_reward_info, BattleResult battle_result)
    {
		// Steps are queued in the order shown, with _PlayResult ahead of every reward step so the
		// scores are revealed first.
		_AddResultPlayFunc( _PlayResult() ); // 전투 결과
		_AddResultPlayFunc( _PlayEventReward( content_reward_info ) ); // 이벤트 보상(우정포인트)
		_AddResultPlayFunc( _PlayRewardGold( content_reward_info ) ); // 재화 보상
		_AddResultPlayFunc( _PlayRewardTalentPoint( content_reward_info ) ); // 재능 포인트 보상
		_AddResultPlayFuncByHeroExp (); // 영표경험치 보상
		_AddResultPlayFunc( _PlayRewardHero( content_reward_info ) ); // 영표 보상
		_AddResultPlayFunc( _PlayRewardItem( content_reward_info ) ); // 마석 보상
		_AddResultPlayFunc( _PlayRewardJewel( content_reward_info ) ); // 보석 보상
		_AddResultPlayFunc( _PlayRewardEquip( content_reward_info ) ); // 장비 보상
		_AddResultPlayFunc( _PlayRewardStamina( content_reward_info ) ); // 스테미나 보상
		_AddResultPlayFunc( _PlayRewardEnd() ); // 보상 끝
		_AddResultPlayFunc( _EndAnimation() );

		_ChangeTap( fcBattleUI_Result_Base.fcE_battle_resultTap.Attack, true );
    }

    IEnumerator _PlayResult()
	{
		// Waits one frame before touching the labels.
		yield return null;

		//time
		_timerText.text = fcUIUtil.GetTimeSpanText (TimeSpan.FromSeconds (fcSingleton<fcBattleManager>.Instance.p_BattleTime));

		// Both timer labels show the elapsed battle time from fcBattleManager.
		_remain_time.text = fcUIUtil.GetTimeSpanText (TimeSpan.FromSeconds (fcSingleton<fcBattleManager>.Instance.p_BattleTime));
            
        // 메인 보여주기
        while( _canvasGroupMain.alpha < 1.0f )
		{
			// Fades in at 3 alpha per second, about a third of a second; when _isEnableSkip is set
			// the loop does not yield and completes within the current frame.
			_canvasGroupMain.alpha = Mathf.Clamp( _canvasGroupMain.alpha + Time.deltaTime * 3.0f, 0.0f, 1.0f );
			if( false == _isEnableSkip )
				yield return null;
		}

		if( false == _isEnableSkip )
			yield return new WaitForSeconds( 0.2f );
		

		// 시즌 점수
		if (_canvasGroupMissionScore) 
		{
			_canvasGroupMissionScore.alpha = 1.0f;

			if( false == _isEnableSkip )
				yield return new WaitForSeconds( 0.25f );
		}
		
		float mission_point = _mission_point;
        float score = 0;
        float addRate = 1;
        while (score < mission_point)
        {       
			// The step grows each frame by deltaTime times a fifth of the target, clamped to
			// 1..target, so the count accelerates; for 1000 points at 0.016 s frames the steps are
			// 4.2, 7.4, 10.6, giving 4.2, 11.6, 22.2.
			addRate = Mathf.Clamp( addRate + Time.deltaTime * mission_point * 0.2f, 1, mission_point );
            score += addRate;       
			
			// Caps the final step so the label ends exactly on the target.
			if( score > mission_point )
				score = mission_point;
			
			fcGameText.SetText( "UI_RegionBoss_Point" );
			fcGameText.Replace( "{Value}", fcUIUtil.ConvertNumberToString<int>( (int)score ) );

			if (_mission_score)
				_mission_score.text = fcGameText.p_temp_text;

			if( false == _isEnableSkip )
				yield return null;
		}

		if( false == _isEnableSkip )
			yield return new WaitForSeconds( 0.2f );

		// 총 점수
		if (_canvasGroupTotalScore) 
		{
			_canvasGroupTotalScore.alpha = 1.0f;

			if( false == _isEnableSkip )
				yield return new WaitForSeconds( 0.25f );
		}

		// Total before this battle; used as the lower clamp so the count starts from the previous
		// total rather than from zero.
		float prev_total_point = _region_boss_data._region_boss_info._total_damage - _mission_point;
		float total_point = _region_boss_data._region_boss_info._total_damage;
		score = 0;
		addRate = 1;
		while (score < total_point)
		{       
			// With a total of 5000 and 1000 gained, the first step is clamped up to 4000 and shows
			// 4000, and the next step overshoots and is capped at 5000, so the total reaches its
			// value in two passes.
			addRate = Mathf.Clamp( addRate + Time.deltaTime * total_point * 0.2f, prev_total_point, total_point );
			score += addRate;       
			
			if( score > total_point )
				score = total_point;
			
			fcGameText.SetText( "UI_RegionBoss_Point" );
			fcGameText.Replace( "{Value}", fcUIUtil.ConvertNumberToString<int>( (int)score ) );

			if (_total_score)
				_total_score.text = fcGameText.p_temp_text;

			if( false == _isEnableSkip )
				yield return null;
		}
	}
    
    public override bool IsUseToolTip() { return true;  }
    public override bool IsActiveTryAgain() {
        // Returns false while the boss reward can be collected and true otherwise.
        if (_region_boss_data._region_boss_info._is_able_receive_reward) {
            return false;
        }
        return true;
    }
	/// <summary>
	/// Ui 정보 처리
	/// </summary>
	/// <param name="ui_info">Ui info.</param>
	protected override void _BindFunction (fcUIMessage_Basic ui_info)
	{	
		// Only UpdateScore is handled; other sub types leave the panel unchanged.
		fcE_Sub_Type sub_type = (fcE_Sub_Type)ui_info._sub_type;

		switch( sub_type )
		{
		case fcE_Sub_Type.UpdateScore:
			// Without boss data the message is ignored and _mission_point keeps its previous
			// value.
			if( null != _region_boss_data )
			{
				// 재설정
				_mission_point = _region_boss_data._region_boss_info._total_damage - _region_boss_data._result_point;
                // _mission_point is the damage since the last recorded result point, e.g. a total
                // of 5000 and a result point of 4000 give 1000; advancing the result point to the
                // total means a repeated UpdateScore without new damage yields 0.
                _region_boss_data._result_point = _region_boss_data._region_boss_info._total_damage;
			}

			break;
		}
	}

	//===============================
	// Click
	//===============================

	/// <summary>
	/// 페이지 변경 표시
	/// </summary>
	void _OnClick_ChangePage()
	{
		// Flips between the reward and statistics pages; the button label then names the page the
		// next click will show.
		_isReward_page = !_isReward_page;
		_reward_page_obj.SetActive( _isReward_page );
		_statistics_page_obj.SetActive( !_isReward_page );

		if (_isReward_page == false) {
			_change_page_label.text = fcSingleton<fcGameText>.Instance.GetText ("UI_GuildBossResult_Reward");
		} else {
			_change_page_label.text = fcSingleton<fcGameText>.Instance.GetText ("UI_GuildBossResult_Statistics");
		}
	}
}

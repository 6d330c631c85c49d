/*
 * Shows the training stage result: a fading panel, the battle time and three count-up figures
 * (total attack, max DPS and average DPS) read from fcBattleManager, plus buttons to leave the
 * battle or reopen the training options. _OnAwake sets the fixed labels, tab listeners, button
 * handlers and hero slots, and _InitializeResult hides the panel and clears the values.
 * _SetResultPlayFunc queues only _PlayResult and _EndAnimation, with no reward steps. _PlayResult
 * fades the panel in and then starts the three counters as separate coroutines that run side by
 * side.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

public class fcBattleUI_Result_Training : fcBattleUI_Result_Base
{
	//========================
	// Inspector
	//========================
	
	[SerializeField] Text _txtScoreValue;
	[SerializeField] Text _txtScoreLabel;
	[SerializeField] Text _txtMaxDpsValue;
	[SerializeField] Text _txtMaxDpsLabel;
	[SerializeField] Text _txtAvgDpsValue;
	[SerializeField] Text _txtAvgDpsLabel;
	[SerializeField] Text _attackLable;	
	[SerializeField] Text _defenseLable;
	[SerializeField] Text _supportLable;
	[SerializeField] Text _timerText;

	[SerializeField] fcUIButton _back_to_worldmap_button;               // 월드맵으로 이동 버튼
	[SerializeField] fcUIButton _retry_button;
	/// <summary>
	/// Indexed by fcE_battle_resultTap, so it needs at least Count entries for the listener loop in
	/// _OnAwake.
	/// </summary>
	[SerializeField] fcUIToggle[] _tapToggles = new fcUIToggle[ (int)fcE_battle_resultTap.Count ];
	[SerializeField] GameObject[] _heroInfo_objects;

	//========================
	// Member Variable
	//========================

	CanvasGroup _canvasGroupScoreLabel;
    CanvasGroup _canvasGroupMain;
    
	//========================
	// Property
	//========================
	
	public override fcE_UI_Type p_ui_type { get { return fcE_UI_Type.Panel_Battle_Result_Training; } }

	//========================
	// Protected Function
	//========================
	
	protected override void _OnAwake ()
    {
		// Created here because _InitializeResult and _PlayResult set its alpha.
		_canvasGroupMain = fcUIUtil.CreateComponent < CanvasGroup > ( this.gameObject );

		if (_txtScoreLabel)
		{	
			_txtScoreLabel.text = fcSingleton < fcGameText >.Instance.GetText( "UI_Battle_WorldBoss_LastScore" );
			// The score label gets its own CanvasGroup so it can be hidden and then shown on its
			// own during playback.
			_canvasGroupScoreLabel = fcUIUtil.CreateComponent < CanvasGroup > ( _txtScoreLabel.gameObject );
		}
		if (_txtMaxDpsLabel)
			_txtMaxDpsLabel.text = fcSingleton < fcGameText >.Instance.GetText( "UI_TrainningResult_Max_Dps_Label" );
		if (_txtAvgDpsLabel)
			_txtAvgDpsLabel.text = fcSingleton < fcGameText >.Instance.GetText( "UI_TrainningResult_Avg_Dps_Label" );	

		for (int i = 0; i < (int)fcE_battle_resultTap.Count; ++i)
		{
			// Per-iteration copy so each listener keeps its own tab instead of sharing the loop
			// variable.
			fcBattleUI_Result_Base.fcE_battle_resultTap tap = (fcBattleUI_Result_Base.fcE_battle_resultTap)i;
			_tapToggles[i].onValueChanged.AddListener((bool isOn) => {
				_ChangeTap(tap, isOn);
			});
		}

		if (_attackLable)
			_attackLable.text = fcSingleton < fcGameText >.Instance.GetText ( "UI_Battle_WorldBoss_AttackLable" );
		if (_defenseLable)
			_defenseLable.text = fcSingleton < fcGameText >.Instance.GetText ( "UI_Battle_WorldBoss_DefenseLable" );
		if (_supportLable)
			_supportLable.text = fcSingleton < fcGameText >.Instance.GetText ( "UI_Battle_WorldBoss_SupportLable" );
		
		// Button captions come from each button's child named Text.
		Text txtMoveWorldMap = fcUIUtil.FindComponent < Text > ( _back_to_worldmap_button.gameObject, "Text" );
		txtMoveWorldMap.text = fcSingleton < fcGameText >.Instance.GetText( "UI_BATTLE_RESULT_MoveWorldMapBtn" );
		Text txtTryAgain = fcUIUtil.FindComponent < Text > ( _retry_button.gameObject, "Text" );
		txtTryAgain.text = fcSingleton < fcGameText >.Instance.GetText( "UI_BATTLE_RESULT_AgainBtn" );
		_back_to_worldmap_button.onClick.AddListener( _OnClick_BackToWorldMap );
		_retry_button.onClick.AddListener( _OnClick_ReTry );

		_heroInfos = new Result_HeroInfo[ _heroInfo_objects.Length ];
		for (int i = 0; i < _heroInfo_objects.Length; ++i)
			_heroInfos [i] = new Result_HeroInfo (_heroInfo_objects [i]);
	}

	protected override void _InitializeResult ()
	{
		// Hides the whole panel so _PlayResult can fade it in from zero.
		_canvasGroupMain.alpha = 0.0f;
		if (_txtScoreValue)
			_txtScoreValue.text = string.Empty;
		if (_txtMaxDpsValue)
			_txtMaxDpsValue.text = string.Empty;
		if (_txtAvgDpsValue)
			_txtAvgDpsValue.text = string.Empty;

		if (_canvasGroupScoreLabel)
			_canvasGroupScoreLabel.alpha = 0.0f;
	}

	protected override void _SetResultPlayFunc (fcContentRewardInfo content_reward_info, BattleResult battle_result)
    {
		_AddResultPlayFunc( _PlayResult() );
		_AddResultPlayFunc( _EndAnimation() );

		_ChangeTap( fcBattleUI_Result_Base.fcE_battle_resultTap.Attack, true);
    }

    IEnumerator _PlayResult()
	{
		// Waits one frame before the fade begins.
		yield return null;

		// 메인 보여주기
		while (_canvasGroupMain.alpha < 1.0f)
		{
			// Fades at 3 alpha per second; with _isEnableSkip set the loop finishes without
			// yielding.
			_canvasGroupMain.alpha = Mathf.Clamp( _canvasGroupMain.alpha + Time.deltaTime * 3.0f, 0.0f, 1.0f );
			if( false == _isEnableSkip )
				yield return null;
		}

		if( false == _isEnableSkip )
			yield return new WaitForSeconds( 0.2f );
		
		// 최종 스코어 라벨
		if (_canvasGroupScoreLabel)
		{
			_canvasGroupScoreLabel.alpha = 1.0f;

			if( false == _isEnableSkip )
				yield return new WaitForSeconds( 0.25f );
		}

		//time
		_timerText.text = fcUIUtil.GetTimeSpanText (TimeSpan.FromSeconds (fcSingleton<fcBattleManager>.Instance.p_BattleTime));

		// The three counters start in parallel, and _PlayResult ends right after starting them, so
		// it does not wait for them to reach their totals.
		StartCoroutine( _Result_Score() );
		StartCoroutine( _Result_Dps( fcSingleton<fcBattleManager>.Instance.p_Traing_dps_max, _txtMaxDpsValue ) );
		StartCoroutine( _Result_Dps( fcSingleton<fcBattleManager>.Instance.p_Traing_dps_avg, _txtAvgDpsValue ) );
	}

	IEnumerator _Result_Score()
	{
		float score = 0;
		float addRate = 1;
		
		// The target is re-read from fcBattleManager on each pass and uses the same accelerating
		// step as _Result_Dps, clamped to 1..target.
		while (score < fcSingleton < fcBattleManager >.Instance.p_battle_Attack_total)
		{       
			addRate = Mathf.Clamp( addRate + Time.deltaTime * fcSingleton < fcBattleManager >.Instance.p_battle_Attack_total * 0.2f, 1, fcSingleton < fcBattleManager >.Instance.p_battle_Attack_total );
			score += addRate;       
			
			if( score > fcSingleton < fcBattleManager >.Instance.p_battle_Attack_total )
				score = fcSingleton < fcBattleManager >.Instance.p_battle_Attack_total;
			
			fcGameText.SetText("UI_Battle_WorldBoss_Point");
			fcGameText.Replace( "{point}", fcUIUtil.ConvertNumberToString <int> ( (int)score ) );

			// The label gets the plain formatted number.
			if (_txtScoreValue)
				_txtScoreValue.text = fcUIUtil.ConvertNumberToString <int> ( (int)score );

			if( false == _isEnableSkip )
				yield return null;
		}
	} 

	IEnumerator _Result_Dps (int DpsValue, Text txtComp)
	{
		// A missing label ends the counter at once; a zero or negative value skips the loop,
		// leaving the text cleared by _InitializeResult.
		if (txtComp == null)
			yield break;

		float score = 0;
		float addRate = 1;
		
		int maxDps = DpsValue;

		while (score < maxDps)
		{       
			// For example, 500 DPS at 0.016 s frames gives steps of 2.6, 4.2 and 5.8, so the count
			// reads 2.6, 6.8, 12.6 and keeps accelerating until the last step is capped at 500.
			addRate = Mathf.Clamp(addRate + Time.deltaTime * maxDps * 0.2f, 1, maxDps);
			score += addRate;       
			
			if( score > maxDps )
				score = maxDps;
			
			// The DPS format text is fetched each frame and its {value} placeholder replaced with
			// the current count.
			string tempstr = fcSingleton < fcGameText >.Instance.GetText("UI_TrainningStageInGame_DPS_Value");
			tempstr = tempstr.Replace("{value}", fcUIUtil.ConvertNumberToString<int>((int)score) );
			txtComp.text = tempstr;

			if (false == _isEnableSkip)
				yield return null;
		}
	}

	//======================
	// Click
	//======================

	void _OnClick_BackToWorldMap()
	{
        // Sends the battle exit request through the battle packet handler.
        fcSingleton<fcNetManager>.Instance.m_packetHandler_Battle.ExitBattleReq();
	}
	
	void _OnClick_ReTry()
	{
        // Retry opens the training stage option popup at popup sort order rather than restarting
        // the battle directly.
        fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_TrainningStageOptionPopup, null, fcE_Canvas_SortOrder.Popup);
	}
}

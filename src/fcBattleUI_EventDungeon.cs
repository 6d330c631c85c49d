/*
 * Shows a point total in a text label and can count it up or down to a new total over several
 * physics steps instead of jumping. SetPoint is the entry point: it either sets the number at once
 * or hands the new total to PlayAnimationPoint, which starts a coroutine that moves _curPoint
 * toward the target and rewrites the label at each step. _curPoint is the number on screen and
 * _schedulePoint the last target asked for; the three methods share both.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 코즈모 프론티어 포인트 표시
/// </summary>
public class fcBattleUI_EventDungeon : fcMono
{
	#region Var
	#region SerializeField
	[SerializeField]
	private Text _txtPoint;

	[SerializeField]
	private fcTweenCanvasGroupFade  _TweenFade;

	#endregion
	
	private bool _isAnimationReady;

	private int _curPoint;

	private int _schedulePoint;

	/// <summary>
	/// 마이너스가 일어나는 시점인가?
	/// </summary>
	private bool _isMinus;

	private Coroutine _coPlayAnimationPoint;

	#endregion

	#region  Method

	#region Setter Getter
	public bool isAnimationReady
	{
		get { return _isAnimationReady; }
		set { _isAnimationReady = value; }
	}

	/// <summary>
	/// UI 보여주는 처리
	/// </summary>
	/// <param name="isActive"></param>
	public void ActiveUI( bool isActive )
	{
		if ( _TweenFade )
		{
			if( isActive )
			{
				_TweenFade.PlayAnimation();
			}
			else
			{
				// Hiding skips the tween and sets the target group's alpha straight to 0.
				_TweenFade._target.alpha = 0f;
			}
		}
	}
	#endregion Setter Getter


	/// <summary>
	/// 노드진행시 포인트 표시
	/// </summary>
	/// <param name="curpoint"></param>
	/// <param name="addPoint"></param>
	/// <param name="isAnimation"></param>
	public void SetPoint( int curpoint , int addPoint, bool isAnimation )
	{
		// Only a rise with animation on is animated; any other call shows curpoint at once. In
		// that case addPoint, not curpoint, goes into _schedulePoint, and PlayAnimationPoint
		// returns early when its argument equals _schedulePoint.
		if ( isAnimation && addPoint > 0)
			PlayAnimationPoint( curpoint );
		else
		{
			_schedulePoint = addPoint;
			_curPoint = curpoint;
			SetPointText( point : _curPoint );
		}
	}

	/// <summary>
	/// 포인트 애니
	/// </summary>
	/// <param name="point">여기서 처리하고자 하는 포인트량</param>
	public void PlayAnimationPoint( int point)
	{
		// A repeated target is ignored, so calling again with the same total while a count is
		// running does not restart it.
		if ( _schedulePoint == point)
			return;

		_schedulePoint = point;
		int value = point - _curPoint;

		if ( value != 0)
		{
			// 뒤로 이동하는지 체크
			_isMinus = value < 0;

			if ( _coPlayAnimationPoint != null)
				StopCoroutine( _coPlayAnimationPoint );

			// When IsActive is false no coroutine starts and only the label changes; _curPoint
			// keeps its old value, so the next delta is still measured from it.
			if ( IsActive)
				_coPlayAnimationPoint	 = StartCoroutine( PlayAnimationPoint_Co( value : value, curValue: point ));
			else
				SetPointText( point );
		}
		else
		{
			if ( _coPlayAnimationPoint != null)
				StopCoroutine( _coPlayAnimationPoint );
			SetPointText( point );
		}
	}

	/// <summary>
	/// 포인트 애니 코루틴 처리
	/// </summary>
	/// <param name="value"></param>
	/// <returns></returns>
	IEnumerator PlayAnimationPoint_Co(int value, int curValue)
	{
		float abs_orgValue	= value < 0 ? value * -1 : value;

		float addRate		= 1f;

		while (value != 0)
		{
			// 절댓값체크
			int	abs_value = ( value < 0 ? value * -1 : value );

			// 초당 증가율 체크
			addRate = Mathf.Clamp( addRate + Time.deltaTime * abs_orgValue * 0.3f, 1f, 1e+6f );
			// The rate grows each step by deltaTime times 0.3 of the starting distance, and its
			// integer part is the amount moved, capped at what is left. For a distance of 100 with
			// a deltaTime of 0.02, addRate goes 1.6, 2.2, 2.8, 3.4, so the steps are 1, 2, 2, 3
			// and keep speeding up.
			int addValue = (int)addRate;
			if (addValue > abs_value)
				addValue = abs_value;
			
			if ( value > 0)
			{
				_curPoint += addValue;
				value -= addValue;
				// Clamping to the target keeps the count from passing it.
				if ( _curPoint > curValue)
					_curPoint = curValue;
			}
			else
			{
				_curPoint -= addValue;
				value += addValue;
				if ( _curPoint < curValue)
					_curPoint = curValue;
			}

			SetPointText( point: _curPoint );

			yield return new WaitForFixedUpdate();
		}

		SetPointText( point : _curPoint );
	}

	private void SetPointText(int point)
	{
		if ( _txtPoint)
		{
			string str = fcSingleton<fcGameText>.Instance.GetText("UI_HEROINFO_HeroPointValue");
			// 문자열 치환
			str = str.Replace("{Value}", newValue: fcUIUtil.ConvertNumberToString(value: point));

			_txtPoint.text = str;
		}
	}

	#endregion Method
}

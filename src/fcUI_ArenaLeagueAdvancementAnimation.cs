/*
 * Plays a one-shot league promotion animation, then fades out and closes. _OpenUI takes a rank
 * number, turns it into a league for the label and icon, and starts _PlayActivityComplete; if it
 * is opened while that coroutine is still running, it closes instead. The coroutine replays the
 * animator and shows a lazily created high or low effect with its sound. It then waits for the
 * animation length plus an optional delay, fades the canvas group to zero and closes. _CloseWindow
 * resets the alpha and the playing flag, so each later open starts hidden.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;


public class fcUI_ArenaLeagueAdvancementAnimation : fcUI_PopupBase
{
	// Unity 오브젝트
	#region Unity 오브젝트
	[SerializeField] private Image _imgLeague;
	[SerializeField] private Text _txtLeague;
	[SerializeField] private Text _txtAdvancementAnimation;

	///<summary> 
	///메인 오브젝트 
	///</summary>
	[SerializeField] private	GameObject				_goMain					= null;
	[SerializeField] private	CanvasGroup				_canvasGroup			= null;
	/// <summary>
	/// Alpha lost per second during the fade; at 4, a fully visible popup fades out in about 0.25
	/// s.
	/// </summary>
	[SerializeField] private	float					_autoCloseSpeed			= 4.0f;
	[SerializeField] private	float					_autoCloseDelayTime		= 0.0f;
	[SerializeField] private	Animator				_aniAdvancement			= null;

	///<summary> 
	///서버로부터 받은 실제 리그 
	///</summary>
	private	fcE_ArenaLeagueRankType	_leagueType = fcE_ArenaLeagueRankType.Bronze5;
	
	///<summary> 
	///승급 애니메이션 코루틴 
	///</summary>
	private	Coroutine	_coPlayAnimation	= null;

	///<summary> 
	///승급 애니메이션 진행 여부 
	///</summary>
	private bool	_isPlayingAnimation	= false;

	///<summary> 
	///[Object] - High이펙트 
	///</summary>
	private	fcEffectObject	_eff_ArenaLeague_High		= null;

	///<summary> 
	///[Object] - Low이펙트 
	///</summary>
	private	fcEffectObject	_eff_ArenaLeague_Low		= null;
	#endregion
	//fcE_UI_Type implements
	public override fcE_UI_Type p_ui_type {	get { return fcE_UI_Type.Popup_Arena_LeagueAdvancement;	}	}
//	============================================
	// MonoBehaviour implements
	protected override void OnAwake ()
	{
		base.OnAwake();

		if(_txtAdvancementAnimation != null)
		{
			_txtAdvancementAnimation.text = fcSingleton<fcGameText>.Instance.GetText( "UI_Arena_League_AdvancementDesc" );
		}

		_isPlayingAnimation = false;

		// The popup starts hidden, and _PlayActivityComplete raises the alpha to 1.
		SetAlpha( 0.0f );
	}
	//--------------------------------------
	protected override void _OpenUI (object param = null)
	{
		base._OpenUI (param);

		// Effects left on by a previous open are hidden before the new animation chooses one.
		fcUIUtil.SetActive( _eff_ArenaLeague_High, false );
		fcUIUtil.SetActive( _eff_ArenaLeague_Low, false );

		if(_isPlayingAnimation == false)
		{
			SetData( (int)param );
			
			if( _coPlayAnimation != null )
			{
				StopCoroutine( _coPlayAnimation );
			}

			// Coroutines cannot run on an inactive object, so the animation starts only when the
			// popup is active.
			if( IsActive == true )
			{
				_coPlayAnimation = StartCoroutine( _PlayActivityComplete() );
			}
		}
		else
		{
			_CloseWindow();
		}
	}

	//=====================[ PRIVATE ]==========================
	/// <summary>
    /// 리그 데이터 초기화
    /// </summary>
    /// <param name="rank">서버에서 받은 rank.</param>
	private void SetData(int rank)
	{
		_leagueType = fcDataType.ConvertRealRankToLeagueRank( ref rank );

		if(_txtLeague != null)
		{
			_txtLeague.text = fcSingleton<fcGameText>.Instance.GetText( "UI_Arena_League_" + _leagueType.ToString() );
		}

		if( _imgLeague != null )
		{
			_imgLeague.sprite = fcResourceManager.Load<Sprite>( "League_" + _leagueType.ToString() );
		}
	}

	/// <summary>
	/// Creates a UI effect at TopUI sort order under parent, marked as non-life-cycle and switched
	/// off; callers keep it in a field and reuse it on later opens.
	/// </summary>
	fcEffectObject	CreateEffect( fcE_EFFECT_TYPE type , GameObject parent )
	{
		fcEffectObject effobj = fcSingleton< fcEffectManager>.Instance.CreateUIEffect( type, parent, (int)(fcE_Canvas_SortOrder.TopUI) );
		effobj.isNonLifeCycleEffect = true;
		effobj.SetActiveOff();
		return effobj;
	}

	private IEnumerator _PlayActivityComplete()
	{
		_isPlayingAnimation = true;
		// The popup stays at alpha 0 for one frame before it is shown.
		yield return null;

		SetAlpha( 1 );

		// 애니메이션
		#region 애니메이션

		AnimatorStateInfo animStateInfo = _aniAdvancement.GetCurrentAnimatorStateInfo( 0 );
		
		// The animator's current layer-0 state restarts from time 0, so each open plays it in
		// full, and its length sets the wait below.
		_aniAdvancement.Play( animStateInfo.shortNameHash, -1, 0.0f );

		// League values ordered before Silver3 get the high-rank effect and sound; all others get
		// the low-rank ones.
		if((int)_leagueType < (int)fcE_ArenaLeagueRankType.Silver3)
		{
			if( _eff_ArenaLeague_High == null )
			{
				_eff_ArenaLeague_High = CreateEffect( fcE_EFFECT_TYPE.ArenaLeagueUp_HighRank, _goMain );
			}

			fcSingleton<fcSoundManager>.Instance.PlaySound( fcE_SOUND_TYPE.ArenaLeagueUp_HighRank, true );

			fcUIUtil.SetActive( _eff_ArenaLeague_High, true );
		}
		else
		{
			if( _eff_ArenaLeague_Low == null )
			{
				_eff_ArenaLeague_Low = CreateEffect( fcE_EFFECT_TYPE.ArenaLeagueUp_LowRank, _goMain );
			}

			fcSingleton<fcSoundManager>.Instance.PlaySound( fcE_SOUND_TYPE.ArenaLeagueUp_LowRank, true );

			fcUIUtil.SetActive( _eff_ArenaLeague_Low, true );
		}
		
		yield return new WaitForSeconds( animStateInfo.length );
		#endregion

		// 자동 종료 딜레이
		#region 자동 종료 딜레이
		if( _autoCloseDelayTime > 0 )
		{
			yield return new WaitForSeconds( _autoCloseDelayTime );
		}
		#endregion

		// Fade Out
		#region Fade Out
		while( _canvasGroup.alpha > 0 )
		{
			// Alpha drops by deltaTime × _autoCloseSpeed each frame and is clamped at 0, which
			// ends the loop.
			_canvasGroup.alpha = Mathf.Clamp( _canvasGroup.alpha - Time.deltaTime * _autoCloseSpeed, 0, 1 );
			yield return null;
		}
		#endregion

		_isPlayingAnimation = false;
		_CloseWindow();
	}

	/// <summary>
	/// Resets the alpha and both animation fields before the base close, so the next open starts
	/// hidden and can start a new animation.
	/// </summary>
	override protected void _CloseWindow()
	{
		SetAlpha( 0.0f );
		_coPlayAnimation = null;
		_isPlayingAnimation = false;
		base._CloseWindow();
	}

	private void SetAlpha( float alpha )
	{
		if( _canvasGroup != null )
		{
			_canvasGroup.alpha = alpha;
		}
	}
}

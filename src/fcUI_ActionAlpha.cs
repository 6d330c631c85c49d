/*
 * Fades the alpha of this object's CanvasGroup over time, either pulsing it forever or fading once
 * from a start value to an end value. Awake finds or adds the CanvasGroup, Start calls
 * RestartAction to reset progress and alpha, and Update advances a shared progress rate by frame
 * time multiplied by speed. In one-shot mode the component disables itself once the rate reaches
 * 1, and RestartAction enables it again.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcUI_ActionAlpha : MonoBehaviour
{
	[SerializeField] bool _isLoop			= true;
	[SerializeField] bool _isUsingFixedTime	= true;
	[SerializeField] float _actionSpeed		= 1f;
	[SerializeField, Range(0f, 1f)]
	float _startAlpha					= 0f;
	[SerializeField, Range(0f, 1f)]
	float _endAlpha						= 1f;

	/// <summary>
	/// Progress through the current action, from 0 to 1; it wraps around in loop mode and stops at
	/// 1 in one-shot mode.
	/// </summary>
	float _currentActionRate;
	CanvasGroup _canvasGroup;

	public bool isLoop {
		get { return _isLoop; }
		set { _isLoop = value; }
	}

	public bool isUsingFixedTime {
		get { return _isUsingFixedTime; }
		set { _isUsingFixedTime = value; }
	}

	public float startAlpha {
		get { return _startAlpha; }
		set { _startAlpha = value; }
	}

	public float endAlpha {
		get { return _endAlpha; }
		set { _endAlpha = value; }
	}

	public CanvasGroup canvasGroup {
		get { return _canvasGroup; }
	}

	void Awake()
	{
		_canvasGroup = gameObject.GetComponent<CanvasGroup>();
		if ( _canvasGroup == null ) {
			_canvasGroup = gameObject.AddComponent<CanvasGroup>();
		}
	}

	void Start()
	{
		RestartAction();
	}

	void Update()
	{
		// Loop mode ignores _startAlpha and _endAlpha: alpha is |cos(2π·rate)|, so it starts at 1
		// and falls to 0 twice per unit of rate. With _isUsingFixedTime set, each Update call adds
		// Time.fixedDeltaTime whatever the real frame time was.
		if ( _isLoop ) {
			_currentActionRate += ( _isUsingFixedTime ? Time.fixedDeltaTime : Time.deltaTime ) * _actionSpeed;// 업데이트의 몇배 빠른 속도로 업데이트 할것인가
			if ( _currentActionRate >= 1f ) {// 몫이 1이이상이라면
				_currentActionRate -= (int)_currentActionRate;// 몫만 빼준다. ( 3.2 -> 0.2 , 7.5->0.5 )
			}

			// 0~1의 값으로 alpha 연산
			// Step1. Mathf.Cos(6.2831855f * _currentActionRate) -> 반복주기구간의 Alpha값을 연산( 1 ~ -1 )
			// Step2. Mathf.Abs( Step1 ) -> 음수는 모두 양수로( 1 ~ 0 )
			_canvasGroup.alpha = Mathf.Abs( Mathf.Cos(6.2831855f * _currentActionRate) );
		}
		else {
			_currentActionRate += ( _isUsingFixedTime ? Time.fixedDeltaTime : Time.deltaTime ) * _actionSpeed;
			if ( _currentActionRate >= 1f ) {
				_currentActionRate = 1f;
			}

			// Linear fade. For example, with start 0 and end 1 the range is -1, so a rate of 0.25
			// gives 0 - (-1)(0.25) = 0.25.
			float alphaRange			= _startAlpha - _endAlpha;
			_canvasGroup.alpha	= _startAlpha - alphaRange * _currentActionRate;

			// Disabling the component stops Update, so the alpha stays at exactly _endAlpha.
			if ( _currentActionRate >= 1f ) {
				this.enabled = false;
			}
		}
	}

	public void RestartAction()
	{
		if ( this.enabled == false ) {
			this.enabled = true;
		}

		// This uses _canvasGroup, so Awake must already have run.
		_currentActionRate = 0f;
		_canvasGroup.alpha = _startAlpha;
	}
}

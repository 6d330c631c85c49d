/*
 * Unity Button that adds press-down, press-up and hold events, a release sound and a minimum
 * interval between clicks. A press starts a coroutine that fires onPressDownDelay once after
 * pressDownEventDelay seconds and, with looping on, again every pressDownEventLoopDelay seconds
 * while the pointer stays down. Releasing, disabling or StopAllCoroutinesCustom ends the hold.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class fcUIButton : Button
{
	public UnityEvent onPressDown = new UnityEvent();
	public UnityEvent onPressUp = new UnityEvent();
	public UnityEvent onPressDownDelay = new UnityEvent();

	public float pressDownEventDelay = 0.5f;
	public float pressDownEventLoopDelay = 0.1f;
	public bool isEnableDownEventLoop = false;

	[NonSerialized] public bool _isPressed = false;
	[NonSerialized] public DateTime clickDownTime = DateTime.MinValue;

	string _soundNamePressRelease = AssetName.Sound.UISOUND_COMMON_NORMAL_BUTTONCLICK_1;
	float _inputSkipInterval = 0f;
	/// <summary>
	/// float.MinValue makes the first click always pass the interval check.
	/// </summary>
	float _lastClickTime = float.MinValue;
	Coroutine _pressDownCo = null;

	public string soundNamePressRelease {
		get { return _soundNamePressRelease; }
		set { _soundNamePressRelease = value; }
	}

	public float p_inputSkipInterval {
		get { return _inputSkipInterval; }
		set { _inputSkipInterval = value; }
	}

	public override void OnPointerDown(PointerEventData eventData)
	{
		base.OnPointerDown(eventData);
		// The base handler runs even when the button is not interactable; the custom press state
		// and events follow only when it is.
		if (!IsInteractable())
			return;

		_isPressed = true;
		clickDownTime = DateTime.Now;
		onPressDown.Invoke();

		// Any earlier hold coroutine is stopped first, so two presses never run two repeat loops.
		_StopPressDownCo();
		_pressDownCo = StartCoroutine(_PressDownDelay_Co());
	}

	public override void OnPointerUp(PointerEventData eventData)
	{
		base.OnPointerUp(eventData);
		_StopPressDownCo();
		// A release with no recorded press, for example after a non-interactable down or after
		// OnDisable, fires no press-up event and no sound.
		if (!_isPressed)
			return;

		_isPressed = false;
		onPressUp.Invoke();
		if (IsInteractable() && !string.IsNullOrEmpty(_soundNamePressRelease))
		{
			fcSingleton<fcSoundManager>.Instance.PlaySound(_soundNamePressRelease, true, fcE_SOUND_MIXER_GROUP.UI, 1.0f, false);
		}
	}

	public override void OnPointerClick(PointerEventData eventData)
	{
		if (_inputSkipInterval > 0f)
		{
			// Clicks closer than the interval to the last accepted click are dropped: with 0.5,
			// clicks at 10.0, 10.3 and 10.6 s pass, drop and pass. Real time is used, so timeScale
			// has no effect.
			if (Time.realtimeSinceStartup - _lastClickTime < _inputSkipInterval)
				return;
			_lastClickTime = Time.realtimeSinceStartup;
		}
		base.OnPointerClick(eventData);
	}

	public void SetActive(bool active)
	{
		if (gameObject.activeSelf != active)
			gameObject.SetActive(active);
	}

	public void StopAllCoroutinesCustom()
	{
		StopAllCoroutines();
		// StopAllCoroutines also ends the hold coroutine, so the handle is cleared here by hand.
		_pressDownCo = null;
		_isPressed = false;
	}

	protected override void OnDisable()
	{
		_StopPressDownCo();
		_isPressed = false;
		base.OnDisable();
	}

	void _StopPressDownCo()
	{
		if (_pressDownCo != null)
		{
			StopCoroutine(_pressDownCo);
			_pressDownCo = null;
		}
	}

	IEnumerator _PressDownDelay_Co()
	{
		yield return new WaitForSeconds(pressDownEventDelay);
		// Checked after the wait, so releasing during the delay cancels the hold event.
		if (!_isPressed)
			yield break;

		onPressDownDelay.Invoke();

		while (isEnableDownEventLoop && _isPressed)
		{
			yield return new WaitForSeconds(pressDownEventLoopDelay);
			if (_isPressed)
				onPressDownDelay.Invoke();
		}
		// Cleared when the loop ends by itself, so _StopPressDownCo does not try to stop a
		// finished coroutine.
		_pressDownCo = null;
	}
}

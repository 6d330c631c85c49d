/*
 * Fades a CanvasGroup's alpha with DOTween. The tween animates a captured local value and copies
 * it to alpha on each update. Because the tween is relative, _targetValue is an offset from
 * _startValue. Normal runs one leg over the full duration. PingPong runs two half-duration legs,
 * out and back, waits _inOutDelayTime before the return leg and raises the end event only after
 * it.
 */
using DG.Tweening;
using UnityEngine;

[RequireComponent(typeof(CanvasGroup))]
public class fcTweenCanvasGroupFade : fcTweenAnimaton
{
	public enum FadeType
	{
		Normal,
		PingPong
	}

	public CanvasGroup _target;

	public fcTweenCanvasGroupFade.FadeType fadeType;

	public float _startValue = 1f;

	public float _targetValue;

	public float _inOutDelayTime;

	protected override void Awake()
	{
		// This must come before base.Awake, because SetData reads the CanvasGroup's alpha.
		this._target = base.GetComponent<CanvasGroup>();
		base.Awake();
	}

	protected override void OnEnable()
	{
		if (this.isAutoAnimation)
		{
			this.PlayAnimation();
		}
	}

	public override void Reset()
	{
		base.Reset();
		if (this.isDisableRewind && this._target)
		{
			this._target.alpha = this._startValue;
		}
	}

	public override void SetData()
	{
		if (this.isStartThisObject)
		{
			this._startValue = this._target.alpha;
		}
		this._target.alpha = this._startValue;
	}

	public override void PlayAnimation()
	{
		if (this.delay > 0f)
		{
			base.Invoke("_PlayAnimation", this.delay);
		}
		else
		{
			this._PlayAnimation();
		}
	}

	private void _PlayAnimation()
	{
		switch (this.fadeType)
		{
		case fcTweenCanvasGroupFade.FadeType.Normal:
			// For example, _startValue 1 and _targetValue -1 fade alpha from 1 to 0.
			this.PlayFadeInAndOut(this._startValue, this._targetValue, false);
			this._animationTweener.OnStart(new TweenCallback(this.OnHandle_Start)).OnComplete(new TweenCallback(this.OnHandle_Complate));
			break;
		case fcTweenCanvasGroupFade.FadeType.PingPong:
			this.PlayFadeInAndOut(this._startValue, this._targetValue, true);
			this._animationTweener.OnStart(new TweenCallback(this.OnHandle_Start)).OnComplete(new TweenCallback(this.PlayFadeInOutFinish));
			break;
		}
	}

	private void PlayFadeInAndOut(float start, float end, bool half = false)
	{
		float legDuration = half ? (this.duration * 0.5f) : this.duration;
		this._animationTweener = DOTween.To(() => start, delegate(float x)
		{
			start = x;
		}, end, legDuration);
		this._animationTweener.ChangeStartValue(start, -1f);
		this._animationTweener.OnUpdate(delegate
		{
			this._target.alpha = start;
		});
		this._animationTweener.SetRelative(true).SetEase(this.easeType).SetLoops(this.loopCount, this.loopType).SetUpdate(this.updateType, this.ignoreTimeScale);
	}

	private void PlayFadeInOutFinish()
	{
		if (this.fadeType == fcTweenCanvasGroupFade.FadeType.PingPong)
		{
			// The return leg starts at the far end and moves by -_targetValue. With 1, -1 and a
			// duration of 2, alpha goes from 1 to 0 in 1 second, then from 0 back to 1 in 1
			// second.
			this.PlayFadeInAndOut(this._startValue + this._targetValue, -this._targetValue, true);
		}
		this._animationTweener.SetDelay(this._inOutDelayTime);
		this._animationTweener.OnComplete(new TweenCallback(this.OnHandle_Complate));
	}
}

/*
 * Scales a Transform's local scale to that of _target, or to _targetValue, with a relative tween
 * of the difference, and applies delay through the tween's SetDelay. Reset and OnDisable restore
 * the scale that SetData captured.
 */
using DG.Tweening;
using UnityEngine;

public class fcTweenScale : fcTweenAnimaton
{
	public Vector3 _startValue;

	public Transform _target;

	public Vector3 _targetValue = Vector3.zero;

	protected override void OnEnable()
	{
		if (this.isAutoAnimation)
		{
			this.PlayAnimation();
		}
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		if (this.isDisableRewind)
		{
			this.transform.localScale = this._startValue;
		}
	}

	public override void Reset()
	{
		if (this.isDisableRewind)
		{
			this.transform.localScale = this._startValue;
		}
	}

	public override void SetData()
	{
		if (this.isStartThisObject)
		{
			this._startValue = this.transform.localScale;
		}
	}

	public override void PlayAnimation()
	{
		Vector3 b = (this._target == null) ? this._targetValue : this._target.localScale;
		// For example, from scale (1,1,1) to (1.2,1.2,1.2) it tweens by 0.2 on each axis.
		this._animationTweener = this.transform.DOScale(b - this.transform.localScale, this.duration);
		if (this.delay > 0f)
		{
			this._animationTweener.SetDelay(this.delay);
		}
		this._animationTweener.SetRelative(true).SetEase(this.easeType).SetLoops(this.loopCount, this.loopType).SetUpdate(this.updateType, this.ignoreTimeScale).OnStart(new TweenCallback(this.OnHandle_Start)).OnComplete(new TweenCallback(this.OnHandle_Complate));
	}
}

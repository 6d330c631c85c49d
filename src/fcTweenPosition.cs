/*
 * Moves a Transform to the position of _target, or to _targetValue when no target is set, in local
 * or world space as isLocal selects. SetData records the start position, which OnDisable restores.
 * PlayAnimation waits delay seconds through Invoke before it builds the tween.
 */
using DG.Tweening;
using UnityEngine;

public class fcTweenPosition : fcTweenAnimaton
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
			if (this.isLocal)
			{
				this.transform.localPosition = this._startValue;
			}
			else
			{
				this.transform.position = this._startValue;
			}
		}
	}

	public override void SetData()
	{
		if (this.isStartThisObject)
		{
			if (this.isLocal)
			{
				this._startValue = this.transform.localPosition;
			}
			else
			{
				this._startValue = this.transform.position;
			}
		}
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
		Vector3 targetPosition = (this._target == null) ? this._targetValue : ((!this.isLocal) ? this._target.position : this._target.localPosition);
		if (this.isLocal)
		{
			// The tween is relative, so it moves by the target minus the current position. From
			// (0,0,0) to (2,1,0) it moves by (2,1,0) and ends on the target.
			this._animationTweener = this.transform.DOLocalMove(targetPosition - this.transform.localPosition, this.duration, false);
		}
		else
		{
			this._animationTweener = this.transform.DOMove(targetPosition - this.transform.position, this.duration, false);
		}
		this._animationTweener.SetRelative(true).SetEase(this.easeType).SetLoops(this.loopCount, this.loopType).SetUpdate(this.updateType, this.ignoreTimeScale).OnStart(new TweenCallback(this.OnHandle_Start)).OnComplete(new TweenCallback(this.OnHandle_Complate));
	}

	/// <summary>
	/// Used only when _target is null.
	/// </summary>
	public void SetTargetValue(Vector3 targetValue)
	{
		this._targetValue = targetValue;
	}
}

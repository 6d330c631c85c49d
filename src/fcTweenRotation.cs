/*
 * Rotates a Transform to the rotation of _target, or to the Euler angles in _targetValue, locally
 * or in world space. SetData records the start angles, which OnDisable restores. PlayAnimation
 * builds the tween straight away and raises the start and end events.
 */
using DG.Tweening;
using UnityEngine;

public class fcTweenRotation : fcTweenAnimaton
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
				this.transform.localRotation = Quaternion.Euler(this._startValue);
			}
			else
			{
				this.transform.rotation = Quaternion.Euler(this._startValue);
			}
		}
	}

	public override void SetData()
	{
		if (this.isStartThisObject)
		{
			if (this.isLocal)
			{
				this._startValue = this.transform.localRotation.eulerAngles;
			}
			else
			{
				this._startValue = this.transform.rotation.eulerAngles;
			}
		}
	}

	public override void PlayAnimation()
	{
		Quaternion a = (this._target == null) ? Quaternion.Euler(this._targetValue) : ((!this.isLocal) ? this._target.rotation : this._target.localRotation);
		// The relative rotation is the difference of the Euler angles. From yaw 30 to yaw 90, it
		// tweens by Euler(0, 60, 0).
		Quaternion to = Quaternion.Euler(a.eulerAngles - ((!this.isLocal) ? this.transform.rotation.eulerAngles : this.transform.localRotation.eulerAngles));
		if (this.isLocal)
		{
			this._animationTweener = this.transform.DOLocalRotateQuaternion(to, this.duration);
		}
		else
		{
			this._animationTweener = this.transform.DORotateQuaternion(to, this.duration);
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

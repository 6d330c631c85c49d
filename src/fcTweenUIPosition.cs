/*
 * Tweens a RectTransform's anchoredPosition3D with DOTween, from its current value to either
 * another RectTransform's position or a fixed vector, using settings inherited from
 * fcTweenAnimaton. PlayAnimation waits delay seconds through Invoke before building the tween.
 * OnEnable plays automatically when that is turned on, and OnDisable can snap the object back to
 * _startValue, which SetData records.
 */
using DG.Tweening;
using UnityEngine;

public class fcTweenUIPosition : fcTweenAnimaton
{
	public Vector3 _startValue;

	public RectTransform _target;

	public Vector3 _targetValue = Vector3.zero;

	RectTransform _rectTransform;

	public RectTransform rectTransform
	{
		get
		{
			// Looked up once and cached, so later reads skip GetComponent.
			if (_rectTransform == null)
				_rectTransform = GetComponent<RectTransform>();
			return _rectTransform;
		}
	}

	protected override void OnEnable()
	{
		if (this.isAutoAnimation)
		{
			this.PlayAnimation();
		}
	}

	protected override void OnDisable()
	{
		// The base OnDisable is reached only when a tween has been built.
		if (this._animationTweener != null)
		{
			base.OnDisable();
		}
		// Rewind restores _startValue, which holds whatever SetData or the inspector last gave it,
		// zero by default.
		if (this.isDisableRewind && this.rectTransform != null)
		{
			this.rectTransform.anchoredPosition3D = this._startValue;
		}
	}

	public override void SetData()
	{
		if (this.isStartThisObject && this.rectTransform != null)
		{
			this._startValue = this.rectTransform.anchoredPosition3D;
		}
	}

	public override void PlayAnimation()
	{
		if (this.delay > 0f)
		{
			// Invoke finds the method by its name string, so renaming _PlayAnimation stops delayed
			// playback.
			base.Invoke("_PlayAnimation", this.delay);
		}
		else
		{
			this._PlayAnimation();
		}
	}

	private void _PlayAnimation()
	{
		RectTransform rt = this.rectTransform;
		if (rt == null)
			return;

		// A target RectTransform takes priority over _targetValue and is read once when the tween
		// is built, so moving the target later does not redirect it.
		Vector3 target = (this._target == null) ? this._targetValue : this._target.anchoredPosition3D;
		this._animationTweener = DOTween.To(() => rt.anchoredPosition3D, x => rt.anchoredPosition3D = x, target, this.duration);
		this._animationTweener.SetTarget(rt).SetEase(this.easeType).SetLoops(this.loopCount, this.loopType).SetUpdate(this.updateType, this.ignoreTimeScale).OnStart(new TweenCallback(this.OnHandle_Start)).OnComplete(new TweenCallback(this.OnHandle_Complate));
	}

	/// <summary>
	/// Stores the new end point and replays from the current position, after any delay.
	/// </summary>
	public void SetTargetPos(Vector3 targetValue)
	{
		this._targetValue = targetValue;
		this.PlayAnimation();
	}
}

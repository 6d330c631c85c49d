/*
 * Shared base for DOTween-driven components. Subclasses build _animationTweener in PlayAnimation
 * from these fields and hook its start and complete callbacks to OnHandle_Start and
 * OnHandle_Complate, which raise the UnityEvents. Awake calls SetData to capture the start value.
 * OnDisable rewinds the tween when isDisableRewind is set and then calls Reset.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public abstract class fcTweenAnimaton : fcMono
{
	public bool isShowOption;

	public bool isStartThisObject = true;

	public bool isEndTargetObject;

	public bool isAutoAnimation = true;

	public bool isDisableRewind = true;

	public float duration = 1f;

	public float delay;

	public Ease easeType = Ease.Linear;

	public bool isLocal = true;

	public LoopType loopType;

	public UpdateType updateType;

	public bool ignoreTimeScale;

	/// <summary>
	/// Passed straight to DOTween's SetLoops, where -1 loops forever.
	/// </summary>
	public int loopCount;

	public UnityEvent startEvent;

	public UnityEvent endEvent;

	protected Tweener _animationTweener;

	protected virtual void Awake()
	{
		this.SetData();
	}

	protected virtual void OnDestroy()
	{
		if (this.startEvent != null)
		{
			this.startEvent.RemoveAllListeners();
		}
		if (this.endEvent != null)
		{
			this.endEvent.RemoveAllListeners();
		}
	}

	protected virtual void OnEnable()
	{
	}

	protected virtual void OnDisable()
	{
		if (this.isDisableRewind)
		{
			this._animationTweener.Rewind(true);
		}
		this.Reset();
	}

	public abstract void PlayAnimation();

	public virtual void StopAnimation()
	{
	}

	public virtual void Reset()
	{
	}

	protected virtual void OnHandle_Start()
	{
		if (this.startEvent != null)
		{
			this.startEvent.Invoke();
		}
	}

	protected virtual void OnHandle_Complate()
	{
		if (this.endEvent != null)
		{
			this.endEvent.Invoke();
		}
	}

	public abstract void SetData();

	public void AddStartEventCallback(UnityAction action, bool isClear = false)
	{
		if (isClear)
		{
			this.startEvent.RemoveAllListeners();
		}
		this.startEvent.AddListener(action);
	}

	public void AddEndEventCallback(UnityAction action, bool isClear = false)
	{
		if (isClear)
		{
			this.endEvent.RemoveAllListeners();
		}
		this.endEvent.AddListener(action);
	}
}

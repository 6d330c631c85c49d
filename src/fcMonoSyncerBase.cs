/*
 * Ties a MonoBehaviour's lifetime to the shared UI sync binder. Awake fetches the UI binder from
 * the sync manager singleton and then runs the subclass's Inner_Bind. OnDestroy runs Inner_UnBind.
 * The public Bind and UnBind overloads forward to that binder, so they should be called from
 * Inner_Bind and Inner_UnBind, after the binder has been fetched.
 */
using System;
using UnityEngine;

public abstract class fcMonoSyncerBase : fcMono, fcI_Syncer, fcI_SyncBind
{
	fcSyncBinder	_binder;

	protected abstract void Inner_Bind();
	protected abstract void Inner_UnBind();

	// UI 종속되므로 protected 로!
	protected fcMonoSyncerBase()
	{
	}

	protected virtual void Awake()
	{
		Setup();
	}

	protected virtual void	OnDestroy()
	{
		Cleanup();
	}

	protected void Setup()
	{
		// If the manager has no UI binder, Setup returns before Inner_Bind runs, so the subclass
		// binds nothing.
		if ( fcSingleton<fcSyncUIManager>.Instance.TryGetBinder(fcE_SyncBindType.UI, out _binder) == false )
		{
			return;
		}

		((fcI_Syncer)this).SetUp();
	}

	protected void Cleanup()
	{
		((fcI_Syncer)this).Cleanup();
	}

	/// <summary>
	/// The fcI_Syncer members are explicit implementations, reached through the casts in Setup and
	/// Cleanup.
	/// </summary>
	void fcI_Syncer.SetUp()
	{
		this.Inner_Bind();
	}

	void fcI_Syncer.Cleanup()
	{
		this.Inner_UnBind();
	}
	
	public	void	Bind<T>(fcE_SyncSpecific uiType, Action<T> action) where T : fcSyncSendInfoBase
	{
		_binder.Bind(uiType, action);
	}

	public void UnBind<T>(fcE_SyncSpecific uiType, Action<T> action) where T : fcSyncSendInfoBase
	{
		_binder.UnBind(uiType, action);
	}


	public	void	Bind<T>(fcE_UI_Type uiType, Action<T> action) where T : fcSyncUIInfoBase
	{
		_binder.Bind(uiType, action);
	}

	public void UnBind<T>(fcE_UI_Type uiType, Action<T> action) where T : fcSyncUIInfoBase
	{
		_binder.UnBind(uiType, action);
	}

}

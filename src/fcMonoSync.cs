/*
 * Seals Awake and OnDestroy, so subclasses hook in through _OnAwake and _OnDestroy, which run
 * after base binding setup and the automatic component fill-in.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class fcMonoSync : fcMonoSyncerBase
{
	protected sealed override void Awake()
	{
		base.Awake();
		
		// 시작전 자동으로 인스펙터 체크여부
		fcUIUtil.Reflection_UI_AutoSetComp<fcMonoSync>(gameObject, this);
		_OnAwake();
	}
	
	protected sealed override void OnDestroy()
	{
		base.OnDestroy();

		_OnDestroy();
	}
	protected virtual void _OnAwake() {}
	protected virtual void _OnDestroy() {}
}

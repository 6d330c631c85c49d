/*
 * Unity component that holds one pending callback for a sharing result and runs it only when the
 * result is a success.
 */
using System;
using UnityEngine;

public class fcPhoneStatusReceiver : MonoBehaviour
{
	Action _success_callback;

	public void SetSuccessCallBack(Action callback)
	{
		_success_callback = callback;
	}

	public void OnSharingResult(bool is_success)
	{
		Action callback = _success_callback;
		// The callback is cleared before it is invoked, so it fires at most once, even on failure,
		// and a callback that registers a new one is not wiped out.
		_success_callback = null;
		if (is_success && callback != null)
			callback();
	}
}

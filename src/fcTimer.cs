/*
 * Base for frame-driven timers: Begin reuses the component or adds one, resets it and enables it.
 * Update then passes subclasses a 0..1 progress factor through OnUpdate until the duration has
 * passed.
 */
using UnityEngine;

public abstract class fcTimer : MonoBehaviour
{
	protected float _duration;
	protected float _run_time;
	protected bool _ignore_time_scale;

	public static T Begin<T>(GameObject go, float duration, bool ignore_time_scale = false) where T : fcTimer
	{
		T timer = go.GetComponent<T>();
		if (timer == null)
			timer = go.AddComponent<T>();

		timer._duration = duration;
		timer._run_time = 0f;
		timer._ignore_time_scale = ignore_time_scale;
		timer.enabled = true;
		return timer;
	}

	protected virtual void Update()
	{
		_run_time += _ignore_time_scale ? Time.unscaledDeltaTime : Time.deltaTime;

		// A duration of zero or less finishes on the first frame with factor 1; otherwise 0.25 s
		// into a 1 s duration gives 0.25.
		float factor = _duration > 0f ? Mathf.Clamp01(_run_time / _duration) : 1f;
		bool is_finished = factor >= 1f;

		OnUpdate(factor, is_finished);

		// _run_time is checked again because OnUpdate may reset it, and a subclass that sets it to
		// 0 keeps the timer running.
		if (is_finished && _run_time >= _duration)
			enabled = false;
	}

	protected abstract void OnUpdate(float factor, bool is_finished);
}

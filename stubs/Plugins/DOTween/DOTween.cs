// Stand-in for the DOTween tweening library (DG.Tweening): tweens advanced each frame by one hidden updater object, with the standard easing formulas.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening.Plugins.Options
{
	public struct FloatOptions { }
	public struct VectorOptions { }
	public struct NoOptions { }
}

namespace DG.Tweening.Core
{
	public delegate T DOGetter<out T>();
	public delegate void DOSetter<in T>(T pNewValue);

	public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
	{
		public T2 startValue, endValue, changeValue;
		public DOGetter<T1> getter;
		public DOSetter<T1> setter;
		readonly Func<T2, T2, T2> _add, _sub;
		readonly Func<T2, float, T2> _scale;
		readonly Func<T2, T2, T2> _relative;
		bool _manualStart;

		internal TweenerCore(DOGetter<T1> getter, DOSetter<T1> setter, T2 endValue, float duration, Func<T2, T2, T2> add, Func<T2, T2, T2> sub, Func<T2, float, T2> scale, Func<T2, T2, T2> relative)
		{
			this.getter = getter;
			this.setter = setter;
			this.endValue = endValue;
			this.duration = duration;
			_add = add;
			_sub = sub;
			_scale = scale;
			_relative = relative;
		}

		internal override void Startup()
		{
			startupDone = true;
			if (!_manualStart) startValue = (T2)(object)getter();
			if (isRelative) endValue = _relative(startValue, endValue);
			changeValue = _sub(endValue, startValue);
		}

		internal override void Apply(int loop, float easeVal)
		{
			T2 from = startValue;
			if (loopType == LoopType.Incremental && loop > 0) from = _add(from, _scale(changeValue, loop));
			setter((T1)(object)_add(from, _scale(changeValue, easeVal)));
		}

		/// <summary>
		/// DOTween also rewinds the tween when its start value changes; this stub only swaps the
		/// start value and recomputes the change, leaving elapsed time and the play state as they
		/// were.
		/// </summary>
		public override Tweener ChangeStartValue(object newStartValue, float newDuration = -1f)
		{
			if (!active) return this;
			_manualStart = true;
			startValue = (T2)newStartValue;
			if (startupDone) changeValue = _sub(endValue, startValue);
			if (newDuration > 0f) duration = newDuration;
			return this;
		}
	}
}

namespace DG.Tweening
{
	public delegate void TweenCallback();
	public delegate void TweenCallback<in T>(T value);

	public enum Ease
	{
		Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic, InQuart, OutQuart, InOutQuart,
		InQuint, OutQuint, InOutQuint, InExpo, OutExpo, InOutExpo, InCirc, OutCirc, InOutCirc, InElastic, OutElastic, InOutElastic,
		InBack, OutBack, InOutBack, InBounce, OutBounce, InOutBounce
	}

	public enum LoopType { Restart, Yoyo, Incremental }

	public enum UpdateType { Normal, Late, Fixed, Manual }

	public abstract class Tween
	{
		public object target;
		public TweenCallback onStart, onUpdate, onComplete, onKill;
		internal float duration, delay, elapsedDelay, elapsed;
		internal int loops = 1;
		internal LoopType loopType;
		internal Ease easeType = DOTween.defaultEaseType;
		internal UpdateType updateType;
		internal bool isRelative, isIndependentUpdate, startupDone, playedOnce, isComplete;
		internal bool active = true, isPlaying = true, autoKill = true;

		internal abstract void Startup();
		internal abstract void Apply(int loop, float easeVal);

		public bool IsActive() { return active; }
		public bool IsPlaying() { return active && isPlaying; }
		public bool IsComplete() { return isComplete; }
		/// <summary>
		/// A tween with infinite loops (-1) reports its single-loop duration here, whereas DOTween
		/// returns infinity when loops are included.
		/// </summary>
		public float Duration(bool includeLoops = true) { return includeLoops && loops > 0 ? duration * loops : duration; }

		internal void Advance(float dt)
		{
			if (!active || !isPlaying) return;
			if (target is UnityEngine.Object o && o == null) { Kill(); return; }
			if (elapsedDelay < delay)
			{
				elapsedDelay += dt;
				if (elapsedDelay < delay) return;
				dt = elapsedDelay - delay;
			}
			if (!startupDone) Startup();
			if (!playedOnce)
			{
				playedOnce = true;
				Call(onStart);
				if (!active) return;
			}
			elapsed += dt;
			GoTo(elapsed);
			if (isComplete)
			{
				isPlaying = false;
				if (autoKill) Kill();
			}
		}

		void GoTo(float time)
		{
			int loop;
			float pos;
			if (duration <= 0f) { loop = loops < 0 ? 0 : loops - 1; pos = 1f; isComplete = loops >= 0; }
			else
			{
				loop = (int)(time / duration);
				pos = (time - loop * duration) / duration;
				if (loops >= 0 && loop >= loops) { loop = loops - 1; pos = 1f; isComplete = true; }
				else if (pos == 0f && loop > 0) { loop--; pos = 1f; }
			}
			if (loopType == LoopType.Yoyo && (loop & 1) == 1) pos = 1f - pos;
			Apply(loop, DOTween.Evaluate(easeType, pos));
			Call(onUpdate);
			if (isComplete) Call(onComplete);
		}

		public void Complete() { Complete(false); }
		public void Complete(bool withCallbacks)
		{
			if (!active || isComplete || loops < 0) return;
			if (!startupDone) Startup();
			elapsedDelay = delay;
			elapsed = duration * loops;
			GoTo(elapsed);
			isPlaying = false;
			if (autoKill) Kill();
		}

		public void Rewind(bool includeDelay = true)
		{
			if (!active) return;
			isPlaying = false;
			if (includeDelay) elapsedDelay = 0f;
			if (elapsed > 0f || !startupDone)
			{
				if (!startupDone) Startup();
				elapsed = 0f;
				isComplete = false;
				Apply(0, DOTween.Evaluate(easeType, 0f));
			}
		}

		public void Play() { if (active) { isPlaying = true; DOTween.Ensure(); } }
		public void Pause() { isPlaying = false; }
		public void Restart(bool includeDelay = true) { Rewind(includeDelay); Play(); }

		public void Kill(bool complete = false)
		{
			if (!active) return;
			if (complete) Complete();
			if (!active) return;
			active = false;
			DOTween.Remove(this);
			Call(onKill);
		}

		static void Call(TweenCallback cb)
		{
			if (cb == null) return;
			try { cb(); }
			catch (Exception e) { Debug.LogError("DOTween callback error: " + e); }
		}
	}

	public abstract class Tweener : Tween
	{
		public abstract Tweener ChangeStartValue(object newStartValue, float newDuration = -1f);
	}

	sealed class IntervalTweener : Tweener
	{
		internal override void Startup() { startupDone = true; }
		internal override void Apply(int loop, float easeVal) { }
		public override Tweener ChangeStartValue(object newStartValue, float newDuration = -1f) { return this; }
	}

	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { if (t.active) t.easeType = ease; return t; }
		public static T SetDelay<T>(this T t, float delay) where T : Tween { if (t.active) t.delay = delay; return t; }
		public static T SetLoops<T>(this T t, int loops) where T : Tween { return SetLoops(t, loops, t.loopType); }
		public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
		{
			if (!t.active) return t;
			t.loops = loops < -1 ? -1 : (loops == 0 ? 1 : loops);
			t.loopType = loopType;
			return t;
		}
		public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween { if (t.active && !t.startupDone) t.isRelative = isRelative; return t; }
		public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { return SetUpdate(t, UpdateType.Normal, isIndependentUpdate); }
		public static T SetUpdate<T>(this T t, UpdateType updateType, bool isIndependentUpdate = false) where T : Tween
		{
			if (!t.active) return t;
			t.updateType = updateType;
			t.isIndependentUpdate = isIndependentUpdate;
			return t;
		}
		public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween { if (t.active) t.autoKill = autoKillOnCompletion; return t; }
		public static T SetTarget<T>(this T t, object target) where T : Tween { if (t.active) t.target = target; return t; }
		public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { if (t.active) t.onStart = action; return t; }
		public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { if (t.active) t.onUpdate = action; return t; }
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { if (t.active) t.onComplete = action; return t; }
		public static T OnKill<T>(this T t, TweenCallback action) where T : Tween { if (t.active) t.onKill = action; return t; }
	}

	public static class DOTween
	{
		public static Ease defaultEaseType = Ease.OutQuad;
		/// <summary>
		/// This stub never reads this field: Evaluate always uses a fixed 1.70158 overshoot for the
		/// Back eases, whereas DOTween uses this default or the overshoot passed to SetEase.
		/// </summary>
		public static float defaultEaseOvershootOrAmplitude = 1.70158f;
		static readonly List<Tween> _tweens = new List<Tween>();
		static DOTweenComponent _updater;

		internal static void Ensure()
		{
			if (_updater != null) return;
			GameObject go = new GameObject("[DOTween]");
			go.hideFlags = HideFlags.HideAndDontSave;
			UnityEngine.Object.DontDestroyOnLoad(go);
			_updater = go.AddComponent<DOTweenComponent>();
		}

		internal static T Add<T>(T t) where T : Tween
		{
			Ensure();
			_tweens.Add(t);
			return t;
		}

		internal static void Remove(Tween t) { _tweens.Remove(t); }

		internal static void Update(bool late)
		{
			foreach (Tween t in _tweens.ToArray())
			{
				// Fixed tweens are advanced here in Update with the frame's delta time, because
				// the updater has no FixedUpdate; DOTween advances them in FixedUpdate.
				if (t.updateType == UpdateType.Manual || (t.updateType == UpdateType.Late) != late) continue;
				t.Advance(t.isIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime);
			}
		}

		static TweenerCore<T, T, O> Make<T, O>(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, T> add, Func<T, T, T> sub, Func<T, float, T> scale, Func<T, T, T> relative) where O : struct
		{
			return Add(new TweenerCore<T, T, O>(getter, setter, endValue, duration, add, sub, scale, relative));
		}

		public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
		{
			return Make<float, FloatOptions>(getter, setter, endValue, duration, (a, b) => a + b, (a, b) => a - b, (a, f) => a * f, (a, b) => a + b);
		}
		public static TweenerCore<Vector2, Vector2, VectorOptions> To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
		{
			return Make<Vector2, VectorOptions>(getter, setter, endValue, duration, (a, b) => a + b, (a, b) => a - b, (a, f) => a * f, (a, b) => a + b);
		}
		public static TweenerCore<Vector3, Vector3, VectorOptions> To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
		{
			return Make<Vector3, VectorOptions>(getter, setter, endValue, duration, (a, b) => a + b, (a, b) => a - b, (a, f) => a * f, (a, b) => a + b);
		}
		internal static TweenerCore<Quaternion, Quaternion, NoOptions> ToQuaternion(DOGetter<Quaternion> getter, DOSetter<Quaternion> setter, Quaternion endValue, float duration)
		{
			return Make<Quaternion, NoOptions>(getter, setter, endValue, duration,
				(a, b) => Quaternion.Normalize(new Quaternion(a.x + b.x, a.y + b.y, a.z + b.z, a.w + b.w)),
				(a, b) => new Quaternion(a.x - b.x, a.y - b.y, a.z - b.z, a.w - b.w),
				(a, f) => new Quaternion(a.x * f, a.y * f, a.z * f, a.w * f),
				(a, b) => a * b);
		}

		internal static Tweener Interval(float delay, TweenCallback callback, bool ignoreTimeScale)
		{
			IntervalTweener t = new IntervalTweener();
			t.duration = delay;
			t.onComplete = callback;
			t.isIndependentUpdate = ignoreTimeScale;
			t.target = callback;
			return Add(t);
		}

		public static int Complete(object targetOrId, bool withCallbacks = false)
		{
			int n = 0;
			foreach (Tween t in _tweens.ToArray())
				if (t.active && Equals(t.target, targetOrId) && !t.isComplete && t.loops >= 0) { t.Complete(withCallbacks); n++; }
			return n;
		}

		public static int Kill(object targetOrId, bool complete = false)
		{
			int n = 0;
			foreach (Tween t in _tweens.ToArray())
				if (t.active && Equals(t.target, targetOrId)) { t.Kill(complete); n++; }
			return n;
		}

		public static int KillAll(bool complete = false)
		{
			int n = _tweens.Count;
			foreach (Tween t in _tweens.ToArray()) t.Kill(complete);
			return n;
		}

		public static float Evaluate(Ease ease, float t)
		{
			const float c1 = 1.70158f, c2 = c1 * 1.525f, halfPi = Mathf.PI / 2f, twoPi = Mathf.PI * 2f;
			switch (ease)
			{
				case Ease.Linear: return t;
				case Ease.InSine: return 1f - Mathf.Cos(t * halfPi);
				case Ease.OutSine: return Mathf.Sin(t * halfPi);
				case Ease.InOutSine: return -0.5f * (Mathf.Cos(Mathf.PI * t) - 1f);
				case Ease.InQuad: return t * t;
				case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : -0.5f * ((2f * t - 1f) * (2f * t - 3f) - 1f);
				case Ease.InCubic: return t * t * t;
				case Ease.OutCubic: t -= 1f; return t * t * t + 1f;
				case Ease.InOutCubic: t *= 2f; if (t < 1f) return 0.5f * t * t * t; t -= 2f; return 0.5f * (t * t * t + 2f);
				case Ease.InQuart: return t * t * t * t;
				case Ease.OutQuart: t -= 1f; return -(t * t * t * t - 1f);
				case Ease.InOutQuart: t *= 2f; if (t < 1f) return 0.5f * t * t * t * t; t -= 2f; return -0.5f * (t * t * t * t - 2f);
				case Ease.InQuint: return t * t * t * t * t;
				case Ease.OutQuint: t -= 1f; return t * t * t * t * t + 1f;
				case Ease.InOutQuint: t *= 2f; if (t < 1f) return 0.5f * t * t * t * t * t; t -= 2f; return 0.5f * (t * t * t * t * t + 2f);
				case Ease.InExpo: return t == 0f ? 0f : Mathf.Pow(2f, 10f * (t - 1f));
				case Ease.OutExpo: return t == 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
				case Ease.InOutExpo:
					if (t == 0f) return 0f;
					if (t == 1f) return 1f;
					t *= 2f;
					return t < 1f ? 0.5f * Mathf.Pow(2f, 10f * (t - 1f)) : 0.5f * (2f - Mathf.Pow(2f, -10f * (t - 1f)));
				case Ease.InCirc: return -(Mathf.Sqrt(1f - t * t) - 1f);
				case Ease.OutCirc: t -= 1f; return Mathf.Sqrt(1f - t * t);
				case Ease.InOutCirc: t *= 2f; if (t < 1f) return -0.5f * (Mathf.Sqrt(1f - t * t) - 1f); t -= 2f; return 0.5f * (Mathf.Sqrt(1f - t * t) + 1f);
				case Ease.InElastic:
					if (t == 0f || t == 1f) return t;
					t -= 1f;
					return -(Mathf.Pow(2f, 10f * t) * Mathf.Sin((t - 0.3f / twoPi * Mathf.Asin(1f / c1)) * twoPi / 0.3f)) * c1;
				case Ease.OutElastic:
					if (t == 0f || t == 1f) return t;
					return c1 * Mathf.Pow(2f, -10f * t) * Mathf.Sin((t - 0.3f / twoPi * Mathf.Asin(1f / c1)) * twoPi / 0.3f) + 1f;
				case Ease.InOutElastic:
				{
					if (t == 0f || t == 1f) return t;
					const float p = 0.45f;
					float s = p / twoPi * Mathf.Asin(1f / c1);
					t = t * 2f - 1f;
					if (t < 0f) return -0.5f * c1 * Mathf.Pow(2f, 10f * t) * Mathf.Sin((t - s) * twoPi / p);
					return c1 * Mathf.Pow(2f, -10f * t) * Mathf.Sin((t - s) * twoPi / p) * 0.5f + 1f;
				}
				case Ease.InBack: return t * t * ((c1 + 1f) * t - c1);
				case Ease.OutBack: t -= 1f; return t * t * ((c1 + 1f) * t + c1) + 1f;
				case Ease.InOutBack:
					t *= 2f;
					if (t < 1f) return 0.5f * (t * t * ((c2 + 1f) * t - c2));
					t -= 2f;
					return 0.5f * (t * t * ((c2 + 1f) * t + c2) + 2f);
				case Ease.InBounce: return 1f - Bounce(1f - t);
				case Ease.OutBounce: return Bounce(t);
				case Ease.InOutBounce: return t < 0.5f ? (1f - Bounce(1f - 2f * t)) * 0.5f : Bounce(2f * t - 1f) * 0.5f + 0.5f;
				default: return -t * (t - 2f);
			}
		}

		static float Bounce(float t)
		{
			if (t < 1f / 2.75f) return 7.5625f * t * t;
			if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
			if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
			t -= 2.625f / 2.75f;
			return 7.5625f * t * t + 0.984375f;
		}
	}

	public static class DOVirtual
	{
		public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
		{
			return DOTween.Interval(delay, callback, ignoreTimeScale);
		}
	}

	public static class ShortcutExtensions
	{
		/// <summary>
		/// The snapping argument is ignored, so values are never rounded to whole numbers as
		/// DOTween rounds them when snapping is true.
		/// </summary>
		public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return DOTween.To(() => target.position, x => target.position = x, endValue, duration).SetTarget(target);
		}
		public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return DOTween.To(() => target.localPosition, x => target.localPosition = x, endValue, duration).SetTarget(target);
		}
		public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return DOTween.To(() => target.localScale, x => target.localScale = x, endValue, duration).SetTarget(target);
		}
		public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, float endValue, float duration)
		{
			return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
		}
		public static TweenerCore<Quaternion, Quaternion, NoOptions> DORotateQuaternion(this Transform target, Quaternion endValue, float duration)
		{
			return DOTween.ToQuaternion(() => target.rotation, x => target.rotation = x, endValue, duration).SetTarget(target);
		}
		public static TweenerCore<Quaternion, Quaternion, NoOptions> DOLocalRotateQuaternion(this Transform target, Quaternion endValue, float duration)
		{
			return DOTween.ToQuaternion(() => target.localRotation, x => target.localRotation = x, endValue, duration).SetTarget(target);
		}
		public static int DOComplete(this Component target, bool withCallbacks = false) { return DOTween.Complete(target, withCallbacks); }
		public static int DOKill(this Component target, bool complete = false) { return DOTween.Kill(target, complete); }
	}

	sealed class DOTweenComponent : MonoBehaviour
	{
		void Update() { DOTween.Update(false); }
		void LateUpdate() { DOTween.Update(true); }
	}
}

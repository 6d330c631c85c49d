// Stand-in for the Unity engine's coroutine types: Coroutine, YieldInstruction, WaitForSeconds(Realtime), WaitForEndOfFrame, WaitForFixedUpdate, WaitUntil, WaitWhile, CustomYieldInstruction, AsyncOperation.
using System;
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour _owner;
		internal IEnumerator _routine;
		internal string _method;
		internal bool _done;
		internal int _kind, _frame;
		internal float _until;
		internal object _wait;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float _seconds;
		public WaitForSeconds(float seconds) { _seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public virtual void Reset() { }
	}

	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		float _until;
		public WaitForSecondsRealtime(float time) { waitTime = time; }
		/// <summary>
		/// Reading waitTime here gives the seconds still left, and setting it restarts the wait
		/// from now, unlike Unity, where waitTime holds the duration as it was set.
		/// </summary>
		public float waitTime { get { return _until - Time.realtimeSinceStartup; } set { _until = Time.realtimeSinceStartup + value; } }
		public override bool keepWaiting { get { return Time.realtimeSinceStartup < _until; } }
	}

	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> _predicate;
		public WaitUntil(Func<bool> predicate) { _predicate = predicate; }
		public override bool keepWaiting { get { return !_predicate(); } }
	}

	public sealed class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> _predicate;
		public WaitWhile(Func<bool> predicate) { _predicate = predicate; }
		public override bool keepWaiting { get { return _predicate(); } }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal float _progress;
		internal bool _done;
		internal Action<bool> _activationChanged;
		bool _allow = true;
		public bool isDone { get { return _done; } }
		public float progress { get { return _done ? 1f : _progress; } }
		public int priority { get; set; }
		public bool allowSceneActivation { get { return _allow; } set { _allow = value; _activationChanged?.Invoke(value); } }
		public event Action<AsyncOperation> completed;
		internal void Finish()
		{
			if (_done) return;
			_done = true;
			completed?.Invoke(this);
		}
	}
}

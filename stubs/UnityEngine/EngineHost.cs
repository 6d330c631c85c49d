// Stand-in for the Unity engine's player loop. Host API for the player:
//   EngineHost.RegisterScene(buildIndex, name, buildRoots): buildRoots creates the root objects the scene holds (new GameObject + AddComponent, or Instantiate of a view).
//   EngineHost.Boot(buildIndex): loads that scene at once.  EngineHost.Frame(): runs one frame, in this order:
//     Time advances by FrameStep (scaled by timeScale), pending Start, FixedUpdate (per fixedDeltaTime) + WaitForFixedUpdate, Update,
//     coroutines (null / WaitForSeconds / nested / Coroutine / CustomYieldInstruction / AsyncOperation / WWW), Invoke(Repeating), LateUpdate,
//     WaitForEndOfFrame, the destroy queue, then a pending SceneManager.LoadScene(Async).
//   EngineHost.AssetsPath: the repo's Assets/ folder (default: walk up from AppContext.BaseDirectory, then the current directory, to the first folder holding "Assets").
//   EngineHost.Roots(): root objects of the loaded scenes (DontDestroyOnLoad included).  EngineHost.Log: receives every log line ("[Type] text").
//   EngineHost.QuitRequested: set by Application.Quit; the player stops running frames.  EngineHost.FrameStep: seconds per frame (default 1/30).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		static string s_assets;
		public static float FrameStep { get; set; } = 1f / 30f;
		public static Action<string> Log;
		public static bool QuitRequested { get; internal set; }

		public static string AssetsPath
		{
			get
			{
				if (s_assets != null) return s_assets;
				foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
					for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
						if (Directory.Exists(Path.Combine(d.FullName, "Assets"))) return s_assets = Path.Combine(d.FullName, "Assets");
				return s_assets = Path.Combine(Directory.GetCurrentDirectory(), "Assets");
			}
			set { s_assets = value; }
		}

		public static void RegisterScene(int buildIndex, string name, Action buildRoots) { SceneManagement.SceneManager.Register(buildIndex, name, buildRoots); }
		public static void Boot(int buildIndex) { SceneManagement.SceneManager.LoadNow(buildIndex, SceneManagement.LoadSceneMode.Single, null); }
		public static void Frame() { EngineLoop.Frame(); }
		public static GameObject[] Roots() { return GameObject.Live().Where(g => g.transform.parent == null).ToArray(); }
	}

	static class EngineLoop
	{
		static readonly List<MonoBehaviour> s_live = new List<MonoBehaviour>();
		static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		static readonly List<(MonoBehaviour mb, string name, float at, float rate)> s_invokes = new List<(MonoBehaviour, string, float, float)>();
		static readonly List<(Object obj, float at)> s_destroy = new List<(Object, float)>();
		static float s_fixedAcc;
		internal static float s_levelLoadTime;
		internal static Action s_endOfFrame;
		const int Next = 0, Seconds = 1, EndOfFrame = 2, Fixed = 3, Wait = 4, Custom = 5, Async = 6;

		internal static void SetLive(MonoBehaviour mb, bool live) { if (live) s_live.Add(mb); else s_live.Remove(mb); }
		internal static void QueueDestroy(Object obj, float t) { s_destroy.Add((obj, Time.time + t)); }

		internal static void Frame()
		{
			Time.frameCount++;
			Time.unscaledDeltaTime = EngineHost.FrameStep;
			Time.deltaTime = EngineHost.FrameStep * Time.timeScale;
			Time.unscaledTime += Time.unscaledDeltaTime;
			Time.time += Time.deltaTime;
			RunStarts();
			s_fixedAcc += Time.deltaTime;
			// Every whole fixed step in the accumulator runs, with no Time.maximumDeltaTime cap as
			// Unity has, and Time.deltaTime keeps the frame's value during FixedUpdate, where
			// Unity returns fixedDeltaTime.
			while (Time.fixedDeltaTime > 0f && s_fixedAcc >= Time.fixedDeltaTime)
			{
				s_fixedAcc -= Time.fixedDeltaTime;
				Time.fixedTime += Time.fixedDeltaTime;
				Broadcast("FixedUpdate", false);
				Resume(Fixed);
			}
			Broadcast("Update", true);
			Resume(Next);
			RunInvokes();
			Broadcast("LateUpdate", true);
			Resume(EndOfFrame);
			Action eof = s_endOfFrame;
			s_endOfFrame = null;
			eof?.Invoke();
			foreach ((Object obj, float at) d in s_destroy.ToArray())
				if (d.at <= Time.time) { s_destroy.Remove(d); if (d.obj) d.obj.DestroyNow(); }
			SceneManagement.SceneManager.RunPending();
		}

		static void RunStarts()
		{
			foreach (MonoBehaviour mb in s_live.ToArray())
				if (mb._live && !mb._started) { mb._started = true; Messages.Call(mb, "Start"); }
		}

		static void Broadcast(string message, bool startedOnly)
		{
			foreach (MonoBehaviour mb in s_live.ToArray())
			{
				if (!mb._live || (startedOnly && !mb._started)) continue;
				MethodInfo m = Messages.Find(mb.GetType(), message);
				if (m != null) Messages.Invoke(mb, m, null);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
		{
			Coroutine c = new Coroutine { _owner = owner, _routine = routine, _method = method };
			s_coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void Stop(Func<Coroutine, bool> match)
		{
			foreach (Coroutine c in s_coroutines.Where(match).ToArray()) { c._done = true; s_coroutines.Remove(c); }
		}

		static void Step(Coroutine c)
		{
			object y;
			try
			{
				if (c._done || !c._routine.MoveNext()) { Finish(c); return; }
				y = c._routine.Current;
			}
			catch (Exception e) { Messages.Report(e); Finish(c); return; }
			if (c._done) return;
			c._frame = Time.frameCount;
			c._wait = y;
			if (y is WaitForSeconds w) { c._kind = Seconds; c._until = Time.time + w._seconds; }
			else if (y is WaitForEndOfFrame) c._kind = EndOfFrame;
			else if (y is WaitForFixedUpdate) c._kind = Fixed;
			else if (y is Coroutine) c._kind = Wait;
			else if (y is CustomYieldInstruction) c._kind = Custom;
			else if (y is AsyncOperation) c._kind = Async;
			else if (y is IEnumerator e)
			{
				c._kind = Wait;
				c._wait = StartCoroutine(c._owner, e, null);
			}
			else c._kind = Next;
		}

		static void Finish(Coroutine c)
		{
			c._done = true;
			s_coroutines.Remove(c);
			foreach (Coroutine w in s_coroutines.ToArray())
				if (w._kind == Wait && w._wait == c && !w._done) Step(w);
		}

		static void Resume(int phase)
		{
			foreach (Coroutine c in s_coroutines.ToArray())
			{
				if (c._done) continue;
				if (!c._owner || c._owner._tornDown) { Finish(c); continue; }
				bool go;
				switch (c._kind)
				{
					case Next: go = phase == Next; break;
					case Seconds: go = phase == Next && Time.time >= c._until; break;
					case EndOfFrame: go = phase == EndOfFrame; break;
					case Fixed: go = phase == Fixed && Time.frameCount > c._frame; break;
					case Wait: go = phase == Next && ((Coroutine)c._wait)._done; break;
					case Custom: go = phase == Next && !((CustomYieldInstruction)c._wait).keepWaiting; break;
					default: go = phase == Next && ((AsyncOperation)c._wait).isDone; break;
				}
				if (go && (phase != Next || Time.frameCount > c._frame)) Step(c);
			}
		}

		internal static void AddInvoke(MonoBehaviour mb, string name, float time, float rate) { s_invokes.Add((mb, name, Time.time + time, rate)); }
		internal static void CancelInvoke(MonoBehaviour mb, string name) { s_invokes.RemoveAll(i => i.mb == mb && (name == null || i.name == name)); }
		internal static bool IsInvoking(MonoBehaviour mb, string name) { return s_invokes.Any(i => i.mb == mb && (name == null || i.name == name)); }

		static void RunInvokes()
		{
			foreach (var i in s_invokes.ToArray())
			{
				if (i.at > Time.time || !s_invokes.Contains(i)) continue;
				s_invokes.Remove(i);
				if (!i.mb || i.mb._tornDown) continue;
				if (i.rate > 0f) s_invokes.Add((i.mb, i.name, i.at + i.rate, i.rate));
				MethodInfo m = Messages.Find(i.mb.GetType(), i.name, null);
				if (m != null) Messages.Invoke(i.mb, m, null);
			}
		}
	}
}

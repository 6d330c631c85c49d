// Stand-in for the Unity engine's UnityEngine.MonoBehaviour: messages found by reflection (any access level), coroutines, Invoke family, print.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool _awoken, _live, _started, _tornDown;
		public bool useGUILayout { get; set; } = true;

		internal void Refresh()
		{
			if (_destroyed || _tornDown || gameObject == null) return;
			bool active = gameObject.scene.isLoaded && gameObject.activeInHierarchy;
			if (active && !_awoken)
			{
				_awoken = true;
				Messages.Call(this, "Awake");
				if (_destroyed || _tornDown) return;
				active = gameObject.scene.isLoaded && gameObject.activeInHierarchy;
			}
			bool live = active && _enabled;
			if (live && !_live)
			{
				_live = true;
				EngineLoop.SetLive(this, true);
				Messages.Call(this, "OnEnable");
			}
			else if (!live && _live)
			{
				_live = false;
				EngineLoop.SetLive(this, false);
				Messages.Call(this, "OnDisable");
				if (!active) StopAllCoroutines();
			}
		}

		internal void Disable()
		{
			if (!_live) return;
			_live = false;
			EngineLoop.SetLive(this, false);
			Messages.Call(this, "OnDisable");
		}

		internal void Teardown()
		{
			if (_tornDown) return;
			Disable();
			_tornDown = true;
			if (_awoken) Messages.Call(this, "OnDestroy");
			StopAllCoroutines();
			CancelInvoke();
		}

		public static void print(object message) { Application.Log(message == null ? "Null" : message.ToString(), "", LogType.Log); }

		public Coroutine StartCoroutine(IEnumerator routine) { return StartCoroutine(routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Messages.Find(GetType(), methodName, value);
			if (m == null) { Application.Log("Coroutine '" + methodName + "' couldn't be started!", "", LogType.Error); return null; }
			IEnumerator e = m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { value }) as IEnumerator;
			return StartCoroutine(e, methodName);
		}
		Coroutine StartCoroutine(IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (!isActiveAndEnabledForCoroutines)
			{
				Application.Log("Coroutine couldn't be started because the the game object '" + name + "' is inactive!", "", LogType.Error);
				return null;
			}
			return EngineLoop.StartCoroutine(this, routine, methodName);
		}
		bool isActiveAndEnabledForCoroutines { get { return !_destroyed && !_tornDown && gameObject != null && gameObject.activeInHierarchy; } }

		public void StopCoroutine(Coroutine routine) { if (routine != null && routine._owner == this) EngineLoop.Stop(c => c == routine); }
		public void StopCoroutine(IEnumerator routine) { EngineLoop.Stop(c => c._owner == this && c._routine == routine); }
		public void StopCoroutine(string methodName) { EngineLoop.Stop(c => c._owner == this && c._method == methodName); }
		public void StopAllCoroutines() { EngineLoop.Stop(c => c._owner == this); }

		public void Invoke(string methodName, float time) { EngineLoop.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { EngineLoop.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { EngineLoop.CancelInvoke(this, null); }
		public void CancelInvoke(string methodName) { EngineLoop.CancelInvoke(this, methodName); }
		public bool IsInvoking() { return EngineLoop.IsInvoking(this, null); }
		public bool IsInvoking(string methodName) { return EngineLoop.IsInvoking(this, methodName); }
	}

	static class Messages
	{
		static readonly Dictionary<(Type, string), MethodInfo> s_cache = new Dictionary<(Type, string), MethodInfo>();
		const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static MethodInfo Find(Type type, string name)
		{
			if (s_cache.TryGetValue((type, name), out MethodInfo m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(Any).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == 0);
			s_cache[(type, name)] = m;
			return m;
		}

		internal static MethodInfo Find(Type type, string name, object value)
		{
			MethodInfo best = null;
			for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
				foreach (MethodInfo x in t.GetMethods(Any))
				{
					if (x.Name != name) continue;
					ParameterInfo[] ps = x.GetParameters();
					if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType || Nullable.GetUnderlyingType(ps[0].ParameterType) != null : ps[0].ParameterType.IsInstanceOfType(value))) return x;
					if (ps.Length == 1 && value == null && best == null) best = x;
					if (ps.Length == 0 && best == null) best = x;
				}
			return best;
		}

		internal static object Invoke(MonoBehaviour mb, MethodInfo m, object value)
		{
			try
			{
				ParameterInfo[] ps = m.GetParameters();
				object arg = ps.Length == 1 && value == null && ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : value;
				object r = m.Invoke(mb, ps.Length == 0 ? null : new object[] { arg });
				if (r is IEnumerator e && !mb._destroyed) mb.StartCoroutine(e);
				return r;
			}
			catch (Exception e) { Report(e is TargetInvocationException t && t.InnerException != null ? t.InnerException : e); }
			return null;
		}

		internal static void Call(MonoBehaviour mb, string name)
		{
			MethodInfo m = Find(mb.GetType(), name);
			if (m != null) Invoke(mb, m, null);
		}

		internal static bool Send(GameObject go, string name, object value)
		{
			bool any = false;
			if (!go.activeInHierarchy) return false;
			foreach (Component c in go._components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || mb._destroyed) continue;
				MethodInfo m = Find(mb.GetType(), name, value);
				if (m == null) continue;
				any = true;
				Invoke(mb, m, value);
			}
			return any;
		}

		internal static void Report(Exception e) { Application.Log(e.GetType().FullName + ": " + e.Message, e.StackTrace ?? "", LogType.Exception); }
	}
}

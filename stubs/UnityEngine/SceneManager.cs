// Stand-in for the Unity engine's UnityEngine.SceneManagement (SceneManager, Scene, LoadSceneMode): a scene is built by the builder the player registers (EngineHost.RegisterScene); loads run at the frame's end.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single = 0, Additive = 1 }

	public struct Scene : IEquatable<Scene>
	{
		internal int _handle;
		internal Scene(int handle) { _handle = handle; }
		internal static readonly Scene DontDestroy = new Scene(-1);
		internal static Scene Active() { return SceneManager.s_building ?? SceneManager.ActiveOrDefault(); }
		SceneManager.Data D { get { SceneManager.s_data.TryGetValue(_handle, out SceneManager.Data d); return d; } }

		public int handle { get { return _handle; } }
		public string name { get { return D?.name; } }
		/// <summary>
		/// Unlike Unity, which gives the scene asset's real project path, this stub always builds
		/// the path from a fixed Assets/Scenes folder and the registered name, so a scene
		/// registered as Menu reports Assets/Scenes/Menu.unity.
		/// </summary>
		public string path { get { return D == null ? null : "Assets/Scenes/" + D.name + ".unity"; } }
		public int buildIndex { get { return D != null ? D.buildIndex : -1; } }
		public bool isLoaded { get { return D != null && D.loaded; } }
		public bool IsValid() { return D != null; }
		public int rootCount { get { return GetRootGameObjects().Length; } }
		public GameObject[] GetRootGameObjects() { int h = _handle; return EngineHost.Roots().Where(g => g._scene._handle == h).ToArray(); }

		public bool Equals(Scene other) { return _handle == other._handle; }
		public override bool Equals(object other) { return other is Scene s && Equals(s); }
		public override int GetHashCode() { return _handle; }
		public static bool operator ==(Scene a, Scene b) { return a._handle == b._handle; }
		public static bool operator !=(Scene a, Scene b) { return a._handle != b._handle; }
	}

	public static class SceneManager
	{
		internal class Data { public int handle, buildIndex; public string name; public bool loaded; }

		static readonly Dictionary<int, (string name, Action build)> s_registry = new Dictionary<int, (string, Action)>();
		internal static readonly Dictionary<int, Data> s_data = new Dictionary<int, Data> { { -1, new Data { handle = -1, buildIndex = -1, name = "DontDestroyOnLoad", loaded = true } } };
		static readonly List<Data> s_loaded = new List<Data>();
		static readonly List<(int index, LoadSceneMode mode, AsyncOperation op)> s_pending = new List<(int, LoadSceneMode, AsyncOperation)>();
		static Data s_active;
		static int s_nextHandle = 1;
		internal static Scene? s_building;

		public static event Action<Scene, LoadSceneMode> sceneLoaded;
		public static event Action<Scene> sceneUnloaded;
		public static event Action<Scene, Scene> activeSceneChanged;

		internal static void Register(int buildIndex, string name, Action build) { s_registry[buildIndex] = (name, build); }

		internal static Scene ActiveOrDefault()
		{
			if (s_active == null) s_active = Add(-1, "Untitled");
			return new Scene(s_active.handle);
		}

		static Data Add(int buildIndex, string name)
		{
			Data d = new Data { handle = s_nextHandle++, buildIndex = buildIndex, name = name, loaded = true };
			s_data[d.handle] = d;
			s_loaded.Add(d);
			return d;
		}

		static int IndexOf(string name)
		{
			foreach (var kv in s_registry)
				if (string.Equals(kv.Value.name, name, StringComparison.OrdinalIgnoreCase) || name.EndsWith("/" + kv.Value.name + ".unity", StringComparison.OrdinalIgnoreCase) || name.EndsWith("/" + kv.Value.name, StringComparison.OrdinalIgnoreCase)) return kv.Key;
			return int.MinValue;
		}

		public static int sceneCount { get { return s_loaded.Count; } }
		public static int sceneCountInBuildSettings { get { return s_registry.Count; } }
		public static Scene GetActiveScene() { return ActiveOrDefault(); }
		public static bool SetActiveScene(Scene scene)
		{
			Data d = s_loaded.FirstOrDefault(x => x.handle == scene._handle);
			if (d == null) return false;
			Scene old = ActiveOrDefault();
			s_active = d;
			if (old != scene) activeSceneChanged?.Invoke(old, scene);
			return true;
		}
		public static Scene GetSceneAt(int index) { return new Scene(s_loaded[index].handle); }
		public static Scene GetSceneByName(string name)
		{
			Data d = s_loaded.FirstOrDefault(x => string.Equals(x.name, name, StringComparison.OrdinalIgnoreCase));
			return new Scene(d != null ? d.handle : 0);
		}
		public static Scene GetSceneByBuildIndex(int buildIndex)
		{
			Data d = s_loaded.FirstOrDefault(x => x.buildIndex == buildIndex);
			return new Scene(d != null ? d.handle : 0);
		}

		public static void LoadScene(int sceneBuildIndex) { LoadScene(sceneBuildIndex, LoadSceneMode.Single); }
		public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) { Queue(sceneBuildIndex, mode, null, sceneBuildIndex.ToString()); }
		public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
		public static void LoadScene(string sceneName, LoadSceneMode mode) { Queue(IndexOf(sceneName), mode, null, sceneName); }
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return LoadSceneAsync(sceneBuildIndex, LoadSceneMode.Single); }
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode) { return Queue(sceneBuildIndex, mode, new AsyncOperation(), sceneBuildIndex.ToString()); }
		public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return Queue(IndexOf(sceneName), mode, new AsyncOperation(), sceneName); }

		/// <summary>
		/// This stub unloads the scene at once and returns an operation that is already finished,
		/// whereas Unity unloads over later frames and refuses to unload the only loaded scene,
		/// which this stub does not check.
		/// </summary>
		public static AsyncOperation UnloadSceneAsync(Scene scene)
		{
			Data d = s_loaded.FirstOrDefault(x => x.handle == scene._handle);
			if (d == null) return null;
			Unload(d);
			AsyncOperation op = new AsyncOperation();
			op.Finish();
			return op;
		}
		public static AsyncOperation UnloadSceneAsync(string sceneName) { return UnloadSceneAsync(GetSceneByName(sceneName)); }

		static AsyncOperation Queue(int index, LoadSceneMode mode, AsyncOperation op, string what)
		{
			if (!s_registry.ContainsKey(index))
			{
				Application.Log("Scene '" + what + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.", "", LogType.Error);
				return null;
			}
			s_pending.Add((index, mode, op));
			return op;
		}

		internal static void RunPending()
		{
			foreach (var p in s_pending.ToArray())
			{
				if (p.op != null && !p.op.allowSceneActivation) { p.op._progress = 0.9f; continue; }
				s_pending.Remove(p);
				LoadNow(p.index, p.mode, p.op);
			}
		}

		static void Unload(Data d)
		{
			foreach (GameObject g in new Scene(d.handle).GetRootGameObjects()) g.DestroyNow();
			d.loaded = false;
			s_loaded.Remove(d);
			if (s_active == d) s_active = s_loaded.FirstOrDefault();
			sceneUnloaded?.Invoke(new Scene(d.handle));
		}

		internal static void LoadNow(int index, LoadSceneMode mode, AsyncOperation op)
		{
			(string name, Action build) = s_registry[index];
			Scene old = s_active != null ? new Scene(s_active.handle) : default(Scene);
			if (mode == LoadSceneMode.Single)
				foreach (Data d in s_loaded.ToArray()) Unload(d);
			Data n = Add(index, name);
			Scene scene = new Scene(n.handle);
			if (mode == LoadSceneMode.Single || s_active == null) { s_active = n; EngineLoop.s_levelLoadTime = Time.time; }
			s_building = scene;
			try { build?.Invoke(); }
			catch (Exception e) { Messages.Report(e); }
			finally { s_building = null; }
			op?.Finish();
			sceneLoaded?.Invoke(scene, mode);
			if (new Scene(s_active.handle) != old) activeSceneChanged?.Invoke(old, ActiveOrDefault());
		}
	}
}

// Stand-in for the Unity engine's asset loading: Resources (reads Assets/**/Resources/), AssetBundle (a plain zip archive of asset files), TextAsset, ScriptableObject and the async requests.
// An asset is found by file name without extension (case-insensitive, with or without folder path): ".prefab.txt" -> GameObject view (see View.cs),
// .txt/.bytes/.json/.xml/.csv -> TextAsset, .controller -> RuntimeAnimatorController (see Animation.cs), other files (art, audio, materials) -> a blank placeholder of the asked type. Missing -> null.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] _bytes;
		public TextAsset() : this("") { }
		public TextAsset(string text) { _bytes = Encoding.UTF8.GetBytes(text ?? ""); }
		internal TextAsset(string name, byte[] bytes) { this.name = name; _bytes = bytes; }
		public byte[] bytes { get { return _bytes; } }
		public string text { get { using (StreamReader r = new StreamReader(new MemoryStream(_bytes), Encoding.UTF8, true)) return r.ReadToEnd(); } }
		public override string ToString() { return text; }
	}

	public class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject o = (ScriptableObject)Activator.CreateInstance(type, true);
			foreach (string m in new[] { "Awake", "OnEnable" })
				for (Type t = type; t != typeof(ScriptableObject); t = t.BaseType)
				{
					MethodInfo mi = t.GetMethod(m, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
					if (mi != null) { mi.Invoke(o, null); break; }
				}
			return o;
		}
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
	}

	public class ResourceRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
	}

	public class AssetBundleRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
		public Object[] allAssets { get; internal set; }
	}

	public class AssetBundleCreateRequest : AsyncOperation
	{
		public AssetBundle assetBundle { get; internal set; }
	}

	static class AssetFiles
	{
		static readonly string[] Known = { ".prefab", ".txt", ".bytes", ".json", ".xml", ".csv", ".png", ".jpg", ".jpeg", ".tga", ".psd", ".bmp", ".wav", ".mp3", ".ogg", ".mat", ".asset", ".controller", ".anim", ".shader", ".fbx", ".ttf", ".otf", ".unity" };
		static readonly string[] TextExt = { ".txt", ".bytes", ".json", ".xml", ".csv" };

		internal static string Key(string path)
		{
			string k = path.Replace('\\', '/').ToLowerInvariant();
			if (k.EndsWith(".prefab.txt")) return k.Substring(0, k.Length - 11);
			string ext = Path.GetExtension(k);
			return Known.Contains(ext) ? k.Substring(0, k.Length - ext.Length) : k;
		}

		internal static bool Matches(string fileKey, string askedKey)
		{
			return fileKey == askedKey || fileKey.EndsWith("/" + askedKey) || askedKey.EndsWith("/" + fileKey);
		}

		internal static bool Fits(Type want, Type have) { return want == null || want.IsAssignableFrom(have); }

		internal static Object Make(string fileName, Func<byte[]> read, Type want)
		{
			string lower = fileName.ToLowerInvariant();
			string name = Path.GetFileName(Key(fileName));
			name = Path.GetFileName(fileName).Substring(0, name.Length);
			if (lower.EndsWith(".prefab.txt"))
			{
				GameObject view = ViewReader.Read(Encoding.UTF8.GetString(read()), name);
				if (Fits(want, typeof(GameObject))) return view;
				return typeof(Component).IsAssignableFrom(want) ? view.GetComponent(want) : null;
			}
			if (lower.EndsWith(".controller") && Fits(want, typeof(RuntimeAnimatorController))) return RuntimeAnimatorController.Read(name, Encoding.UTF8.GetString(read()));
			if (TextExt.Contains(Path.GetExtension(lower)) && Fits(want, typeof(TextAsset))) return new TextAsset(name, read());
			Type t = want;
			if (t == null || t == typeof(Object) || t.IsAbstract)
			{
				string ext = Path.GetExtension(lower);
				string typeName = new[] { ".png", ".jpg", ".jpeg", ".tga", ".psd", ".bmp" }.Contains(ext) ? "Texture2D" : new[] { ".wav", ".mp3", ".ogg" }.Contains(ext) ? "AudioClip" : ext == ".mat" ? "Material" : ext == ".shader" ? "Shader" : TextExt.Contains(ext) ? "TextAsset" : null;
				Type found = typeName == null ? null : ViewReader.FindType("UnityEngine." + typeName);
				if (found == null || !Fits(want, found)) return null;
				t = found;
			}
			if (t == typeof(TextAsset)) return new TextAsset(name, read());
			if (!typeof(Object).IsAssignableFrom(t) || typeof(Component).IsAssignableFrom(t) || t == typeof(GameObject)) return null;
			return Placeholder(t, name);
		}

		internal static Object Placeholder(Type t, string name)
		{
			Object o;
			ConstructorInfo c0 = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			ConstructorInfo c2 = t.GetConstructor(new[] { typeof(int), typeof(int) });
			if (c0 != null) o = (Object)c0.Invoke(null);
			else if (c2 != null) o = (Object)c2.Invoke(new object[] { 2, 2 });
			else o = ((Object)RuntimeHelpers.GetUninitializedObject(t)).InitUninitialized();
			o.name = name;
			return o;
		}
	}

	public static class Resources
	{
		static readonly Dictionary<(string, Type), Object> s_cache = new Dictionary<(string, Type), Object>();

		static string s_listedRoot;
		static List<(string dir, string rel)> s_files;

		static List<(string dir, string rel)> Files(bool rescan = false)
		{
			string root = EngineHost.AssetsPath;
			if (s_files != null && s_listedRoot == root && !rescan) return s_files;
			s_listedRoot = root;
			s_files = new List<(string, string)>();
			if (Directory.Exists(root))
				foreach (string dir in Directory.GetDirectories(root, "Resources", SearchOption.AllDirectories))
					foreach (string f in Directory.GetFiles(dir, "*", SearchOption.AllDirectories))
						if (!f.EndsWith(".meta")) s_files.Add((dir, Path.GetRelativePath(dir, f).Replace('\\', '/')));
			return s_files;
		}

		static Object LoadFile((string dir, string rel) file, Type want)
		{
			string full = Path.Combine(file.dir, file.rel);
			if (s_cache.TryGetValue((full, want), out Object o) && o) return o;
			o = AssetFiles.Make(file.rel, () => File.ReadAllBytes(full), want);
			if (o) s_cache[(full, want)] = o;
			return o;
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type systemTypeInstance)
		{
			string key = AssetFiles.Key(path);
			foreach (bool rescan in new[] { false, true })
				foreach ((string dir, string rel) f in Files(rescan))
				{
					if (AssetFiles.Key(f.rel) != key) continue;
					Object o = LoadFile(f, systemTypeInstance);
					if (o) return o;
				}
			return null;
		}

		public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }
		public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path, typeof(T)).Cast<T>().ToArray(); }
		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			string dir = path.Trim('/').ToLowerInvariant();
			return Files(true).Where(f => dir.Length == 0 || f.rel.ToLowerInvariant().StartsWith(dir + "/") || AssetFiles.Key(f.rel) == AssetFiles.Key(dir))
				.Select(f => LoadFile(f, systemTypeInstance)).Where(o => o).ToArray();
		}

		public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, typeof(Object)); }
		public static ResourceRequest LoadAsync<T>(string path) where T : Object { return LoadAsync(path, typeof(T)); }
		/// <summary>
		/// Loads synchronously and marks the request finished before it returns, whereas Unity
		/// loads in the background and completes over later frames.
		/// </summary>
		public static ResourceRequest LoadAsync(string path, Type type)
		{
			ResourceRequest r = new ResourceRequest { asset = Load(path, type) };
			r.Finish();
			return r;
		}

		/// <summary>
		/// Frees nothing and completes at once.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { AsyncOperation op = new AsyncOperation(); op.Finish(); return op; }
		/// <summary>
		/// Has an empty body, so nothing is released, unlike Unity, which unloads the asset's
		/// memory.
		/// </summary>
		public static void UnloadAsset(Object assetToUnload) { }
	}

	public sealed class AssetBundle : Object
	{
		readonly Dictionary<string, byte[]> _files = new Dictionary<string, byte[]>();
		readonly List<Object> _loaded = new List<Object>();
		static readonly List<AssetBundle> s_open = new List<AssetBundle>();

		AssetBundle() { }

		internal static AssetBundle Open(byte[] data, string name)
		{
			try
			{
				AssetBundle b = new AssetBundle { name = name };
				using (ZipArchive zip = new ZipArchive(new MemoryStream(data), ZipArchiveMode.Read))
					foreach (ZipArchiveEntry e in zip.Entries)
					{
						if (e.FullName.EndsWith("/")) continue;
						using (MemoryStream m = new MemoryStream()) { using (Stream s = e.Open()) s.CopyTo(m); b._files[e.FullName.Replace('\\', '/')] = m.ToArray(); }
					}
				s_open.Add(b);
				return b;
			}
			catch (InvalidDataException)
			{
				Application.Log("Failed to read data for the AssetBundle '" + name + "'.", "", LogType.Error);
				return null;
			}
		}

		public static AssetBundle LoadFromFile(string path) { return File.Exists(path) ? Open(File.ReadAllBytes(path), Path.GetFileName(path)) : null; }
		/// <summary>
		/// The crc is ignored here, whereas Unity rejects a bundle whose CRC does not match; the
		/// offset is also ignored, so reading always starts at byte 0, unlike Unity.
		/// </summary>
		public static AssetBundle LoadFromFile(string path, uint crc) { return LoadFromFile(path); }
		public static AssetBundle LoadFromFile(string path, uint crc, ulong offset) { return LoadFromFile(path); }
		/// <summary>
		/// Opens the bundle synchronously, so the request is already done when returned.
		/// </summary>
		public static AssetBundleCreateRequest LoadFromFileAsync(string path) { return Request(LoadFromFile(path)); }
		public static AssetBundle LoadFromMemory(byte[] binary) { return Open(binary, ""); }
		public static AssetBundle LoadFromMemory(byte[] binary, uint crc) { return Open(binary, ""); }
		public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary) { return Request(Open(binary, "")); }
		public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary, uint crc) { return Request(Open(binary, "")); }
		public static AssetBundleCreateRequest CreateFromMemory(byte[] binary) { return Request(Open(binary, "")); }
		public static AssetBundle CreateFromMemoryImmediate(byte[] binary) { return Open(binary, ""); }
		static AssetBundleCreateRequest Request(AssetBundle b) { AssetBundleCreateRequest r = new AssetBundleCreateRequest { assetBundle = b }; r.Finish(); return r; }
		public static AssetBundle[] GetAllLoadedAssetBundles() { return s_open.ToArray(); }

		IEnumerable<string> Find(string asked)
		{
			string key = AssetFiles.Key(asked);
			return _files.Keys.Where(f => AssetFiles.Matches(AssetFiles.Key(f), key));
		}

		public bool Contains(string name) { return Find(name).Any(); }
		public string[] GetAllAssetNames() { return _files.Keys.Select(k => k.ToLowerInvariant()).ToArray(); }
		/// <summary>
		/// Always gives an empty array, even for a bundle holding .unity files, whereas Unity lists
		/// the scene paths of a streamed-scene bundle.
		/// </summary>
		public string[] GetAllScenePaths() { return new string[0]; }

		Object Make(string file, Type type)
		{
			Object o = AssetFiles.Make(file, () => _files[file], type);
			if (o) _loaded.Add(o);
			return o;
		}

		/// <summary>
		/// Takes the first stored file that makes an object, in dictionary order, rather than an
		/// asset the bundle marks as main.
		/// </summary>
		public Object mainAsset { get { return _files.Keys.Select(f => Make(f, null)).FirstOrDefault(o => o); } }
		public Object LoadAsset(string name) { return LoadAsset(name, typeof(Object)); }
		public T LoadAsset<T>(string name) where T : Object { return (T)LoadAsset(name, typeof(T)); }
		public Object LoadAsset(string name, Type type) { return Find(name).Select(f => Make(f, type)).FirstOrDefault(o => o); }
		public Object Load(string name) { return LoadAsset(name); }
		public Object Load(string name, Type type) { return LoadAsset(name, type); }
		public AssetBundleRequest LoadAssetAsync(string name) { return LoadAssetAsync(name, typeof(Object)); }
		public AssetBundleRequest LoadAssetAsync<T>(string name) { return LoadAssetAsync(name, typeof(T)); }
		public AssetBundleRequest LoadAssetAsync(string name, Type type)
		{
			Object o = LoadAsset(name, type);
			AssetBundleRequest r = new AssetBundleRequest { asset = o, allAssets = o ? new[] { o } : new Object[0] };
			r.Finish();
			return r;
		}
		public Object[] LoadAllAssets() { return LoadAllAssets(typeof(Object)); }
		public T[] LoadAllAssets<T>() where T : Object { return LoadAllAssets(typeof(T)).Cast<T>().ToArray(); }
		public Object[] LoadAllAssets(Type type) { return _files.Keys.Select(f => Make(f, type)).Where(o => o).ToArray(); }
		public AssetBundleRequest LoadAllAssetsAsync() { AssetBundleRequest r = new AssetBundleRequest { allAssets = LoadAllAssets() }; r.asset = r.allAssets.FirstOrDefault(); r.Finish(); return r; }

		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects) foreach (Object o in _loaded) if (o) o.DestroyNow();
			_loaded.Clear();
			_files.Clear();
			s_open.Remove(this);
			_destroyed = true;
		}
	}
}

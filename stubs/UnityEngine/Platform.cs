// Stand-in for the Unity engine's platform services: PlayerPrefs (a JSON file under persistentDataPath), JsonUtility, Ping (a real ICMP echo), AndroidJava* (no JVM here: calls do nothing), Social, and the scene-only components LensFlare and Terrain.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, string> s_values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (s_values != null) return s_values;
				// A missing or unreadable PlayerPrefs.json is silently treated as an empty store.
				try { s_values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : null; }
				catch (Exception) { s_values = null; }
				return s_values ?? (s_values = new Dictionary<string, string>());
			}
		}

		/// <summary>
		/// Every Set writes the whole file to disk at once, whereas Unity keeps changes in memory
		/// until Save or quit.
		/// </summary>
		static void Set(string key, string value) { Values[key] = value; Save(); }
		static bool TryGet(string key, char kind, out string value)
		{
			string v;
			value = null;
			// Values are stored with a type prefix such as "i:", "f:" or "s:". Reading a key with
			// a getter of another type gives the default value, as in Unity.
			if (key == null || !Values.TryGetValue(key, out v) || v.Length < 2 || v[0] != kind) return false;
			value = v.Substring(2);
			return true;
		}

		public static void SetInt(string key, int value) { Set(key, "i:" + value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, "f:" + value.ToString("R", CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, "s:" + (value ?? "")); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { string v; return TryGet(key, 'i', out v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { string v; return TryGet(key, 'f', out v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { string v; return TryGet(key, 's', out v) ? v : defaultValue; }
		public static bool HasKey(string key) { return key != null && Values.ContainsKey(key); }
		public static void DeleteKey(string key) { if (key != null && Values.Remove(key)) Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }
		public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Values)); }
	}

	public static class JsonUtility
	{
		static IEnumerable<FieldInfo> Fields(Type t)
		{
			for (Type b = t; b != null && b != typeof(object); b = b.BaseType)
				foreach (FieldInfo f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.Name.Contains("<"))
						yield return f;
		}

		/// <summary>
		/// In this stub any type in the UnityEngine namespace counts as serializable, not just the
		/// set Unity supports.
		/// </summary>
		static bool Serializable(Type t) { return t.IsDefined(typeof(SerializableAttribute), false) || t.Namespace == "UnityEngine"; }

		static JsonNode ToNode(object v, Type t)
		{
			if (v == null) return t == typeof(string) ? JsonValue.Create("") : null;
			if (t.IsEnum) return JsonValue.Create(Convert.ToInt64(v));
			if (v is string s) return JsonValue.Create(s);
			if (v is bool b) return JsonValue.Create(b);
			if (t.IsPrimitive) return JsonValue.Create(Convert.ToDouble(v, CultureInfo.InvariantCulture));
			if (v is IList list)
			{
				Type et = t.IsArray ? t.GetElementType() : t.IsGenericType ? t.GetGenericArguments()[0] : typeof(object);
				JsonArray a = new JsonArray();
				foreach (object e in list) a.Add(ToNode(e, et));
				return a;
			}
			if (v is Object uo) { JsonObject r = new JsonObject(); r["instanceID"] = uo.GetInstanceID(); return r; }
			JsonObject o = new JsonObject();
			foreach (FieldInfo f in Fields(t))
				if (f.FieldType.IsPrimitive || f.FieldType.IsEnum || f.FieldType == typeof(string) || typeof(IList).IsAssignableFrom(f.FieldType) || typeof(Object).IsAssignableFrom(f.FieldType) || Serializable(f.FieldType))
					o[f.Name] = ToNode(f.GetValue(v), f.FieldType);
			return o;
		}

		static object FromNode(JsonNode n, Type t, object existing)
		{
			if (n == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
			if (t == typeof(string)) return n is JsonValue ? n.ToString() : n.ToJsonString();
			if (t.IsEnum) return Enum.ToObject(t, n.GetValue<long>());
			if (t == typeof(bool)) return n.GetValue<bool>();
			if (t.IsPrimitive) return Convert.ChangeType(n.GetValue<double>(), t, CultureInfo.InvariantCulture);
			// A field holding a Unity object is never replaced from JSON; the existing reference
			// is kept.
			if (typeof(Object).IsAssignableFrom(t)) return existing;
			if (n is JsonArray a)
			{
				Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
				IList list = t.IsArray ? Array.CreateInstance(et, a.Count) : (IList)Activator.CreateInstance(t);
				for (int i = 0; i < a.Count; i++)
				{
					object e = FromNode(a[i], et, null);
					if (t.IsArray) list[i] = e; else list.Add(e);
				}
				return list;
			}
			object o = existing ?? Activator.CreateInstance(t, true);
			if (n is JsonObject jo)
				foreach (FieldInfo f in Fields(t))
				{
					JsonNode fn;
					if (jo.TryGetPropertyValue(f.Name, out fn)) f.SetValue(o, FromNode(fn, f.FieldType, f.GetValue(o)));
				}
			return o;
		}

		public static string ToJson(object obj) { return ToJson(obj, false); }
		public static string ToJson(object obj, bool prettyPrint)
		{
			if (obj == null) return "";
			JsonNode n = ToNode(obj, obj.GetType());
			return n == null ? "{}" : n.ToJsonString(new JsonSerializerOptions { WriteIndented = prettyPrint });
		}
		public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }
		public static object FromJson(string json, Type type)
		{
			if (string.IsNullOrEmpty(json)) return null;
			if (type.IsPrimitive || type == typeof(string) || type.IsArray) throw new ArgumentException("JSON must represent an object type.");
			return FromNode(JsonNode.Parse(json), type, null);
		}
		public static void FromJsonOverwrite(string json, object objectToOverwrite) { FromNode(JsonNode.Parse(json), objectToOverwrite.GetType(), objectToOverwrite); }
	}

	public sealed class Ping
	{
		volatile bool _done;
		volatile int _time = -1;

		public Ping(string address)
		{
			ip = address;
			Task.Run(async () =>
			{
				try
				{
					// The stub sends a real echo with a 3000 ms timeout. On failure or error, time
					// stays -1 while isDone still turns true.
					using (System.Net.NetworkInformation.Ping p = new System.Net.NetworkInformation.Ping())
					{
						System.Net.NetworkInformation.PingReply r = await p.SendPingAsync(address, 3000);
						if (r.Status == System.Net.NetworkInformation.IPStatus.Success) _time = (int)r.RoundtripTime;
					}
				}
				catch (Exception) { }
				_done = true;
			});
		}

		public string ip { get; private set; }
		public bool isDone { get { return _done; } }
		public int time { get { return _time; } }
		/// <summary>
		/// DestroyPing does nothing in this stub; the background request runs to completion anyway.
		/// </summary>
		public void DestroyPing() { }
	}

	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { }
		public void Call(string methodName, params object[] args) { }
		public T Call<T>(string methodName, params object[] args) { return default(T); }
		public void CallStatic(string methodName, params object[] args) { }
		public T CallStatic<T>(string methodName, params object[] args) { return default(T); }
		public T Get<T>(string fieldName) { return default(T); }
		public void Set<T>(string fieldName, T val) { }
		public T GetStatic<T>(string fieldName) { return default(T); }
		public void SetStatic<T>(string fieldName, T val) { }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	public static class Social
	{
		sealed class LocalUser : ILocalUser
		{
			public string userName { get { return ""; } }
			public string id { get { return ""; } }
			public bool authenticated { get { return false; } }
			public void Authenticate(Action<bool> callback) { if (callback != null) callback(false); }
			public void Authenticate(Action<bool, string> callback) { if (callback != null) callback(false, "No social platform"); }
		}

		sealed class Local : ISocialPlatform
		{
			readonly LocalUser _user = new LocalUser();
			public ILocalUser localUser { get { return _user; } }
		}

		public static ISocialPlatform Active { get; set; } = new Local();
		public static ILocalUser localUser { get { return Active.localUser; } }
	}
	public sealed class LensFlare : Behaviour
	{
		public float brightness { get; set; } = 1f;
		public Color color { get; set; } = Color.white;
		public float fadeSpeed { get; set; } = 3f;
	}

	public sealed class Terrain : Behaviour
	{
		public static Terrain activeTerrain { get { return FindObjectOfType<Terrain>(); } }
		public static Terrain[] activeTerrains { get { return FindObjectsOfType<Terrain>(); } }
		/// <summary>
		/// worldPosition is ignored, and every point gets the terrain's own y, where Unity samples
		/// the heightmap.
		/// </summary>
		public float SampleHeight(Vector3 worldPosition) { return transform.position.y; }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		string userName { get; }
		string id { get; }
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
		void Authenticate(Action<bool, string> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
	}
}

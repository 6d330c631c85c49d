// Stand-in for the Unity engine's UnityEngine.Application as the Android player the game is built for: real folders for the data paths, language/reachability of this machine, log callbacks, Quit (EngineHost.QuitRequested).
using System;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }
	public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }
	public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }
	public enum SystemLanguage { Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown, Hungarian = 18 }

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		public static event LogCallback logMessageReceived;
		public static event LogCallback logMessageReceivedThreaded;
		public static event Action quitting;

		// Every log line (Debug.Log*, uncaught exceptions in messages/coroutines) comes through here.
		internal static void Log(string condition, string stackTrace, LogType type)
		{
			EngineHost.Log?.Invoke("[" + type + "] " + condition);
			logMessageReceivedThreaded?.Invoke(condition, stackTrace, type);
			logMessageReceived?.Invoke(condition, stackTrace, type);
		}

		static string Folder(string path) { Directory.CreateDirectory(path); return path.Replace('\\', '/'); }

		public static string persistentDataPath { get { return Folder(Environment.GetEnvironmentVariable("GAME_PERSISTENT_PATH") is string p && p.Length > 0 ? p : Path.Combine(Path.GetTempPath(), "game-persistent")); } }
		public static string temporaryCachePath { get { return Folder(Path.Combine(Path.GetTempPath(), "game-cache")); } }
		public static string streamingAssetsPath { get { return Path.Combine(EngineHost.AssetsPath, "StreamingAssets").Replace('\\', '/'); } }
		public static string dataPath { get { return EngineHost.AssetsPath.Replace('\\', '/'); } }

		/// <summary>
		/// Always reports Android, yet isMobilePlatform below stays false, whereas Unity returns
		/// true for isMobilePlatform on Android.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isEditor { get { return false; } }
		public static bool isMobilePlatform { get { return false; } }
		public static bool isPlaying { get { return true; } }
		/// <summary>
		/// Fixed at true, whereas Unity reports whether the player window has focus.
		/// </summary>
		public static bool isFocused { get { return true; } }
		public static string version { get; set; } = "1.0";
		public static string identifier { get; set; } = "";
		public static string productName { get; set; } = "";
		public static string unityVersion { get { return "5.6.0f3"; } }
		public static int targetFrameRate { get; set; } = -1;
		public static bool runInBackground { get; set; }
		public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.BelowNormal;
		/// <summary>
		/// This is a stored value that code can set, and it starts at local network; Unity's
		/// property is read-only and reflects the device's real connection.
		/// </summary>
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

		public static SystemLanguage systemLanguage
		{
			// Only the languages listed here are recognised; any other culture, such as Polish,
			// gives English, whereas Unity reports that language or Unknown.
			get
			{
				CultureInfo c = CultureInfo.CurrentUICulture;
				switch (c.TwoLetterISOLanguageName)
				{
					case "ko": return SystemLanguage.Korean;
					case "ja": return SystemLanguage.Japanese;
					case "zh": return c.Name.Contains("Hant") || c.Name.EndsWith("TW") || c.Name.EndsWith("HK") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
					case "fr": return SystemLanguage.French;
					case "de": return SystemLanguage.German;
					case "es": return SystemLanguage.Spanish;
					case "it": return SystemLanguage.Italian;
					case "pt": return SystemLanguage.Portuguese;
					case "ru": return SystemLanguage.Russian;
					case "th": return SystemLanguage.Thai;
					case "tr": return SystemLanguage.Turkish;
					case "vi": return SystemLanguage.Vietnamese;
					case "id": return SystemLanguage.Indonesian;
					case "sv": return SystemLanguage.Swedish;
					default: return SystemLanguage.English;
				}
			}
		}

		public static void Quit()
		{
			if (EngineHost.QuitRequested) return;
			EngineHost.QuitRequested = true;
			quitting?.Invoke();
		}
		/// <summary>
		/// Only writes a log line and opens nothing, whereas Unity opens the address in the system
		/// browser.
		/// </summary>
		public static void OpenURL(string url) { Log("OpenURL " + url, "", LogType.Log); }
	}
}

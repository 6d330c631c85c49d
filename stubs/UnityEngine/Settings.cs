// Stand-in for the Unity engine's device and settings statics (Screen, Resolution, QualitySettings, RenderSettings, SystemInfo, Caching, LightmapSettings): stored values, a 1280x720 screen by default.
using System;

namespace UnityEngine
{
	public struct Resolution
	{
		public int width { get; set; }
		public int height { get; set; }
		public int refreshRate { get; set; }
		public override string ToString() { return string.Format("{0} x {1} @ {2}Hz", width, height, refreshRate); }
	}

	public sealed class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		static int s_width = 1280, s_height = 720;

		public static int width { get { return s_width; } }
		public static int height { get { return s_height; } }
		public static float dpi { get; set; } = 96f;
		public static bool fullScreen { get; set; } = true;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
		public static Resolution currentResolution { get { Resolution r = new Resolution(); r.width = s_width; r.height = s_height; r.refreshRate = 60; return r; } }
		/// <summary>
		/// Unlike Unity, which lists every mode the display supports, this stub returns only the
		/// current size at a fixed 60 Hz.
		/// </summary>
		public static Resolution[] resolutions { get { return new[] { currentResolution }; } }
		public static Rect safeArea { get { return new Rect(0f, 0f, s_width, s_height); } }

		public static void SetResolution(int width, int height, bool fullscreen) { SetResolution(width, height, fullscreen, 0); }
		/// <summary>
		/// preferredRefreshRate is ignored in this stub, so currentResolution keeps reporting 60 Hz
		/// whatever is asked for.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate)
		{
			if (width > 0) s_width = width;
			if (height > 0) s_height = height;
			fullScreen = fullscreen;
		}
	}

	public static class QualitySettings
	{
		static int s_level = 3;
		static readonly string[] s_names = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };

		public static string[] names { get { return (string[])s_names.Clone(); } }
		public static int GetQualityLevel() { return s_level; }
		public static void SetQualityLevel(int index) { SetQualityLevel(index, true); }
		/// <summary>
		/// applyExpensiveChanges is ignored in this stub.
		/// </summary>
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { s_level = Mathf.Clamp(index, 0, s_names.Length - 1); }
		public static void IncreaseLevel() { SetQualityLevel(s_level + 1); }
		public static void DecreaseLevel() { SetQualityLevel(s_level - 1); }
		public static int vSyncCount { get; set; } = 1;
		public static int maxQueuedFrames { get; set; } = 2;
		public static int antiAliasing { get; set; }
		public static int pixelLightCount { get; set; } = 1;
		public static float shadowDistance { get; set; } = 40f;
		public static float lodBias { get; set; } = 1f;
		public static int masterTextureLimit { get; set; }
	}

	public static class RenderSettings
	{
		public static bool fog { get; set; }
		public static FogMode fogMode { get; set; } = FogMode.ExponentialSquared;
		public static Color fogColor { get; set; } = new Color(0.5f, 0.5f, 0.5f, 1f);
		public static float fogDensity { get; set; } = 0.01f;
		public static float fogStartDistance { get; set; }
		public static float fogEndDistance { get; set; } = 300f;
		public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);
		public static float ambientIntensity { get; set; } = 1f;
		public static Material skybox { get; set; }
	}

	public static class SystemInfo
	{
		public static bool supportsImageEffects { get { return true; } }
		public static bool supportsRenderTextures { get { return true; } }
		public static float batteryLevel { get { return -1f; } }
		public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }
		public static int graphicsMemorySize { get { return 0; } }
		public static int processorCount { get { return Environment.ProcessorCount; } }
		public static string deviceUniqueIdentifier { get { return Environment.GetEnvironmentVariable("GAME_DEVICE_ID") is string id && id.Length > 0 ? id : Environment.MachineName; } }
		public static string deviceModel { get { return Environment.OSVersion.Platform.ToString(); } }
		public static string deviceName { get { return Environment.MachineName; } }
		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
		public static string graphicsDeviceName { get { return "Null Device"; } }
		public static bool SupportsRenderTextureFormat(RenderTextureFormat format) { return true; }
	}

	public static class Caching
	{
		public static bool ready { get { return true; } }
		public static long maximumAvailableDiskSpace { get; set; } = long.MaxValue;
		/// <summary>
		/// Nothing is ever cached in this stub: the version lookups and MarkAsUsed always return
		/// false.
		/// </summary>
		public static bool IsVersionCached(string url, int version) { return false; }
		public static bool MarkAsUsed(string url, int version) { return false; }
		public static bool IsVersionCached(string url, Hash128 hash) { return false; }
		public static bool MarkAsUsed(string url, Hash128 hash) { return false; }
		public static bool ClearCache() { return true; }
		public static bool CleanCache() { return true; }
	}

	public sealed class LightProbes : Object { }

	public static class LightmapSettings
	{
		public static LightProbes lightProbes { get; set; }
	}
}

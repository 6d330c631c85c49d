// Stand-in for the Tapjoy Unity plugin (TapjoyUnity, .Internal, .Internal.UnityCompat): no Tapjoy service here, so it never connects and tracking calls go nowhere.
using System;

namespace TapjoyUnity
{
	public static class Tapjoy
	{
		/// <summary>
		/// The Tapjoy plugin reports true here once its connect call has succeeded, but this stub
		/// always gives false, so any check on it always sees the not-connected state.
		/// </summary>
		public static bool IsConnected { get { return false; } }
		public static void TrackEvent(string category, string name, string parameter1) { }
		public static void TrackEvent(string category, string name, string parameter1, string parameter2, long value) { }
		public static void TrackEvent(string category, string name, string parameter1, string parameter2, string value1Name, long value1, string value2Name, long value2, string value3Name, long value3) { }
		public static void TrackPurchase(string productId, string currencyCode, double productPrice, string campaignId = null) { }
	}

	public abstract class TapjoyRuntimeCallbacks
	{
		public virtual string GetFyberUserId() { return null; }
	}
}

namespace TapjoyUnity.Internal
{
	public static class ApiBindingAndroid
	{
		public static void Install() { }
	}
}

namespace TapjoyUnity.Internal.UnityCompat
{
	public struct SceneCompat
	{
		public readonly object scene;
		public readonly bool isValid;
		public readonly int buildIndex;
		public readonly string name;
		public readonly string path;

		public SceneCompat(object scene, bool isValid, int buildIndex, string name, string path)
		{
			this.scene = scene;
			this.isValid = isValid;
			this.buildIndex = buildIndex;
			this.name = name;
			this.path = path;
		}
	}

	public static class UnityDependency
	{
		public static Func<int> sceneCount;
		public static Func<SceneCompat> GetActiveScene;
		public static Func<int, SceneCompat> GetSceneAt;
		public static Func<object, string> ToJson;

		public static void OnActiveSceneChanged(SceneCompat oldScene, SceneCompat newScene) { }
		public static void OnSceneLoaded(SceneCompat scene, int mode) { }
		public static void OnSceneUnloaded(SceneCompat scene) { }
	}
}

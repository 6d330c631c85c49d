// Stand-in for the Facebook SDK for Unity (Facebook.Unity): sign-in is not available here, so every call answers through its callback as not logged in.
using System;
using System.Collections.Generic;
using PluginStandIns;
using UnityEngine;

namespace Facebook.Unity
{
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);
	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public enum HttpMethod { GET, POST, DELETE }

	public interface IResult
	{
		string Error { get; }
		IDictionary<string, object> ResultDictionary { get; }
		string RawResult { get; }
		bool Cancelled { get; }
	}
	public interface ILoginResult : IResult { AccessToken AccessToken { get; } }
	public interface IGraphResult : IResult { }
	public interface IAppRequestResult : IResult { string RequestID { get; } IEnumerable<string> To { get; } }
	public interface IPayResult : IResult { }

	internal sealed class NotLoggedInResult : ILoginResult, IGraphResult, IAppRequestResult, IPayResult
	{
		public string Error { get { return "Facebook is not available: not logged in"; } }
		public IDictionary<string, object> ResultDictionary { get { return null; } }
		public string RawResult { get { return null; } }
		public bool Cancelled { get { return false; } }
		public AccessToken AccessToken { get { return null; } }
		public string RequestID { get { return null; } }
		public IEnumerable<string> To { get { return null; } }
	}

	public class AccessToken
	{
		public static AccessToken CurrentAccessToken { get; internal set; }
		public string TokenString { get; private set; }
		public string UserId { get; private set; }
		public DateTime ExpirationTime { get; private set; }
		public IEnumerable<string> Permissions { get; private set; }
	}

	public static class FB
	{
		public static bool IsInitialized { get; private set; }
		public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

		static void Answer<T>(FacebookDelegate<T> callback) where T : class, IResult
		{
			if (callback != null) PluginCallbacks.Post(() => callback(new NotLoggedInResult() as T));
		}

		/// <summary>
		/// Init only sets IsInitialized and passes onInitComplete to PluginCallbacks.Post;
		/// onHideUnity and authResponse are ignored, whereas the real SDK sets up the platform
		/// first.
		/// </summary>
		public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
		{
			IsInitialized = true;
			if (onInitComplete != null) PluginCallbacks.Post(() => onInitComplete());
		}

		/// <summary>
		/// App activation, app events and purchases are dropped here; the real SDK reports them to
		/// Facebook.
		/// </summary>
		public static void ActivateApp() { }
		public static void LogOut() { AccessToken.CurrentAccessToken = null; }
		/// <summary>
		/// No sign-in dialog and no Graph request: every callback gets one result with an Error
		/// text, a null AccessToken and null data.
		/// </summary>
		public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null) { Answer(callback); }
		public static void LogInWithPublishPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null) { Answer(callback); }
		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null) { Answer(callback); }
		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, WWWForm formData) { Answer(callback); }
		public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null, IEnumerable<string> excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null) { Answer(callback); }
		public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null) { }
		public static void LogPurchase(float logPurchase, string currency = null, Dictionary<string, object> parameters = null) { }

		public static class Canvas
		{
			public static void Pay(string product, string action = "purchaseitem", int quantity = 1, int? quantityMin = null, int? quantityMax = null, string requestId = null, string pricepointId = null, string testCurrency = null, FacebookDelegate<IPayResult> callback = null) { Answer(callback); }
		}
	}
}

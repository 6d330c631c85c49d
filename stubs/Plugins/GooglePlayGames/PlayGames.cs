// Stand-in for the Google Play Games plugin (GooglePlayGames, .BasicApi, .Native, Com.Google.Android.Gms): no Play Games service here, so the platform stays signed out.
using System;

namespace GooglePlayGames
{
	public interface TokenClient
	{
		string GetEmail();
		string GetAccessToken();
		string GetIdToken();
		void FetchTokens(Action<int> callback);
	}

	public class PlayGamesPlatform
	{
		static PlayGamesPlatform _instance;

		public static bool DebugLogEnabled { get; set; }
		public static PlayGamesPlatform Instance { get { return _instance ?? (_instance = new PlayGamesPlatform()); } }

		/// <summary>
		/// The configuration is ignored here; the plugin builds its client from it.
		/// </summary>
		public static void InitializeInstance(BasicApi.PlayGamesClientConfiguration configuration) { _instance = new PlayGamesPlatform(); }
		public static PlayGamesPlatform Activate() { return Instance; }

		public bool IsAuthenticated() { return false; }
		/// <summary>
		/// Sign-in always fails in this stub: the callback gets false and IsAuthenticated stays
		/// false, where the plugin signs in through Play Games services.
		/// </summary>
		public void Authenticate(Action<bool> callback) { if (callback != null) PluginStandIns.PluginCallbacks.Post(() => callback(false)); }
		public string GetUserDisplayName() { return string.Empty; }
		public string GetUserId() { return string.Empty; }
		public string GetIdToken() { return string.Empty; }
		public string GetServerAuthCode() { return null; }
		public void SignOut() { }
		/// <summary>
		/// The achievements and leaderboard screens never open here.
		/// </summary>
		public void ShowAchievementsUI() { }
		public void ShowLeaderboardUI() { }
	}
}

namespace GooglePlayGames.BasicApi
{
	public enum CommonStatusCodes
	{
		SuccessCached = -1, Success = 0, ServiceMissing = 1, ServiceVersionUpdateRequired = 2, ServiceDisabled = 3, SignInRequired = 4,
		InvalidAccount = 5, ResolutionRequired = 6, NetworkError = 7, InternalError = 8, ServiceInvalid = 9, DeveloperError = 10,
		LicenseCheckFailed = 11, Error = 13, Interrupted = 14, Timeout = 15, Canceled = 16, ApiNotConnected = 17, AuthApiInvalidCredentials = 3000,
		AuthApiAccessForbidden = 3001, AuthApiClientError = 3002, AuthApiServerError = 3003, AuthTokenError = 3004, AuthUrlResolution = 3005
	}

	public class PlayerStats
	{
		public bool Valid { get; set; }
		public int NumberOfPurchases { get; set; }
		public float AvgSessonLength { get; set; }
		public int DaysSinceLastPlayed { get; set; }
		public int NumberOfSessions { get; set; }
		public float SessPercentile { get; set; }
		public float SpendPercentile { get; set; }
		public float SpendProbability { get; set; }
		public float ChurnProbability { get; set; }
	}

	public struct PlayGamesClientConfiguration
	{
		public static readonly PlayGamesClientConfiguration DefaultConfiguration = new Builder().Build();

		public bool IsRequestingAuthCode { get; private set; }
		public bool IsForcingRefresh { get; private set; }
		public bool IsRequestingIdToken { get; private set; }
		public string AccountName { get; private set; }

		public class Builder
		{
			bool _authCode, _refresh, _idToken;
			string _account;

			public Builder RequestServerAuthCode(bool forceRefresh) { _authCode = true; _refresh = forceRefresh; return this; }
			public Builder RequestIdToken() { _idToken = true; return this; }
			public Builder SetAccountName(string accountName) { _account = accountName; return this; }
			public PlayGamesClientConfiguration Build()
			{
				return new PlayGamesClientConfiguration { IsRequestingAuthCode = _authCode, IsForcingRefresh = _refresh, IsRequestingIdToken = _idToken, AccountName = _account };
			}
		}
	}
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Invitation
	{
		public enum InvType { RealTime, TurnBased, Unknown }

		public InvType InvitationType { get; private set; }
		public string InvitationId { get; private set; }
		public int Variant { get; private set; }
	}
}

namespace GooglePlayGames.Native.PInvoke
{
	public class PlatformConfiguration
	{
	}
}

namespace Com.Google.Android.Gms.Common.Api
{
	public class Status
	{
		/// <summary>
		/// Always false in this stub, so every status reads as failed.
		/// </summary>
		public bool isSuccess() { return false; }
	}

	public class GoogleApiClient
	{
	}

	public class PendingResult<R>
	{
	}
}

namespace Com.Google.Android.Gms.Games.Stats
{
	public class Stats_LoadPlayerStatsResultObject
	{
		public Com.Google.Android.Gms.Common.Api.Status getStatus() { return new Com.Google.Android.Gms.Common.Api.Status(); }
		/// <summary>
		/// Returns a PlayerStats with every field at its default, so Valid is false.
		/// </summary>
		public GooglePlayGames.BasicApi.PlayerStats getPlayerStats() { return new GooglePlayGames.BasicApi.PlayerStats(); }
	}
}

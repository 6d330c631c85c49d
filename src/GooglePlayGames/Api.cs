using System;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using GooglePlayGames.Native;
using GooglePlayGames.Native.PInvoke;
using UnityEngine;

namespace GooglePlayGames
{
    /// <summary>
    /// Platform hooks the plugin uses to build its configuration and to reach native calls.
    /// </summary>
    internal interface IClientImpl
    {
        global::GooglePlayGames.Native.PInvoke.PlatformConfiguration CreatePlatformConfiguration(global::GooglePlayGames.BasicApi.PlayGamesClientConfiguration clientConfig);

        TokenClient CreateTokenClient(bool reset);

        /// <summary>
        /// The callback receives a status code alongside the stats, so the status should be checked
        /// before the stats are used.
        /// </summary>
        void GetPlayerStats(IntPtr apiClientPtr, Action<global::GooglePlayGames.BasicApi.CommonStatusCodes, global::GooglePlayGames.BasicApi.PlayerStats> callback);

        void SetGravityForPopups(IntPtr apiClient, global::GooglePlayGames.BasicApi.Gravity gravity);
    }

    /// <summary>
    /// Progress is a double; the callback gets a success flag.
    /// </summary>
    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}

namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// These values are the Android Gravity bit flags, so they can be combined with OR, for example
    /// TOP | CENTER_HORIZONTAL gives 0x31.
    /// </summary>
    public enum Gravity
    {
        TOP = 0x30,
        BOTTOM = 0x50,
        LEFT = 0x3,
        RIGHT = 0x5,
        CENTER_HORIZONTAL = 0x01
    }

    public delegate void InvitationReceivedDelegate(
        Invitation invitation, bool shouldAutoAccept);

    /// <summary>
    /// Whether or not a data source can be read from.
    /// </summary>
    public enum DataSource
    {
        /// <summary> Load from cache, but go to network if cache is stale.</summary>
        ReadCacheOrNetwork,
        /// <summary> Force a network request. </summary>
        ReadNetworkOnly}

    /// <summary>
    /// Definitions of LeaderboardCollection constants.
    /// </summary>
    public enum LeaderboardCollection
    {
        /// <summary>
        /// Explicit values start at 1 and must not be renumbered, because they are passed on to the
        /// platform.
        /// </summary>
        Public = 1,
        Social = 2,
    }

}

namespace Com.Google.Android.Gms.Common.Api
{
    /// <summary>
    /// A Java-side result; getStatus reports whether the call succeeded.
    /// </summary>
    public interface Result
    {
        Status getStatus();
    }

    /// <summary>
    /// R is restricted to Result, so every callback can read the status.
    /// </summary>
    public interface ResultCallback<R> where R : Result
    {
        void onResult(R arg_Result_1);
    }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    /** <summary> Interface representing Java com.google.android.gms.games.stats.Stats. </summary> */
    public interface Stats // extends Java.Lang.Object
    {
        /**
        <summary> 
        Abstract method corresponding to loadPlayerStats.
        </summary>
         */
        global::Com.Google.Android.Gms.Common.Api.PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats(global::Com.Google.Android.Gms.Common.Api.GoogleApiClient arg_GoogleApiClient_1, bool arg_bool_2);
    }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    /** <summary> Interface representing Java com.google.android.gms.games.stats.Stats.LoadPlayerStatsResult. </summary> */
    public interface Stats_LoadPlayerStatsResult : global::Com.Google.Android.Gms.Common.Api.Result // implements Java.Lang.Object
    {
        global::GooglePlayGames.BasicApi.PlayerStats getPlayerStats();
    }
}

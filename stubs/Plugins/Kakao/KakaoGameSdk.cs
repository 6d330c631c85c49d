// Stand-in for the Kakao game SDK's data types (Kakaogame.SDK, Kakaogame.SDK.Kakao): the profile and system values the game reads; no sign-in happens here.
using System.Globalization;

namespace Kakaogame.SDK
{
	public enum KGIdpCode { Guest, Kakao, Facebook, Google, GooglePlayGamesOfficial, GameCenter, Twitter, Naver, Line, Siwa }

	public static class KGSystem
	{
		/// <summary>
		/// Country and language come from the .NET current region and culture here, not from the
		/// SDK.
		/// </summary>
		public static string countryCode { get { return RegionInfo.CurrentRegion.TwoLetterISORegionName.ToLowerInvariant(); } }
		/// <summary>
		/// Always "android" in this stub, whatever the device; the SDK reports the platform it runs
		/// on.
		/// </summary>
		public static string osName { get { return "android"; } }
		public static string languageCode { get { return CultureInfo.CurrentCulture.TwoLetterISOLanguageName; } }
	}

	public class KGIdpProfile
	{
		public string idpCode { get; protected set; }
		public string idpUserId { get; protected set; }
		public string idpAccessToken { get; protected set; }
	}

	public class KGPlayer
	{
		public string playerId { get; protected set; }
		public bool isOnline { get; protected set; }
		public KGIdpProfile idpProfile { get; protected set; }
	}

	public class KGKakaoProfile : KGIdpProfile
	{
		public enum KaTalk_OSType { NONE, ANDROID, IOS }

		public string nickname { get; protected set; }
		public string thumbnailImageUrl { get; protected set; }
		public bool isRecommended { get; protected set; }
		public KaTalk_OSType kakaoTalkOS { get; protected set; }
		public int remainingInviteCount { get; protected set; }
		public int remainingGroupMessageCount { get; protected set; }
		public bool isAllowedMessage { get; protected set; }
		public bool isAppRegistered { get; protected set; }
		public long serviceUserId { get; protected set; }
		public string uuid { get; protected set; }
		public string ci { get; protected set; }
	}
}

namespace Kakaogame.SDK.Kakao
{
	public class KGKakaoInvitationEvent
	{
		public int eventId { get; protected set; }
		public long startTime { get; protected set; }
		public long finishTime { get; protected set; }
		public bool isEventCardEnabled { get; protected set; }
		public int maxHostRewardCount { get; protected set; }
		public int totalJoinerCount { get; protected set; }
		public string hostRewardCode { get; protected set; }
		public string invitationUrl { get; protected set; }
		public string joinRewardCode { get; protected set; }
	}

	public class KGKakaoInvitationJoiner
	{
		public string playerId { get; protected set; }
		public string nickname { get; protected set; }
		public long joinTime { get; protected set; }
	}
}

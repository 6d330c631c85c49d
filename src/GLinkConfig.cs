/// <summary>
/// All members are const, so their values are inlined where used. Edits take effect only after
/// rebuilding the code that reads them.
/// </summary>
internal static class GLinkConfig
{
    /// <summary>
    /// NeoId Consumer Key
    /// </summary>
    public const string NeoIdConsumerKey = "YOUR_NEOID_CONSUMER_KEY";

    /// <summary>
    /// 네이버 카페 Community Id
    /// </summary>
    public const int CommunityId = 0;

    /// <summary>
    /// 언어
    /// </summary>
    public const string Language = "";

    /// <summary>
    /// 네이버 Client Id
    /// </summary>
    public const string NaverLoginClientId = "YOUR_NAVER_LOGIN_CLIENT_ID";

    /// <summary>
    /// 네이버 Client Secret
    /// </summary>
    public const string NaverLoginClientSecret = "YOUR_NAVER_LOGIN_CLIENT_SECRET";

	/// <summary>
	/// 네이버 카페 Id
	/// </summary>
	public const int CafeId = 0;
}

/// <summary>
/// Reward video ad calls with empty bodies; the loaded check always returns false.
/// </summary>
public static class fcGoogleMobileAds
{
	public static void Init_RewardBasedVideoAd()
	{
	}

	public static void RequestRewardVideo(string ad_unit_id)
	{
	}

	public static bool IsLoaded_RewardVideo()
	{
		return false;
	}

	public static void ShowRewardVideo()
	{
	}
}

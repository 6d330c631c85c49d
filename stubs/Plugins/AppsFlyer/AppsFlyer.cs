// Stand-in for the AppsFlyer Unity plugin: no attribution service here, so events go nowhere.
using System.Collections.Generic;

public static class AppsFlyer
{
	public static class AFInAppEvents
	{
		public const string CONTENT_ID = "af_content_id";
		public const string CURRENCY = "af_currency";
		public const string REVENUE = "af_revenue";
		public const string PURCHASE = "af_purchase";
	}

	public static void setIsDebug(bool shouldEnable) { }
	public static void init(string devKey) { }
	public static void setAppID(string appleAppId) { }
	public static void loadConversionData(string callbackObject) { }
	public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues) { }
}

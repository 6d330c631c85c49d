/*
 * Forwards alarm, toast, icon badge and notification requests to static methods of Java plugin
 * classes through Unity's JNI bridge. Each method does nothing on any platform other than Android.
 * It opens its AndroidJavaClass in a using block, so the Java class reference is released after
 * the single call.
 */
using UnityEngine;

public class fcGCM
{
	const string CLASS_NAME_ALARM = "com.valrelio.unitygcmplugin.UnityAlarmRegister";
	const string CLASS_NAME_UTIL = "com.valrelio.unitygcmplugin.Util";

	public static void SetAlarm(int time, string title, string ticker, string text) {
		if (Application.platform == RuntimePlatform.Android) {
			using (AndroidJavaClass cls = new AndroidJavaClass (CLASS_NAME_ALARM)) {
				// The values are boxed in this order and must match the parameters of the Java
				// SetAlarm method.
				object[] param = new object[4] { time, title, ticker, text };
				cls.CallStatic ("SetAlarm", param);
			}
		}
	}

	public static void SetAlarm_Repeat(int time, int repeat_second, string title, string ticker, string text) {
		if (Application.platform == RuntimePlatform.Android) {
			using (AndroidJavaClass cls = new AndroidJavaClass(CLASS_NAME_ALARM)) {
				// The repeat interval comes second, between the start time and the three text
				// values.
				object[] param = new object[5] { time, repeat_second, title, ticker, text };
				cls.CallStatic("SetAlarm_Repeat", param);
			}
		}
	}

	public static void ClearAlarm() {
		if (Application.platform == RuntimePlatform.Android) {
			using (AndroidJavaClass cls = new AndroidJavaClass(CLASS_NAME_ALARM)) {
				// The Java method is named releaseAlarm and takes no arguments.
				cls.CallStatic("releaseAlarm");
			}
		}
	}

	public static void ShowToast(string message)
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass cls = new AndroidJavaClass(CLASS_NAME_UTIL))
			{
				cls.CallStatic("showToast", message);
			}
		}
	}

	public static void BadgeCount(int count)
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass cls = new AndroidJavaClass(CLASS_NAME_UTIL))
			{
				// Unity's player class exposes the current Android activity, which is passed to
				// the Java method ahead of the count.
				AndroidJavaClass objPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject objActivity = objPlayer.GetStatic<AndroidJavaObject>("currentActivity");
				object[] param = new object[2]{objActivity, count};
				cls.CallStatic("updateIconBadgeCount", param);
			}
		}
	}

	public static void ClearAllNotifications()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass cls = new AndroidJavaClass("com.valrelio.unitygcmplugin.UnityGCMNotificationManager"))
			{
				cls.CallStatic("clearAllNotifications");
			}
		}
	}
}

/*
 * Answers device and platform queries through Unity APIs and keeps a receiver object for
 * callbacks. Init finds or creates the named GameObject, keeps a newly created one across scene
 * loads, and attaches the receiver once; ShowSharing does nothing before that. Permission checks
 * always succeed, and the request callback receives that result synchronously. Brightness is only
 * a clamped value held in memory.
 */
using System;
using System.Globalization;
using UnityEngine;

public static class fcGetPhoneStatus
{
	public static readonly string[] Permission_Start = new string[] { "android.permission.WRITE_EXTERNAL_STORAGE" };

	public static float brightness = 1f;

	static float _screen_brightness = 1f;
	static fcPhoneStatusReceiver _receiver;

	public static fcPhoneStatusReceiver p_PhoneStatusReceiver
	{
		get { return _receiver; }
	}

	public static void Init(string receiver_name)
	{
		if (_receiver != null)
			return;

		GameObject go = GameObject.Find(receiver_name);
		if (go == null)
		{
			go = new GameObject(receiver_name);
			UnityEngine.Object.DontDestroyOnLoad(go);
		}

		_receiver = go.GetComponent<fcPhoneStatusReceiver>();
		if (_receiver == null)
			_receiver = go.AddComponent<fcPhoneStatusReceiver>();
	}

	public static void ClearCache()
	{
		string path = Application.temporaryCachePath;
		if (string.IsNullOrEmpty(path) || !System.IO.Directory.Exists(path))
			return;

		try
		{
			// Deletes only top-level files in the temporary cache and leaves subdirectories alone;
			// an IO error ends the loop and leaves the remaining files in place.
			foreach (string file in System.IO.Directory.GetFiles(path))
				System.IO.File.Delete(file);
		}
		catch (System.IO.IOException)
		{
		}
	}

	public static string GetLocalCountry()
	{
		try
		{
			// An ArgumentException while reading the current region gives an empty string.
			return RegionInfo.CurrentRegion.TwoLetterISORegionName.ToUpperInvariant();
		}
		catch (ArgumentException)
		{
			return string.Empty;
		}
	}

	public static long GetOSVersion()
	{
		return 0;
	}

	public static string GetVersion()
	{
		return Application.version;
	}

	public static string GetUUID()
	{
		return SystemInfo.deviceUniqueIdentifier;
	}

	public static bool CheckPermission(string[] permissions)
	{
		return true;
	}

	public static void RequestPermissions(Action<bool> callback, int request_code, string[] permissions)
	{
		if (callback != null)
			callback(CheckPermission(permissions));
	}

	public static float GetBrightness()
	{
		return _screen_brightness;
	}

	public static void SetBrightness(float value)
	{
		// Stored values are clamped to 0..1, so 1.4 becomes 1 and -0.2 becomes 0.
		_screen_brightness = Mathf.Clamp01(value);
	}

	public static void ShowSharing(string title, string content)
	{
		if (_receiver != null)
			_receiver.OnSharingResult(true);
	}
}

// Stand-in for the Google Play OBB downloader plugin: expansion files live in a folder under Application.persistentDataPath; there is no store to fetch them from.
using System.IO;
using UnityEngine;

public static class GooglePlayDownloader
{
	public static int obb_version = 1;

	public static string obb_package { get { return string.IsNullOrEmpty(Application.identifier) ? "com.standin.game" : Application.identifier; } }

	public static bool RunningOnAndroid() { return true; }

	public static string GetExpansionFilePath()
	{
		return Path.Combine(Application.persistentDataPath, "Android", "obb", obb_package).Replace('\\', '/');
	}

	public static string GetMainOBBPath(string expansionFilePath)
	{
		if (expansionFilePath == null) return null;
		string main = string.Format("{0}/main.{1}.{2}.obb", expansionFilePath, obb_version, obb_package);
		return File.Exists(main) ? main : null;
	}

	public static void FetchOBB() { Debug.LogWarning("GooglePlayDownloader: no store here to fetch the expansion file from"); }
}

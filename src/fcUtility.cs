/*
 * Forwards log messages to Unity's Debug.Log.
 */
using UnityEngine;

public static class fcUtility
{
	public static void Log(string message)
	{
		Debug.Log(message);
	}
}

/*
 * Wraps Unity's Debug logging; Log takes colour, background and size arguments but passes only the
 * message and context on.
 */
using UnityEngine;

public static class fcLog
{
	public static void Log(string message, Object context = null, string color = null, string background = null, int size = 0)
	{
		Debug.Log(message, context);
	}

	public static void LogWarning(string message)
	{
		Debug.LogWarning(message);
	}

	public static void LogError(string message)
	{
		Debug.LogError(message);
	}
}

/*
 * Passes error messages straight through to Unity's Debug.LogError.
 */
using UnityEngine;

public static class fcDebug
{
	public static void LogError(string message)
	{
		Debug.LogError(message);
	}
}

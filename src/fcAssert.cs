/*
 * Log reports a message through Unity's error log and does not stop execution.
 */
using UnityEngine;

public static class fcAssert
{
	public static void Log(string message)
	{
		Debug.LogError(message);
	}
}

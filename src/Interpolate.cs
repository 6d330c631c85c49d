/*
 * Computes a Catmull-Rom point from previous, start and end, with end also standing in as the
 * point after it. t = elapsedTime/duration gives start at 0 and end at 1.
 */
using UnityEngine;

public static class Interpolate
{
	public static Vector3 CatmullRom3(Vector3 previous, Vector3 start, Vector3 end, float elapsedTime, float duration)
	{
		float t = elapsedTime / duration;
		float t2 = t * t;
		float t3 = t2 * t;
		return previous * (-0.5f * t3 + t2 - 0.5f * t)
			+ start * (1.5f * t3 - 2.5f * t2 + 1.0f)
			+ end * (-t3 + 1.5f * t2 + 0.5f * t);
	}
}

/*
 * Pulses _RimPower on every material whose name contains Rim_Material under the object, from min
 * to max over the duration and back again, repeating until no such material is found.
 */
using UnityEngine;

public class fcTimerPingPong_RimGlow : fcTimer
{
	const string RIM_MATERIAL_NAME = "Rim_Material";
	static readonly int _id_rim_power = Shader.PropertyToID("_RimPower");

	float _min_power;
	float _max_power;
	bool _reverse;

	public static fcTimerPingPong_RimGlow Begin(GameObject go, float min_power, float max_power, float duration)
	{
		if (go == null)
			return null;

		fcTimerPingPong_RimGlow instance = fcTimer.Begin<fcTimerPingPong_RimGlow>(go, duration);
		instance._min_power = min_power;
		instance._max_power = max_power;
		instance._reverse = false;
		return instance;
	}

	protected override void OnUpdate(float factor, bool is_finished)
	{
		// While _reverse is set the factor is inverted, so the second leg runs from max down to
		// min.
		float power = Mathf.Lerp(_min_power, _max_power, _reverse ? 1f - factor : factor);
		bool found = false;

		// Searched every frame, so renderers added later join the pulse; reading materials creates
		// per-renderer copies.
		foreach (SkinnedMeshRenderer smr in GetComponentsInChildren<SkinnedMeshRenderer>())
		{
			foreach (Material mat in smr.materials)
			{
				if (mat != null && mat.name.Contains(RIM_MATERIAL_NAME))
				{
					mat.SetFloat(_id_rim_power, power);
					found = true;
				}
			}
		}

		if (!found)
		{
			// The component removes itself when no material matches, which ends the pulse.
			Destroy(this);
			return;
		}

		if (is_finished)
		{
			_reverse = !_reverse;
			// Resetting _run_time before the base Update checks it keeps the timer enabled, so
			// each finish starts the next leg.
			_run_time = 0f;
		}
	}
}

/*
 * Marks a point on a character model where effects attach, and keeps at most one effect per id
 * under that point. The static helpers search the target's children, inactive ones included, for
 * the first marker with the given position; when none is found they use the target's own position.
 * ExecuteEffectMarker replaces any effect held under the same id with a new one from
 * fcEffectManager, placed at the marker's origin.
 */
using System.Collections.Generic;
using UnityEngine;

public class fcEffectMarker : MonoBehaviour
{
	public enum eMarkingPosition
	{
		Root,
		Spine,
		Head,
		Top,
	}

	[SerializeField]
	eMarkingPosition _marking_position = eMarkingPosition.Root;
	[SerializeField]
	int _effect_flags;

	Dictionary<int, fcEffectObject> _effects = new Dictionary<int, fcEffectObject>();

	/// <summary>
	/// A nonzero serialized _effect_flags overrides the defaults; otherwise the marking position
	/// chooses a fixed bit mask, and Head and Top get none.
	/// </summary>
	int _EffectFlags
	{
		get
		{
			if (_effect_flags != 0)
				return _effect_flags;

			switch (_marking_position)
			{
				case eMarkingPosition.Spine: return 32;
				case eMarkingPosition.Root: return 64;
				default: return 0;
			}
		}
	}

	public static fcEffectMarker GetEffectMarker(GameObject target, eMarkingPosition marking_position)
	{
		if (target == null)
			return null;

		fcEffectMarker[] markers = target.GetComponentsInChildren<fcEffectMarker>(true);
		for (int i = 0; i < markers.Length; ++i)
		{
			if (markers[i]._marking_position == marking_position)
				return markers[i];
		}
		return null;
	}

	public static Vector3 GetMakerPosition(GameObject target, eMarkingPosition marking_position)
	{
		if (target == null)
			return Vector3.zero;

		fcEffectMarker marker = GetEffectMarker(target, marking_position);
		if (marker != null)
			return marker.transform.position;

		return target.transform.position;
	}

	public void ExecuteEffectMarker(int effect_id, string effect_name)
	{
		// effect_id is tested as bits against those flags, so the marker reacts only to ids that
		// share at least one bit with them.
		if ((_EffectFlags & effect_id) == 0 || string.IsNullOrEmpty(effect_name))
			return;

		DestroyEffectMarker(effect_id, effect_name);

		fcEffectObject effect = fcSingleton<fcEffectManager>.Instance.CreateEffect(effect_name, 1f, true);
		if (effect == null)
			return;

		effect.transform.SetParent(transform, false);
		effect.transform.localPosition = Vector3.zero;
		_effects[effect_id] = effect;
	}

	public void DestroyEffectMarker(int effect_id, string effect_name)
	{
		fcEffectObject effect;
		if (!_effects.TryGetValue(effect_id, out effect))
			return;

		_effects.Remove(effect_id);
		if (effect != null)
			fcSingleton<fcEffectManager>.Instance.DestroyEffect(effect);
	}
}

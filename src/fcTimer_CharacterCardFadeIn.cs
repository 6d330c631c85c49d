/*
 * Fades every renderer under an object from transparent to opaque by writing the alpha of each
 * material's shared color property, then removes itself when done.
 */
using UnityEngine;

public class fcTimer_CharacterCardFadeIn : fcTimer
{
	Renderer[] _renderers;

	public static fcTimer_CharacterCardFadeIn Begin(GameObject go, float duration)
	{
		if (go == null)
			return null;

		fcTimer_CharacterCardFadeIn instance = fcTimer.Begin<fcTimer_CharacterCardFadeIn>(go, duration);
		// Renderers are collected once in Begin; ones added later are not faded.
		instance._renderers = go.GetComponentsInChildren<Renderer>();
		// Alpha is set to 0 at once, before the first Update runs.
		instance._SetAlpha(0f);
		return instance;
	}

	protected override void OnUpdate(float factor, bool is_finished)
	{
		_SetAlpha(is_finished ? 1f : factor);
		if (is_finished)
			Destroy(this);
	}

	void _SetAlpha(float alpha)
	{
		for (int i = 0; i < _renderers.Length; ++i)
		{
			if (_renderers[i] == null)
				continue;

			foreach (Material mat in _renderers[i].materials)
			{
				// Materials without the color property are skipped.
				if (mat == null || !mat.HasProperty(fcShaderSerializable._id_color))
					continue;

				Color c = mat.GetColor(fcShaderSerializable._id_color);
				c.a = alpha;
				mat.SetColor(fcShaderSerializable._id_color, c);
			}
		}
	}
}

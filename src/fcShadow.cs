/*
 * Keeps a shadow opacity clamped to 0..1, so 1.4 becomes 1 and -0.2 becomes 0, and pushes it to
 * the renderer's material through the shared shader property id.
 */
using UnityEngine;

public class fcShadow : MonoBehaviour
{
	float _alpha = 1f;

	public float p_alpha
	{
		get { return _alpha; }
	}

	public void SetAlpha(float alpha)
	{
		_alpha = Mathf.Clamp01(alpha);

		Renderer shadow_renderer = GetComponent<Renderer>();
		if (shadow_renderer != null && shadow_renderer.material != null)
			shadow_renderer.material.SetFloat(fcShaderSerializable._id_shadow_alpha, _alpha);
	}
}

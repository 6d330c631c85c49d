/*
 * Whenever enabled, puts this object's renderer on the nearest ancestor Canvas's sorting layer,
 * one order above that canvas.
 */
using UnityEngine;

public class fcUIParticleSystem : MonoBehaviour
{
	void OnEnable()
	{
		Canvas canvas = fcUIUtil.FindParentComponent<Canvas>(transform);
		Renderer particleRenderer = GetComponent<Renderer>();
		if (canvas != null && particleRenderer != null)
		{
			particleRenderer.sortingLayerID = canvas.sortingLayerID;
			particleRenderer.sortingOrder = canvas.sortingOrder + 1;
		}
	}
}

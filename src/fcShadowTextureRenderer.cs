/*
 * Makes sure a child shadow plane with an fcShadow exists and collects as shadow casters the
 * skinned mesh renderers under the parent, or under itself when it has no parent; UpdateScale
 * stretches the plane on X and Z.
 */
using UnityEngine;

public class fcShadowTextureRenderer : MonoBehaviour
{
	public GameObject shadow_plane;

	Renderer[] _casters = new Renderer[0];

	public bool Initialize()
	{
		if (shadow_plane == null)
		{
			shadow_plane = new GameObject("ShadowPlane");
			shadow_plane.transform.SetParent(transform, false);
			shadow_plane.AddComponent<fcShadow>();
		}

		UpdateBuffer();
		return true;
	}

	public void UpdateBuffer()
	{
		Transform root = transform.parent != null ? transform.parent : transform;
		// The true argument includes inactive children; the list is rebuilt only when UpdateBuffer
		// runs again, so meshes added later are missed until then.
		_casters = root.GetComponentsInChildren<SkinnedMeshRenderer>(true);
	}

	public void UpdateScale(float scale_x, float scale_y)
	{
		if (shadow_plane != null)
			shadow_plane.transform.localScale = new Vector3(scale_x, 1f, scale_y);
	}
}

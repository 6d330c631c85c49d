using UnityEngine;

public class fcMeshSharing : MonoBehaviour
{
	private MeshFilter _filter;

	private MeshRenderer _renderer;

	private ParticleSystemRenderer _ps_renderer;

	public string _base_tag = string.Empty;

	public bool _ps_use_material;

	private void Awake()
	{
		// With an empty _base_tag nothing is cached, so SetMeshSharing never copies anything.
		if (!string.IsNullOrEmpty(_base_tag))
		{
			_renderer = base.gameObject.GetComponent<MeshRenderer>();
			_filter = base.gameObject.GetComponent<MeshFilter>();
			_ps_renderer = base.gameObject.GetComponent<ParticleSystemRenderer>();
		}
	}

	public void SetMeshSharing(GameObject character)
	{
		if (!(character == null))
		{
			SkinnedMeshRenderer[] componentsInChildren = character.GetComponentsInChildren<SkinnedMeshRenderer>();
			for (int i = 0; i < componentsInChildren.Length; i++)
			{
				// Uses the first active skinned renderer whose tag contains _base_tag. A particle
				// renderer takes precedence over a mesh filter/renderer pair.
				if (componentsInChildren[i].gameObject.activeInHierarchy && componentsInChildren[i].tag.Contains(_base_tag))
				{
					if ((bool)_ps_renderer)
					{
						_ps_renderer.mesh = componentsInChildren[i].sharedMesh;
						if (_ps_use_material)
						{
							// Reading .material creates a per-renderer material instance on the
							// source renderer.
							_ps_renderer.material = componentsInChildren[i].material;
						}
					}
					else if ((bool)_renderer && (bool)_filter)
					{
						_renderer.sharedMaterial = componentsInChildren[i].sharedMaterial;
						_filter.sharedMesh = componentsInChildren[i].sharedMesh;
					}
					break;
				}
			}
		}
	}
}

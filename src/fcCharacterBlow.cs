using UnityEngine;

/// <summary>
/// Briefly tints every skinned mesh under a parent, then restores the old color.
/// </summary>
public class fcCharacterBlow : MonoBehaviour {

	public fcCharacterBlow()
	{
	}
	
	protected GameObject		_parent;
	protected Color				_color;
	protected bool				_isBlow;

	public void ChangeColor(GameObject parent, float rollbackTime, Color setColor)
	{
		// Only the first parent is kept; later calls reuse it.
		if(null == _parent)
		{
			_parent = parent;
		}

		SkinnedMeshRenderer[] renderers = _parent.GetComponentsInChildren<SkinnedMeshRenderer>();
		if(renderers == null || renderers.Length <= 0)
			return;

		foreach(SkinnedMeshRenderer r in renderers)
		{
			if(r.material.HasProperty(fcShaderSerializable._id_color))
			{
				// The color is saved only on the first tint, so repeated hits before rollback
				// never save a tinted color as the original.
				if(!_isBlow)
				{
					_color = r.material.GetColor(fcShaderSerializable._id_color);
					_isBlow = true;
				}
				r.material.SetColor(fcShaderSerializable._id_color, setColor);
			}
		}
		// Each call schedules its own rollback, so the first one due restores the color.
		Invoke("RollBack", rollbackTime);
	}

	private void RollBack()
	{
		if(null == _parent)
			return;

		SkinnedMeshRenderer[] renderers = _parent.GetComponentsInChildren<SkinnedMeshRenderer>();
		if(renderers == null || renderers.Length <= 0)
			return;
		foreach(SkinnedMeshRenderer r in renderers)
		{
			if(r.material.HasProperty(fcShaderSerializable._id_color))
			{
				r.material.SetColor(fcShaderSerializable._id_color, _color);
			}
		}

		// Cleared so the next flash saves the current color again.
		_isBlow = false;
	}
}

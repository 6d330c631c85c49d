/*
 * Flashes every skinned mesh under a parent in one color and restores the colors after a delay.
 * ChangeColor saves each renderer's color the first time it sees it, sets the new color and
 * schedules RollBack with Invoke. RollBack puts back the saved colors and clears the record.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcCharacterBlow : MonoBehaviour {

	public fcCharacterBlow()
	{
	}
	
	protected GameObject		_parent;
	protected Color				_color;
	protected bool				_isBlow;
	private Dictionary<SkinnedMeshRenderer, Color> _colors = new Dictionary<SkinnedMeshRenderer, Color>();

	public void ChangeColor(GameObject parent, float rollbackTime, Color setColor)
	{
		// The first call fixes the parent, so later calls with another object still tint the first
		// one.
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
				// Only the first color per renderer is saved, so repeated calls before RollBack
				// restore the original rather than an earlier flash color.
				if(!_colors.ContainsKey(r))
				{
					_color = r.material.GetColor(fcShaderSerializable._id_color);
					_colors[r] = _color;
					_isBlow = true;
				}
				r.material.SetColor(fcShaderSerializable._id_color, setColor);
			}
		}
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
				Color saved;
				if(_colors.TryGetValue(r, out saved))
					r.material.SetColor(fcShaderSerializable._id_color, saved);
			}
		}
		_colors.Clear();

		_isBlow = false;
	}
}

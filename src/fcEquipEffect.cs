using UnityEngine;

public class fcEquipEffect : MonoBehaviour
{
	public string _effect_name;

	private fcEffectObject _effect;

	private void Start()
	{
		CreateEffect();
	}

	public void CreateEffect()
	{
		// Creates at most one effect; the component disables itself afterwards even when no
		// manager exists.
		if (!(_effect != null) && !(fcSingleton<fcEffectManager>.Instance == null))
		{
			_effect = fcSingleton<fcEffectManager>.Instance.CreateEffect(_effect_name, 1f, true);
			if (_effect != null)
			{
				_effect.transform.parent = base.gameObject.transform;
				_effect.transform.localScale = Vector3.one;
				_effect.transform.localRotation = Quaternion.identity;
				_effect.transform.localPosition = Vector3.zero;
			}
		}
		enabled = false;
	}
}

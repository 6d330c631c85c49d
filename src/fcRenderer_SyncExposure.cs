using UnityEngine;

[RequireComponent (typeof(Renderer))]
public class fcRenderer_SyncExposure : MonoBehaviour {
	int _name_id_illuminated_color_int;
		
	// Use this for initialization
	private void Start () {
		_name_id_illuminated_color_int = Shader.PropertyToID ("_IlluminatedColorInt");
	}
	
	/// <summary>
	/// OnWillRenderObject is called for each camera if the object is visible.
	/// </summary>
	void OnWillRenderObject()
	{
		float syncExposure;
		// Follows the fcIBL curve offset each render and falls back to 0 when there is no
		// instance.
		if (fcIBL.Instance != null) {
			syncExposure = fcIBL.Instance.SyncExposure;
		} else {
			syncExposure = 0.0f;
		}

		foreach (Material mat in GetComponent<Renderer> ().materials) {
			mat.SetFloat(_name_id_illuminated_color_int, syncExposure);
		}
	}
}

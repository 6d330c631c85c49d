using UnityEngine;

[RequireComponent (typeof(Renderer))]
public class fcRenderer_IlluminatedAnimation : MonoBehaviour {
	public AnimationCurve _curve_exposure;

	int _illuminated_color_int;

	float _run_time;
	float _value;

	// Use this for initialization
	private void Start () {
		_illuminated_color_int = Shader.PropertyToID ("_IlluminatedColorInt");
	}
	
	// Update is called once per frame
	public void Update () {
		_run_time += Time.deltaTime;
		// The curve value is scaled by ten, so 0.5 gives 5; run time keeps growing, and the
		// curve's wrap mode decides values past the last key.
		_value = _curve_exposure.Evaluate (_run_time) * 10.0f;
	}
	
	/// <summary>
	/// OnWillRenderObject is called for each camera if the object is visible.
	/// </summary>
	void OnWillRenderObject()
	{
		// .materials gives per-renderer copies, so the value stays off the shared materials.
		foreach (Material mat in GetComponent<Renderer> ().materials) {
			mat.SetFloat(_illuminated_color_int, _value);
		}
	}
}

/*
 * Sets the render queue of this renderer's materials at Start, either one value for all of them or
 * one value per material index.
 */
using UnityEngine;

[RequireComponent (typeof(Renderer))]
public class fcRenderer_SetQueue : MonoBehaviour {
    public	int	_queue;
	public int[] _lst_queue;

	// Use this for initialization
	private void Start () {
		UpdateRenderQueue ();
	}

	private void UpdateRenderQueue () {
		if (GetComponent<Renderer> () == null) {
			return;
		}

		// A list of two or more entries is applied by index. A single-entry or empty list falls
		// back to _queue for every material.
		if (_lst_queue != null && _lst_queue.Length > 1) {
			for (int i=0; i<_lst_queue.Length; i++) {
				GetComponent<Renderer> ().materials [i].renderQueue = _lst_queue [i];
			}
		} else {
			for(int i=0; i < GetComponent<Renderer>().sharedMaterials.Length; i++){
				GetComponent<Renderer>().materials[i].renderQueue = _queue;
			}
		}
	}

}

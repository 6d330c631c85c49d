/*
 * Applies one sorting order at Start, in edit mode as well, to this renderer and, when
 * _find_In_children is set, to every renderer below it.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent (typeof(Renderer))]
public class fcRenderer_SetSortingOrder : MonoBehaviour {
    
	public int _sorting_order;
	public bool _find_In_children;


	// Use this for initialization
	private void Start () {
		UpdateRenderSortingOrder ();
	}
	
	private void UpdateRenderSortingOrder () {
		if (GetComponent<Renderer> () == null) {
			return;
		}
		
		GetComponent<Renderer> ().sortingOrder = _sorting_order;

		if (_find_In_children) {
			Renderer[] lstChildRenderer = GetComponentsInChildren<Renderer>();
			foreach (Renderer renderer in lstChildRenderer) {
				renderer.sortingOrder = _sorting_order;
			}
		}
	}
}

/*
 * Merges non-static meshes into one combined mesh per lightmap index, all drawn with a shared
 * material. Start picks the source MeshFilters, either under this object or on tagged objects, and
 * passes them to StartCombineMesh. StartCombineMesh groups them by lightmap index 0, 1 or 2, can
 * order each group by depth, and builds one new GameObject per group. CreateCombineInstance fills
 * each combine entry and bakes the source renderer's lightmap scale and offset into its uv2, since
 * the merged renderer uses an identity scale and offset. The source object is then deactivated.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcCombineMesh : MonoBehaviour {
	public string _combine_tag;
	public Material _common_material;

	#region [ Z Sort ]

	/// <summary>
	/// When set, each group is ordered by z after positions are rotated 45 degrees about the up
	/// axis, and entries go into the combined mesh in that order.
	/// </summary>
	public bool _need_sort;
	private static Quaternion _quat_cam = Quaternion.AngleAxis(45, Vector3.up);

	private static System.Comparison<TempCombineInfo> _sort_comparison;
	/// <summary>
	/// Ascending by the z of the rotated position, so the entry with the smallest rotated z is
	/// combined first.
	/// </summary>
	private static int CompareTransform(TempCombineInfo t1, TempCombineInfo t2) {
		return t1._position.z.CompareTo(t2._position.z);
	}

	public class TempCombineInfo {
		public Vector3 _position;
		public MeshFilter _mesh_filter;
		public TempCombineInfo(Vector3 pos, MeshFilter mf) {
			_position = pos;
			_mesh_filter = mf;
		}
	}

	#endregion [ Z Sort ]

	#region [ Start ]

	/// <summary>
	/// Without a shared material nothing is combined and this object stays active. An empty tag
	/// means the MeshFilters under this object, including its own. Otherwise it means tagged
	/// objects anywhere in the scene, skipping those without a MeshFilter.
	/// </summary>
	private void Start() {
		if (_common_material == null) {
			return;
		}
		if (string.IsNullOrEmpty(_combine_tag)) {
			StartCombineMesh (GetComponentsInChildren<MeshFilter>());
		} else {
			GameObject[] t = GameObject.FindGameObjectsWithTag (_combine_tag);
			List<MeshFilter> lstMeshFilter = new List<MeshFilter>();

			foreach (GameObject go in t) {
				MeshFilter mf = go.GetComponent<MeshFilter>();
				if (mf != null) {
					lstMeshFilter.Add(mf);
				}
			}
			StartCombineMesh (lstMeshFilter.ToArray());
		}
	}
	#endregion [ Start ]

	private void StartCombineMesh(MeshFilter[] child_meshFilters) {
		// An empty source list returns here, before the object would be deactivated.
		if (child_meshFilters.Length <= 0) {
			return;
		}

		// One bucket per lightmap index; renderers with any other index, such as a negative one,
		// are left out of the combine.
		List<MeshFilter>[] temp_lstCombineMeshFilter = new List<MeshFilter>[3];
		temp_lstCombineMeshFilter [0] = new List<MeshFilter> ();
		temp_lstCombineMeshFilter [1] = new List<MeshFilter> ();
		temp_lstCombineMeshFilter [2] = new List<MeshFilter> ();
		
		for (int i=0; i<child_meshFilters.Length; i++) {
			if (child_meshFilters[i].gameObject.isStatic) {
				continue;
			}
			Renderer rdr = child_meshFilters [i].GetComponent<Renderer> ();
			if(rdr.lightmapIndex ==  0){
				temp_lstCombineMeshFilter[0].Add(child_meshFilters[i]);
			}else if(rdr.lightmapIndex == 1){
				temp_lstCombineMeshFilter[1].Add(child_meshFilters[i]);
			}else if(rdr.lightmapIndex == 2){
				temp_lstCombineMeshFilter[2].Add(child_meshFilters[i]);
			}
		}

		foreach (List<MeshFilter> lstCombineMeshFilter in temp_lstCombineMeshFilter) {
			if (lstCombineMeshFilter.Count <= 0) {
				continue;
			}

			GameObject newGO = new GameObject("CombineMesh" + _combine_tag);
			// The new object sits at the first member's position, under this object's parent.
			// world2local then expresses every source vertex relative to that object.
			newGO.transform.position = lstCombineMeshFilter[0].transform.position;
			newGO.transform.parent = this.transform.parent;
			newGO.layer = fcLayer.p_object_combine_mesh;

			Matrix4x4 world2local = newGO.transform.worldToLocalMatrix;

			CombineInstance[] tempCombeInstance = new CombineInstance[lstCombineMeshFilter.Count];

			if (_need_sort) {
				List<TempCombineInfo> tempSortParam = new List<TempCombineInfo>();
				for (int i = 0; i < lstCombineMeshFilter.Count; i++) {
					tempSortParam.Add(new TempCombineInfo(_quat_cam* lstCombineMeshFilter[i].transform.position, lstCombineMeshFilter[i]));
				}
				tempSortParam.Sort(CompareTransform);

				for (int i = 0; i < tempSortParam.Count; i++) {
					CreateCombineInstance(ref tempCombeInstance[i], tempSortParam[i]._mesh_filter, ref world2local);
				}
			} else {
				for (int i = 0; i < lstCombineMeshFilter.Count; i++) {
					CreateCombineInstance(ref tempCombeInstance[i], lstCombineMeshFilter[i], ref world2local);
				}
			}
			
			
			MeshRenderer meshRenderer = newGO.AddComponent<MeshRenderer>();
			meshRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
			meshRenderer.receiveShadows = false;
			meshRenderer.sharedMaterial = _common_material;
			// Copies the group's lightmap index. The identity scale and offset below rely on the
			// per-vertex remap done in CreateCombineInstance.
			meshRenderer.lightmapIndex = lstCombineMeshFilter [0].GetComponent<Renderer> ().lightmapIndex;
			meshRenderer.lightmapScaleOffset = new Vector4(1f,1f,0f,0f);
			
			//Combined Meshes
			MeshFilter filter = newGO.AddComponent<MeshFilter>();
			filter.mesh = new Mesh();
			filter.mesh.CombineMeshes(tempCombeInstance);
		}


		// Hides the originals, and is reached even when every group was empty.
		transform.gameObject.SetActive (false);
	}

	/// <summary>
	/// Composes world2local with the source's local-to-world matrix, so each vertex keeps its world
	/// place inside the new object.
	/// </summary>
	private void CreateCombineInstance(ref CombineInstance combine, MeshFilter mf, ref Matrix4x4 world2local){
		combine.mesh = mf.mesh;
		combine.transform = world2local * mf.transform.localToWorldMatrix;
		if (mf.mesh.uv2.Length > 0) {
			Vector2[] uv2Array =  mf.mesh.uv2;
			Vector4 temp_v4 = mf.GetComponent<Renderer>().lightmapScaleOffset;
			Vector2 temp_scale = new Vector2(temp_v4.x,temp_v4.y);
			Vector2 temp_offset = new Vector2(temp_v4.z,temp_v4.w);
			
			// Example: scale (0.5, 0.5) and offset (0.25, 0) map a uv2 of (1, 1) to (0.75, 0.5).
			for(int i=0; i<uv2Array.Length; i++){
				uv2Array[i] = temp_offset + new Vector2(temp_scale.x * uv2Array[i].x, temp_scale.y * uv2Array[i].y);
			}
			// The remapped array is written onto mf.mesh, the same mesh given to the combine
			// entry; meshes without uv2 are left as they are.
			combine.mesh.uv2 = uv2Array;
		}
	}

}

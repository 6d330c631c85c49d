/*
 * Sets the clear flags of the Camera that this component requires on its object.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class fcFastBloom : MonoBehaviour
{
	public void SetCameraClearFlags(CameraClearFlags clear_flags)
	{
		Camera cam = GetComponent<Camera>();
		if (cam != null)
			cam.clearFlags = clear_flags;
	}
}

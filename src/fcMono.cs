/*
 * MonoBehaviour base with active-state queries that return false when there is no GameObject, and
 * a SetActive that only touches the GameObject when the requested state differs from activeSelf.
 */
using UnityEngine;

public class fcMono : MonoBehaviour
{
	public bool IsActive { get { return gameObject != null && gameObject.activeInHierarchy; } }
	public bool IsActiveSelf { get { return gameObject != null && gameObject.activeSelf; } }

	public void SetActive(bool active)
	{
		if (gameObject != null && gameObject.activeSelf != active)
		{
			gameObject.SetActive(active);
		}
	}
}

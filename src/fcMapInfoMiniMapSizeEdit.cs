/*
 * Makes a scene object stand for a minimap point. SetData copies a loaded point onto the object,
 * and Save writes its name and world position under the keys fcMapInfoMiniMapSize.Load reads. A
 * magenta cube marks the point.
 */
using UnityEngine;

public class fcMapInfoMiniMapSizeEdit : MonoBehaviour
{
	public bool Save( SimpleJSON.JSONClass jsonNode )
	{
		jsonNode[ "Name" ] = gameObject.name;
		jsonNode[ "Position" ].AsVector3 = gameObject.transform.position;

		return true;
	}

	public void	SetData( fcMapInfoMiniMapSize data )
	{
		gameObject.name = data._name;
		gameObject.transform.position = data._position;
	}

	void	OnDrawGizmos()
	{
		Color originColor = Gizmos.color;
		Gizmos.color = Color.magenta;

		Gizmos.DrawCube( gameObject.transform.position, Vector3.one * 0.5f );

		Gizmos.color = originColor;
	}
}

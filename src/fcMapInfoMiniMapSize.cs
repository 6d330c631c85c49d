/*
 * Holds one named minimap point, read from a JSON node's Name and Position keys.
 */
using UnityEngine;

public class fcMapInfoMiniMapSize
{
	public string				_name = string.Empty;
	public Vector3				_position = Vector3.zero;

	public bool Load( SimpleJSON.JSONNode jsonNode )
	{
		_name = jsonNode[ "Name" ];
		_position = jsonNode[ "Position" ].AsVector3;

		return true;
	}
}

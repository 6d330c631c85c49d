/*
 * Parses one placed map object from JSON: its name, prefab name, position, scale and Euler
 * rotation. It also reads any lightmap entries, each pairing an index with a scale-offset vector.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class fcMapInfoObject
{
	public struct Lightmap
	{
		public int		_index;
		public Vector4	_scaleOffset;
	}

	public string			_name = string.Empty;
	public string			_prefebName = string.Empty;
	public Vector3			_position = Vector3.zero;
	public Vector3			_scale = Vector3.one;
	public Vector3			_rotation = Vector3.zero;

	public List<Lightmap>	_lightmap = new List<Lightmap>();

	public bool Load( SimpleJSON.JSONNode jsonNode )
	{
		_name = jsonNode[ "Name" ];
		_prefebName = jsonNode[ "PrefabName" ];
		_position = jsonNode[ "Position" ].AsVector3;
		_scale = jsonNode[ "Scale" ].AsVector3;
		_rotation = jsonNode[ "Rotation" ].AsVector3;

		SimpleJSON.JSONNode lightmapNode = jsonNode[ "Lightmap" ];
		if( null != lightmapNode && 0 < lightmapNode.Count )
		{
			for( int i = 0 ; i < lightmapNode.Count ; i++ )
			{
				SimpleJSON.JSONNode node = lightmapNode[ i ];

				// Both fields are assigned before the local struct is added, as C# definite
				// assignment requires for an uninitialised struct variable.
				Lightmap lightmap;
				lightmap._index = node[ "Index" ].AsInt;
				lightmap._scaleOffset = node[ "ScaleOffset" ].AsVector4;

				_lightmap.Add( lightmap );
			}
		}

		return true;
	}
}

/*
 * Reads one obstacle's box from JSON and gives its footprint on the XZ plane. Load keeps the
 * rotation as a single yaw angle in degrees. GetShape turns the footprint the same way
 * Quaternion.Euler(0, yaw, 0) turns the box that fcMapInfo's gizmo draws.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class fcMapInfoObstacle
{
	public string			_name = string.Empty;
	public Vector3			_position = Vector3.zero;
	public Vector3			_scale = Vector3.one;
	public float			_rotation = 0;
	public int[]			_sector_gate = new int[ 2 ];

	public bool Load( SimpleJSON.JSONNode jsonNode )
	{
		_name = jsonNode[ "Name" ];
		_position = jsonNode[ "Position" ].AsVector3;
		_scale = jsonNode[ "Scale" ].AsVector3;
		_rotation = jsonNode[ "Rotation" ].AsFloat;

		SimpleJSON.JSONNode sectorGateNode = jsonNode[ "SectorGate" ];
		// When SectorGate is present, _sector_gate is replaced by a new array sized to its entry
		// count. Otherwise it keeps its current contents, which are two zeros on a new object.
		if( null != sectorGateNode && 0 < sectorGateNode.Count )
		{
			List<int> sectorGateList = new List<int>();
			for( int i = 0 ; i < sectorGateNode.Count ; i++ )
			{
				sectorGateList.Add( sectorGateNode[ i ].AsInt );
			}

			_sector_gate = (int[]) sectorGateList.ToArray().Clone();
		}

		return true;
	}

	/// <summary>
	/// Returns the four XZ corners relative to the obstacle centre, scaled and turned by _rotation
	/// degrees. E.g. scale x 2, z 4 at 90° maps (1,2) to (2,-1).
	/// </summary>
	public Vector2[] GetShape()
	{
		Vector2[]		shape = new Vector2[ 4 ]
		{
			new Vector2( 0.5f, 0.5f ),
			new Vector2( 0.5f, -0.5f ),
			new Vector2( -0.5f, -0.5f ),
			new Vector2( -0.5f, 0.5f )
		};
		Vector2			scale = new Vector2( _scale.x, _scale.z );
		float			rotSin = Mathf.Sin( _rotation * Mathf.Deg2Rad );
		float			rotCos = Mathf.Cos( _rotation * Mathf.Deg2Rad );

		for( int i = 0 ; i < shape.Length ; i++ )
		{
			shape[ i ] = Vector2.Scale( shape[ i ], scale );

			float rotX = shape[ i ].x * rotCos + shape[ i ].y * rotSin;
			float rotY = -shape[ i ].x * rotSin + shape[ i ].y * rotCos;

			// Set changes the element in place because an array element is a variable, not a copy,
			// so the result lands in shape itself.
			shape[ i ].Set( rotX, rotY );
		}

		return shape;
	}
}

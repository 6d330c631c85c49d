/*
 * Scene component that edits one obstacle. SetData copies a loaded fcMapInfoObstacle onto the
 * transform, and Save writes the transform back under the keys fcMapInfoObstacle.Load reads.
 * OnDrawGizmos draws the box as red wire edges.
 */
using UnityEngine;
using System;

public class fcMapInfoObstacleEdit : MonoBehaviour
{
	Vector3[]	_verts = new Vector3[ 8 ]
	{
		new Vector3( 0.5f, 0.5f, 0.5f ),
		new Vector3( 0.5f, 0.5f, -0.5f ),
		new Vector3( -0.5f, 0.5f, -0.5f ),
		new Vector3( -0.5f, 0.5f, 0.5f ),
		new Vector3( 0.5f, -0.5f, 0.5f ),
		new Vector3( 0.5f, -0.5f, -0.5f ),
		new Vector3( -0.5f, -0.5f, -0.5f ),
		new Vector3( -0.5f, -0.5f, 0.5f ) };

	public int[] _sector_gate = new int[ 2 ];

	public bool Save( SimpleJSON.JSONClass jsonNode )
	{
		jsonNode[ "Name" ] = gameObject.name;
		jsonNode[ "Position" ].AsVector3 = gameObject.transform.position;
		jsonNode[ "Scale" ].AsVector3 = gameObject.transform.localScale;
		// Only the yaw is saved, as eulerAngles gives it in the range 0 to 360 degrees, so any
		// tilt on the object is lost on the next load.
		jsonNode[ "Rotation" ].AsFloat = gameObject.transform.rotation.eulerAngles.y;

		foreach( var value in _sector_gate )
		{
			// Index -1 appends in SimpleJSON, so the values are written as a JSON array in their
			// order.
			jsonNode[ "SectorGate" ][ -1 ].AsInt = value;
		}

		return true;
	}
	
	public void	SetData( fcMapInfoObstacle data )
	{
		gameObject.name = data._name;
		gameObject.transform.position = data._position;
		gameObject.transform.localScale = data._scale;
		gameObject.transform.rotation = Quaternion.Euler( new Vector3( 0, data._rotation, 0 ) );
		// Copies as many entries as the source holds into the two-slot array, so the source must
		// hold at most two.
		Array.Copy( data._sector_gate, _sector_gate, data._sector_gate.Length );
	}
	
	void	OnDrawGizmos()
	{
		Color originColor = Gizmos.color;
		Gizmos.color = Color.red;

		Vector3[] mapVerts = new Vector3[ 8 ];
		for( int i = 0 ; i < _verts.Length ; i++ )
		{
			mapVerts[ i ] = Vector3.Scale( _verts[ i ], gameObject.transform.localScale );
			// Unlike fcMapInfo's gizmo, this applies the transform's full rotation, so a tilted
			// object is drawn tilted here.
			mapVerts[ i ] = gameObject.transform.rotation * mapVerts[ i ];
			mapVerts[ i ] = mapVerts[ i ] + gameObject.transform.position;
		}
		
		for( int i = 0 ; i < 8 ; i++ )
		{
			int next = i + 1;
			if( next == 4 )
				next = 0;
			if( next == 8 )
				next = 4;
			
			Gizmos.DrawLine( mapVerts[ i ], mapVerts[ next ] );
		}
		
		for( int i = 0 ; i < 4 ; i++ )
		{
			Gizmos.DrawLine( mapVerts[ i ], mapVerts[ i + 4 ] );
		}
		
		Gizmos.color = originColor;
	}
}

/*
 * Projects both vectors onto the XZ plane and ignores y. The results put the vectors' z in
 * Vector2.y.
 */
using UnityEngine;

using Debug = UnityEngine.Debug;

public static class Vector3_Expension
{
	public static float GetDistance2D( this Vector3 strOrg, Vector3 dest )
	{
		Vector2 start = new Vector2( strOrg.x, strOrg.z );
		Vector2 end = new Vector2 ( dest.x, dest.z );
		return ( end - start ).magnitude;	
	}

	public static Vector2 GetDir2D( this Vector3 strOrg, Vector3 dest )
	{
		Vector2 start = new Vector2( strOrg.x, strOrg.z );
		Vector2 end = new Vector2 ( dest.x, dest.z );
		// The result is not normalized; its length equals GetDistance2D.
		return ( end - start );
	}
	
	
	
}

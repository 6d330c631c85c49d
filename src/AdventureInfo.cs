/*
 * Holds a region and its level as two bytes, written to and read from an fcByteStream in the same
 * order, region first; Copy and the copy constructor duplicate both fields.
 */
using UnityEngine;

public class AdventureInfo : fcSerializedObject 
{
	public byte _region		    = 0;	// 지역
	public byte _region_level   = 0;    // 지역 레벨

	public AdventureInfo() { }
	public AdventureInfo( AdventureInfo original )
	{
		Copy( original );
	}
	
	public override void Serialize( ref fcByteStream stream )
	{
		Serialize( ref stream, _region );
		Serialize( ref stream, _region_level );
	}
	
	public override void Deserialize( ref fcByteStream stream )
	{
		Deserialize( ref stream, ref _region );
		Deserialize( ref stream, ref _region_level );
	}
	
	public void Copy( AdventureInfo original )
	{
		_region			= original._region;
        _region_level   = original._region_level;
	}
}

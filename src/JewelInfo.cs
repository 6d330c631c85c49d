/*
 * Defines a jewel and its per-ability stats. JewelInfo holds fixed arrays of skill levels and
 * JewelStatInfo entries, one per ability, and serializes its scalar fields, then the skill level
 * array, then each stat entry inline as a type byte and a float.
 */
using UnityEngine;

public class JewelStatInfo : fcSerializedObject 
{
	public byte _type = 0;		// 룬 통계정보 타입
	public float _value = 0;		// 룬 통계정보값

	public JewelStatInfo() { }
	public JewelStatInfo( JewelStatInfo original )
	{
		Copy( original );
	}
	
	public void Serialize( ref fcByteStream stream )
	{
		Serialize( ref stream, _type );
		Serialize( ref stream, _value );
	}
	
	public void Deserialize( ref fcByteStream stream )
	{
		Deserialize( ref stream, ref _type );
		Deserialize( ref stream, ref _value );
	}
	
	public void Copy( JewelStatInfo original )
	{
	    _type = original._type;
        _value = original._value;
	}
}

public class JewelInfo : fcSerializedObject 
{
	public ulong _jewel_no = 0;						// 룬 시리얼번호
	public int _jewel_key = 0;	                    // 룬 key
	public ushort _hero_key = 0;    				// 히어로 key
	public int _costume_key = 0;		                // 착용한 코스튬 key
	public byte _grade = 0;						// 룬 등급
	/// <summary>
	/// The initializer lists four zeros, so g_nJEWEL_ABILITY_CNT must be a constant equal to four
	/// for this to compile.
	/// </summary>
	public byte[] _skill_level 
                    = new byte[fcGlobal.g_nJEWEL_ABILITY_CNT] { 0, 0, 0, 0 };	// 룬 스킬레벨
	public JewelStatInfo[] _stat_info 
                    = new JewelStatInfo[fcGlobal.g_nJEWEL_ABILITY_CNT];		// 룬 통계정보

	/// <summary>
	/// Fills every stat slot with a new JewelStatInfo, since the array starts with nulls and
	/// Serialize, Deserialize and Copy call members on each slot.
	/// </summary>
	public JewelInfo() 
    {
        for ( int i = 0; i < fcGlobal.g_nJEWEL_ABILITY_CNT; ++i )
            _stat_info[ i ] = new JewelStatInfo();
    }
	/// <summary>
	/// Chains to the parameterless constructor so the stat slots exist before Copy calls Copy on
	/// each of them.
	/// </summary>
	public JewelInfo( JewelInfo original ) : this()
	{
		Copy( original );
	}
	
	public void Serialize( ref fcByteStream stream )
	{
		Serialize( ref stream, _jewel_no );
		Serialize( ref stream, _jewel_key );
		Serialize( ref stream, _hero_key );
		Serialize( ref stream, _costume_key );
		Serialize( ref stream, _grade );
		Serialize( ref stream, _skill_level );
		for ( int i = 0; i < fcGlobal.g_nJEWEL_ABILITY_CNT; ++i )
			_stat_info[i].Serialize( ref stream );
	}
	
	public void Deserialize( ref fcByteStream stream )
	{
		Deserialize( ref stream, ref _jewel_no );
		Deserialize( ref stream, ref _jewel_key );
		Deserialize( ref stream, ref _hero_key );
		Deserialize( ref stream, ref _costume_key );
		Deserialize( ref stream, ref _grade );
		Deserialize( ref stream, ref _skill_level );
		for ( int i = 0; i < fcGlobal.g_nJEWEL_ABILITY_CNT; ++i )
			_stat_info[i].Deserialize( ref stream );
	}
	
	public void Copy( JewelInfo original )
	{
		_jewel_no = original._jewel_no;
		_jewel_key = original._jewel_key;
		_hero_key = original._hero_key;
		_costume_key = original._costume_key;
		_grade = original._grade;
		// Copies values into the existing arrays instead of taking the original's arrays, so later
		// edits to either jewel stay separate.
		for ( int i = 0; i < fcGlobal.g_nJEWEL_ABILITY_CNT; ++i )
            _skill_level[ i ] = original._skill_level[ i ];
		for ( int i = 0; i < fcGlobal.g_nJEWEL_ABILITY_CNT; ++i )
			_stat_info[i].Copy( original._stat_info[i]);
	}
}

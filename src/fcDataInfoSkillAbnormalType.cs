/*
 * Holds one skill abnormal type row. Load reads the abnormal type and hero stat from text columns
 * through fcDataType, then five float values from Value01Type to Value05Type, failing on the first
 * missing column.
 */
using UnityEngine;

public class fcDataInfoSkillAbnormalType:fcDataInfoBase
{
	public fcE_ABNORMAL_TYPE _abnormal_type;

	/// <summary>
	/// Starts at Count until Load overwrites it from the Param column.
	/// </summary>
	public HERO_STAT_TYPE _hero_stat_param = HERO_STAT_TYPE.Count;

	public float _skill_value1_type;
	public float _skill_value2_type;
	public float _skill_value3_type;
	public float _skill_value4_type;
	public float _skill_value5_type;
	public fcDataInfoSkillAbnormalType()
	{
		
	}
	
	/// <summary>
	/// A SKIP or FAIL from the base load is returned before any of these columns is read.
	/// </summary>
	public override fcE_DATA_LOAD_RESULT Load( fcDataSheet dataSheet )
	{
		fcE_DATA_LOAD_RESULT data_load_result = base.Load( dataSheet );
		if( data_load_result != fcE_DATA_LOAD_RESULT.OK )
		{
			return data_load_result;
		}
		
		string str_string = string.Empty;
		
		// str_string is reused for both text columns, and each is mapped to an enum right after it
		// is read.
		if ( dataSheet.GetData( "SkillAbnormalType", ref str_string ) == false)
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}
		_abnormal_type = fcDataType.GetAbnormalType( str_string );

		if ( dataSheet.GetData( "Param", ref str_string ) == false)
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}
		_hero_stat_param = fcDataType.GetHeroStatType( str_string );

		if ( dataSheet.GetData( "Value01Type", ref _skill_value1_type ) == false)
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}
		
		if ( dataSheet.GetData( "Value02Type", ref _skill_value2_type ) == false)
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}
		
		if ( dataSheet.GetData( "Value03Type", ref _skill_value3_type ) == false)
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}
		
		if ( dataSheet.GetData( "Value04Type", ref _skill_value4_type ) == false)
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}
		
		if ( dataSheet.GetData( "Value05Type", ref _skill_value5_type ) == false)
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}
		
		return fcE_DATA_LOAD_RESULT.OK;
	}
}

/*
 * Holds one row of the skill abnormal table. Load fills the fields from a data sheet column by
 * column, turning text columns into enums through fcDataType lookups. Once loading is done,
 * DoSubAfterLoad finds the skill whose key matches _skill_key in fcDataManager and attaches this
 * record to it, so the skill table must already be loaded by then. CheckData rejects the row in
 * two cases: a Rush row whose skill has no positive rush speed, or a sector angle outside a fixed
 * set. Clone returns a field-for-field copy.
 */
using UnityEngine;
using System;
public class fcDataInfoAbnormal:fcDataInfoBase
{
	/// <summary>
	/// Key of the fcDataInfoSkill this abnormal belongs to. It is used both to attach this record
	/// to that skill and to check the skill's rush speed.
	/// </summary>
	public int _skill_key;
	public SKILL_START_POSITION _skill_start_position;
	public fcE_SKILL_DAMAGE_TYPE _skill_damage_type;
	public SKILL_TARGET_TYPE _skill_target_type;
	
	public fcE_SKILL_FIRST_TARGET _skill_first_target;
	public SECOND_ABNORMAL_TARGET _skill_second_abnormal_target;
	public bool _skill_picking_target;

	public int _skill_levelup_group_key;
	public fcE_ABNORMAL_TYPE _abnormal_type;

	public float _time_second;
	public float _damage_abs;
	public float _damage_percent;

	/// <summary>
	/// Starts at Count until Load overwrites it with the value mapped from the Param column.
	/// </summary>
	public HERO_STAT_TYPE _hero_stat_param = HERO_STAT_TYPE.Count;
	public float _param_value_abs;
	public float _param_value_percent;

	public float _area_radius;
	public float _area_sector_angle;
	public float _area_cylinder_width;
	public float _area_cylinder_height;
	public float _time_tick_second;
	public float _forceHeight;
	public float _forceDistance;
	public UPPER_ANIMATION _upperAnimation;

	public bool _buff;
	public int _unableMove;
	public int _unableAttack;
	public int _unableSkill;
	public int _unableTargeting;
	public int _unableDamage;
	public int _changeTeamNumber;
	public int _abnormalImmune;

	/// <summary>
	/// Filled from the EffectListKey column, not from a column with a matching name.
	/// </summary>
	public int  _effect_index = 0;
	public bool _arrivalActive = false;
	public float _activeRate = 0;

	public string _model = string.Empty;

	public fcDataInfoAbnormal()
	{

	}

	/// <summary>
	/// Columns are read in a fixed order and the first missing one ends the load with FAIL. Fields
	/// read before that point keep their new values; later fields keep their old ones.
	/// </summary>
	public override fcE_DATA_LOAD_RESULT Load( fcDataSheet dataSheet )
	{
		// The base reads Key, ServiceGroup and ServiceType, and a SKIP or FAIL from it is passed
		// on unchanged. Rows for another service type therefore read none of the columns below.
		fcE_DATA_LOAD_RESULT data_load_result = base.Load( dataSheet );
		if( data_load_result != fcE_DATA_LOAD_RESULT.OK )
		{
			return data_load_result;
		}

		// Scratch buffer reused for every text column that is converted to an enum.
		string str_string = string.Empty;

		if ( dataSheet.GetData( "SkillKey", ref _skill_key ) == false)
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}
		
		if ( dataSheet.GetData( "SkillDmgType", ref str_string ) == false)
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}
		_skill_damage_type = fcDataType.GetSkillDamageType( str_string );
		
		if ( dataSheet.GetData( "StartingPosition", ref str_string ) == false)
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}
		_skill_start_position = fcDataType.GetSkillStartPosition( str_string );
		
		if ( dataSheet.GetData( "TargetType", ref str_string ) == false)
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}
		_skill_target_type = fcDataType.GetSkillTargetType( str_string );

		if ( dataSheet.GetData( "First_Target", ref str_string ) == false)
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}
		_skill_first_target = fcDataType.GetSkillFirstTarget( str_string );
		
		if ( dataSheet.GetData( "Second_AbnormalTarget", ref str_string ) == false)
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}
		_skill_second_abnormal_target = fcDataType.GetSecondAbnormalTargetType( str_string );

		if ( dataSheet.GetData( "PickingTarget", ref _skill_picking_target ) == false)
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}

		if ( dataSheet.GetData( "SkillLevelUpGroupKey", ref _skill_levelup_group_key ) == false)
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}
		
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
		
		if ( dataSheet.GetData( "TimeSecond", ref _time_second ) == false)
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}
		
		if ( dataSheet.GetData( "DmgABS", ref _damage_abs ) == false)
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}
		
		if ( dataSheet.GetData( "DmgPCT", ref _damage_percent ) == false)
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}
		
		if ( dataSheet.GetData( "ParamValueABS", ref _param_value_abs ) == false)
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}
		
		if ( dataSheet.GetData( "ParamValuePCT", ref _param_value_percent ) == false)
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}

		if ( dataSheet.GetData( "AreaRadius", ref _area_radius ) == false)
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}
		
		if ( dataSheet.GetData( "AreaSectorAngle", ref _area_sector_angle ) == false)
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}
		
		if ( dataSheet.GetData( "AreaCylinderWidth", ref _area_cylinder_width ) == false)
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}
		
		if ( dataSheet.GetData( "AreaCylinderHeight", ref _area_cylinder_height ) == false)
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}

		if ( dataSheet.GetData( "TimeTickSecond", ref _time_tick_second ) == false)
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}

		if ( dataSheet.GetData( "ForceHeight", ref _forceHeight ) == false)
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}

		if ( dataSheet.GetData( "ForceDistance", ref _forceDistance ) == false)
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}

		if ( dataSheet.GetData( "EffectListKey", ref _effect_index ) == false)
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}

		// upper animation
		dataSheet.GetData( "UpperAnimation", ref str_string );

		// An empty value leaves _upperAnimation unchanged. Otherwise the name is matched ignoring
		// case, so none and NONE resolve alike.
		if (0 < str_string.Length)
		{
			try
			{
				_upperAnimation = (UPPER_ANIMATION) Enum.Parse(typeof(UPPER_ANIMATION), str_string, true);
			}
			catch(System.ArgumentException)
			{
				// A name that Enum.Parse rejects falls back to None instead of failing the row.
				_upperAnimation = UPPER_ANIMATION.None;
			}
		}

		if ( dataSheet.GetData( "ArrivalActive", ref _arrivalActive ) == false)
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}

		if ( dataSheet.GetData( "ActiveRate", ref _activeRate ) == false)
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}

		if ( dataSheet.GetData( "Model", ref _model ) == false)
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}
		
		return fcE_DATA_LOAD_RESULT.OK;
	}

	/// <summary>
	/// Returns false when no skill with _skill_key exists. Otherwise it hands this instance to that
	/// skill through SetSkillAbnnormal and returns true.
	/// </summary>
	public override bool DoSubAfterLoad ()
	{
		fcDataInfoSkill ds = fcDataManager.Instance.GetDataInfo<fcDataInfoSkill>( _skill_key, fcE_DATAINFO_TYPE.Skill );

		if( ds == null )
		{
			return false;
		}

		ds.SetSkillAbnnormal( this );

		return true;
	}

	/// <summary>
	/// Every field is a value type or a string, so the copy can be changed without touching the
	/// original.
	/// </summary>
	public fcDataInfoAbnormal Clone()
	{
		// 간단하게 내부 필드 복사를 하려면 shallow copy를 사용한다.
		return (fcDataInfoAbnormal)this.MemberwiseClone();
	}

	/// <summary>
	/// Stops at the first rule the row breaks and returns the result of PrintError, which reports
	/// failure.
	/// </summary>
	public override bool CheckData ()
	{
		// Rush 타입일 경우 RushSpeed가 0일 경우 이동하지 않는다.
		if (_abnormal_type == fcE_ABNORMAL_TYPE.Rush)
		{
			// Same lookup as DoSubAfterLoad, but here a missing skill is reported as an error
			// instead of a plain false.
			fcDataInfoSkill ds = fcDataManager.Instance.GetDataInfo<fcDataInfoSkill>( _skill_key, fcE_DATAINFO_TYPE.Skill );

			if( ds == null )
			{
				return PrintError("Error! wrong skill key from skillAbnormal " + _skill_key);
			}

			if(ds._rushSpeed <= 0)
			{
				return PrintError("Error! RushSpeed value 0 SkillKey = "+_skill_key);
			}
		}

		// Uses exact float comparison, so only 0, 20, 45, 90 and 180 pass; 30 or 45.5 fail.
		if (_area_sector_angle != 0 &&
	        _area_sector_angle != 20 &&
		    _area_sector_angle != 45 &&
		    _area_sector_angle != 90 &&
		    _area_sector_angle != 180)
		{
			return PrintError("Abnormal AreaSectorAngle Error !!!");
		}
	
		return true;
	}
}

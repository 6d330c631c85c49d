//----------------------------------------
// 자동 생성된 소스 입니다.
// 수정을 원하시면 DB명세서의 사용자 코드를 작성해 주세요
//----------------------------------------
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds one learned skill of a hero. Only hero_no, skill_key and skill_level pass through the
/// stream; the per-preset stat maps are computed locally.
/// </summary>
public class HeroSkillInfo : fcSerializedObject
{
	public ulong	hero_no;
	public int	skill_key;
	public byte	skill_level;
	/// <summary>
	/// One slot per preset, 6 in all. The slots start null until CalcStat fills them.
	/// </summary>
	public Dictionary<HERO_STAT_TYPE,float>[]	stat_value = new Dictionary<HERO_STAT_TYPE, float>[fcE_CONST.MAX_PRESET_COUNT];
	
	public HeroSkillInfo()
	{
	}

	public override void Serialize( ref fcByteStream stream )
	{
		Serialize( ref stream, hero_no ); 
		Serialize( ref stream, skill_key ); 
		Serialize( ref stream, skill_level ); 
	}
		
	public override void Deserialize( ref fcByteStream stream )
	{
		Deserialize( ref stream, ref hero_no ); 
		Deserialize( ref stream, ref skill_key ); 
		Deserialize( ref stream, ref skill_level ); 
	}
	
	public void Copy( HeroSkillInfo origianl )
	{
		this.hero_no = origianl.hero_no;
		this.skill_key = origianl.skill_key;
		this.skill_level = origianl.skill_level;
		// The array reference is shared, so recalculating a preset on either object changes what
		// both see.
		this.stat_value = origianl.stat_value;
	}

	public void CalcStat()
	{
		for( int i = 0; i < fcE_CONST.MAX_PRESET_COUNT; ++ i )
		{
			CalcStat( i );
		}
	}

	/// <summary>
	/// presetIndex must be 0 to 5, or the array access throws. The slot ends up holding the
	/// dictionary that CalcPassiveSkillStat returns for this hero, skill and level.
	/// </summary>
	public void CalcStat( int presetIndex )
	{
		if( stat_value[ presetIndex ] == null )
		{
			stat_value[ presetIndex ] = new Dictionary<HERO_STAT_TYPE, float>();
		}
		
		stat_value[ presetIndex ] = fcUIUtil.CalcPassiveSkillStat( presetIndex, hero_no, skill_key, skill_level );
	}
}

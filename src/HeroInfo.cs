//----------------------------------------
// 자동 생성된 소스 입니다.
// 수정을 원하시면 DB명세서의 사용자 코드를 작성해 주세요
//----------------------------------------
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds a hero owned by the player. Only the nine scalar fields go through the stream. The two
/// stat dictionaries are rebuilt locally from data tables, and the equipment and jewel maps are set
/// through Copy, CopyToEquipList and the attach and detach methods.
/// </summary>
public class HeroInfo : fcSerializedObject
{
	public ulong	hero_no;
	public ushort	hero_key;
	public byte	grade;
	public ushort	level;
	public int	exp;
	public ushort	card_level;
	public int	card_exp;
	public ushort	card_cnt;
	/// <summary>
	/// Keyed by stat type; CalcStat rebuilds it from hero_key, grade and level.
	/// </summary>
	public Dictionary<HERO_STAT_TYPE,float>		stat_value = new Dictionary<HERO_STAT_TYPE, float>();
	public Dictionary<HERO_STAT_TYPE,float>		cardCount_stat_value = new Dictionary<HERO_STAT_TYPE, float>();	//------------ 강화석에 의한 별력치 ------------------
	public Dictionary<EQUIPMENT_TYPE, ulong>	lstEquip = new Dictionary<EQUIPMENT_TYPE, ulong>();	// 착용중인 장비 리스트
	public Dictionary<CostumeType, ulong>	lstJewel = new Dictionary<CostumeType, ulong>();	// 착용중인 보석 리스트
	public byte	costume_view_option;
	 
	public override void Serialize( ref fcByteStream stream )
	{
		Serialize( ref stream, hero_no ); 
		Serialize( ref stream, hero_key ); 
		Serialize( ref stream, grade ); 
		Serialize( ref stream, level ); 
		Serialize( ref stream, exp ); 
		Serialize( ref stream, card_level ); 
		Serialize( ref stream, card_exp ); 
		Serialize( ref stream, card_cnt ); 
		Serialize( ref stream, costume_view_option ); 
	}
		
	public override void Deserialize( ref fcByteStream stream )
	{
		Deserialize( ref stream, ref hero_no ); 
		Deserialize( ref stream, ref hero_key ); 
		Deserialize( ref stream, ref grade ); 
		Deserialize( ref stream, ref level ); 
		Deserialize( ref stream, ref exp ); 
		Deserialize( ref stream, ref card_level ); 
		Deserialize( ref stream, ref card_exp ); 
		Deserialize( ref stream, ref card_cnt ); 
		Deserialize( ref stream, ref costume_view_option ); 
	}
		
	public void Copy( HeroInfo original )
	{
		// Delegates entirely to CopyWithoutCostumeKey, so both names behave the same.
		CopyWithoutCostumeKey( original );
	}
	
	public void CopyWithoutCostumeKey( HeroInfo original )
	{
		// 강화석에 의한 별력치
		bool isNeedUpdateCardCountStat = card_cnt != original.card_cnt;
		// The card count comparison above must run before card_cnt is overwritten here. For
		// example, 3 locally and 5 in original gives true and triggers CalcCardCountStat, while
		// equal counts leave cardCount_stat_value as it was.
		this.hero_no = original.hero_no;
		this.hero_key = original.hero_key;
		this.grade = original.grade;
		this.level = original.level;
		this.exp = original.exp;
		this.card_level = original.card_level;
		this.card_exp = original.card_exp;
		this.card_cnt = original.card_cnt;
		this.costume_view_option = original.costume_view_option;
		// The dictionaries are assigned by reference. Afterwards both objects share the same
		// equipment and jewel maps, so an attach or detach on either is visible through the other.
		this.lstEquip = original.lstEquip;
		this.lstJewel = original.lstJewel;
		
		// Stats are recomputed on every copy, because hero_key, grade or level may have changed.
		CalcStat();
		
		if( isNeedUpdateCardCountStat == true )
			CalcCardCountStat();
	}
	
	/// <summary>
	/// Data flows from target into this object. Its two maps become shared with target rather than
	/// duplicated.
	/// </summary>
	public void CopyToEquipList( HeroInfo target )
	{
		this.lstEquip = target.lstEquip;
		this.lstJewel = target.lstJewel;
	}
	
	public void CalcStat()
	{
		// A hero_key of 0 skips the lookup and leaves stat_value untouched, and so does a null
		// table entry below.
		if( hero_key == 0 )
			return;
		
		fcDataInfoHero data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>( hero_key,fcE_DATAINFO_TYPE.Hero );
		
		if( data != null )
		{
			// Clearing first matters because Dictionary.Add throws on a key that is already
			// present.
			stat_value.Clear();
			
			// Walks enum values from Attack while the integer value stays below 22, the same stat
			// count used for the battle stat array.
			for( HERO_STAT_TYPE type = HERO_STAT_TYPE.Attack; ( int )type < fcE_CONST.MAX_HERO_STAT_SIZE; type ++ )
			{
				stat_value.Add( type, data.GetStatValue( type, grade, level, 0 ) );
			}
		}	
	}
	
	/// 강화석에 의한 별력치
	public void CalcCardCountStat() 
	{
		if( this.hero_key == 0 )
			return;
		
		fcDataInfoHero data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>( hero_key,fcE_DATAINFO_TYPE.Hero );
		
		if( data != null )
		{
			cardCount_stat_value.Clear();
			
			for( HERO_STAT_TYPE type = HERO_STAT_TYPE.Attack; ( int )type < fcE_CONST.MAX_HERO_STAT_SIZE; type ++ )
			{
				// Each value comes from grade and card_cnt, not from level.
				cardCount_stat_value.Add( type, fcUIUtil.GetHeroAddStatbyCardNumMulti( type, data, this.grade, this.card_cnt ) );
			}
		}	
	}
	
	public void AttachEquip( EQUIPMENT_TYPE type, ulong serial_no )
	{
		// Overwrites an existing slot or adds a new one, so attaching twice to the same type keeps
		// only the last serial number.
		if( lstEquip.ContainsKey( type ) == true )
		{
			// 혹시 모를 오류 방지
			lstEquip[ type ] = serial_no;
		}
		else
		{
			lstEquip.Add( type, serial_no );
		}
	}
	
	public void DetachEquip( EQUIPMENT_TYPE type )
	{
		// Detaching sets the slot to 0 instead of removing the key, so the type stays in the map
		// with serial 0. A type that is absent is left alone.
		if( lstEquip.ContainsKey( type ) == true )
		{
			lstEquip[ type ] = 0;
		}
	}
	
	public void AttachJewel( CostumeType type, ulong serial_no )
	{
		// Same replace-or-add rule as AttachEquip, applied to the jewel map.
		if( lstJewel.ContainsKey( type ) == true)
		{
			// 혹시 모를 오류 방지
			lstJewel[ type ] = serial_no;

		}
		else
		{
			lstJewel.Add( type, serial_no );
		}
	}
	
	public void DetachJewel( CostumeType type )
	{
		// Same as DetachEquip: the key remains, with value 0.
		if( lstJewel.ContainsKey( type ) == true )
		{
			lstJewel[ type ] = 0;
		}
	}
}

/*
 * Reads one card level row keyed by hero rarity and level, then hands it to fcDataManager through
 * SetCardLevelUpData after loading.
 */
using UnityEngine;
public class fcDataInfoCardLevelUp : fcDataInfoBase
{
	public int _cardLevel;
	public int _exp;
	public int _accExp;

	
	public HERO_RARITY_TYPE _heroRarity = HERO_RARITY_TYPE.Common;
	
	public fcDataInfoCardLevelUp()
	{
	} 
	
	public override fcE_DATA_LOAD_RESULT Load( fcDataSheet dataSheet )
	{
		fcE_DATA_LOAD_RESULT data_load_result = base.Load( dataSheet );
		if( data_load_result != fcE_DATA_LOAD_RESULT.OK )
		{
			return data_load_result;
		}
		
		string str_string = string.Empty;

		if ( dataSheet.GetData( "HeroRarity", ref str_string ) == false)
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}
		_heroRarity = fcDataType.GetHeroRarityType( str_string );

		if ( dataSheet.GetData( "CardLevel", ref _cardLevel ) == false)
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}

		// CardExp and CardAccExp fill separate fields, and nothing here derives one from the
		// other.
		if ( dataSheet.GetData( "CardExp", ref _exp ) == false)
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}

		if ( dataSheet.GetData( "CardAccExp", ref _accExp ) == false)
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}

		// A negative CardAccExp is stored as Int32.MaxValue, so -1 becomes 2147483647.
		if( _accExp < 0 )
		{
			_accExp = System.Int32.MaxValue;
		}

		return fcE_DATA_LOAD_RESULT.OK;
	}

	/// <summary>
	/// Always returns true; the registration call is not checked.
	/// </summary>
	public override bool DoSubAfterLoad ()
	{
		fcDataManager.Instance.SetCardLevelUpData( this );
		
		return true;
	}
}

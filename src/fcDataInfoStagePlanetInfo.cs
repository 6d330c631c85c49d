/*
 * Load reads the continent key and icon. Load_Trans fills the name, description and tooltip, each
 * with its text key. DoAfterLoad then registers the entry with the data manager.
 */
using UnityEngine;

// 스테이지 진행도 진행중에 출력되는 Planet Info 
public class fcDataInfoStagePlanetInfo : fcDataInfoBase
{
	public int _continent;
	public string _planet_desc = string.Empty;
	public string _planet_desc_key = string.Empty;

	public string _planet_tooltip = string.Empty;
	public string _planet_tooltip_key = string.Empty;

	public string _planet_icon = string.Empty;

	public fcDataInfoStagePlanetInfo() {}

	public override fcE_DATA_LOAD_RESULT Load( fcDataSheet dataSheet )
	{
		fcE_DATA_LOAD_RESULT result = base.Load( dataSheet );
		if( fcE_DATA_LOAD_RESULT.OK != result )
		return result;

		// 대륙
		if( false == dataSheet.GetData<int>( "ContinentGroupKey", ref _continent ) )
			return fcE_DATA_LOAD_RESULT.FAIL;

		// 지역 icon
		if( false == dataSheet.GetData<string>( "PlanetFeature_Icon", ref _planet_icon ) )
			return fcE_DATA_LOAD_RESULT.FAIL;

		return fcE_DATA_LOAD_RESULT.OK;
	}// end Load()

	public override bool Load_Trans( fcDataSheet dataSheet, bool load_text = true )
	{
		// Each translated field gets both its key and its text. The call results are ignored, and
		// true is always returned.
		Load_Trans_String( dataSheet, "PlanetName", ref _name_key, ref _name, load_text );
		Load_Trans_String( dataSheet, "PlanetDesc", ref _planet_desc_key, ref _planet_desc, load_text );
		Load_Trans_String( dataSheet, "PlanetFeature_ToolTip", ref _planet_tooltip_key, ref _planet_tooltip, load_text );
		return true;
	}


	public override bool DoAfterLoad()
	{
		fcSingleton<fcDataManager>.Instance.AddStagePlanetInfo( this );
		return true;
	}
}// end class fcDataInfoStagePlanetInfo

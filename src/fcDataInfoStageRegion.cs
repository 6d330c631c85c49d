/*
 * Loads one region of a continent, with its lobby hero, icon and four mini-map resources, and
 * registers it with the data manager after loading. IsEnableRegion and EnableLastDifficulty read
 * the player's record for the continent to decide whether the region is open and which difficulty
 * it offers.
 */
using System.Collections.Generic;
using UnityEngine;

public class fcDataInfoStageRegion : fcDataInfoBase
{
	public int _continent;   
	public int _regionKey;
	public string _hero_lobby = string.Empty;
	public List<string> _mini_map_resource = new List<string>();
	public string _region_icon = string.Empty;

	public fcDataInfoStageRegion() {}

	public override fcE_DATA_LOAD_RESULT Load( fcDataSheet dataSheet )
	{
		fcE_DATA_LOAD_RESULT result = base.Load( dataSheet );
		if( fcE_DATA_LOAD_RESULT.OK != result )
			return result;
		
		// 대륙
		if( false == dataSheet.GetData<int>( "ContinentGroupKey", ref _continent ) )
			return fcE_DATA_LOAD_RESULT.FAIL;

		// 지역키
		if( false == dataSheet.GetData<int>( "RegionKey", ref _regionKey ) )
			return fcE_DATA_LOAD_RESULT.FAIL;

		// 사용 영웅
		if( false == dataSheet.GetData<string>( "HeroLobby", ref _hero_lobby ) )
			return fcE_DATA_LOAD_RESULT.FAIL;		
		
		// 지역icon
		if( false == dataSheet.GetData<string>( "RegionIcon", ref _region_icon ) )
			return fcE_DATA_LOAD_RESULT.FAIL;
		
		// 지역 이미지 리소스
		string resource = string.Empty;
		// One local string is reused for all four columns. List positions 0 to 3 follow columns 1
		// to 4, and a failed read leaves earlier entries already in the list.
		if( false == dataSheet.GetData<string>( "MiniMapResource1", ref resource ) )
			return fcE_DATA_LOAD_RESULT.FAIL;		
		_mini_map_resource.Add( resource );
		if( false == dataSheet.GetData<string>( "MiniMapResource2", ref resource ) )
			return fcE_DATA_LOAD_RESULT.FAIL;		
		_mini_map_resource.Add( resource );
		if( false == dataSheet.GetData<string>( "MiniMapResource3", ref resource ) )
			return fcE_DATA_LOAD_RESULT.FAIL;		
		_mini_map_resource.Add( resource );
		if( false == dataSheet.GetData<string>( "MiniMapResource4", ref resource ) )
			return fcE_DATA_LOAD_RESULT.FAIL;		
		_mini_map_resource.Add( resource );

		return fcE_DATA_LOAD_RESULT.OK;
	}

	public override bool Load_Trans( fcDataSheet dataSheet, bool load_text = true )
	{		
		// 지역 이름
		Load_Trans_String( dataSheet, "Name", ref _name_key, ref _name, load_text );

		return true;
	}


	public override bool DoAfterLoad()
	{
		fcSingleton<fcDataManager>.Instance.AddStageRegionData( this );
		return true;
	}

	public bool IsEnableRegion()
	{
		if( false == fcUIUtil.EnableContinent( _continent ) )
			return false;

		StageRecordInfo rec = fcSingleton<fcPlayerInfo>.Instance.GetStageRecord(_continent);
		if( null == rec )
			return false; // 기록이 없다면 첫 시작 스테이지.
		if( true == rec._is_clear )
			return true; // 전체 클리어
		// Any record beyond difficulty 1 opens every region of the continent.
		if( rec._difficulty > 1 )
			return true; // 다음 난이도
		if( _regionKey > rec._region )
			return false; // 캠페인으로 해금 되지 않은 리젼
		
		return true;
	}

	/// <summary>
	/// Returns 1 when there is no record or the region is closed. A region at or below the recorded
	/// region offers the recorded difficulty, and one beyond it offers one less, never below 1.
	/// Example: with a record of difficulty 3 and region 2, region 4 is open (difficulty &gt; 1)
	/// and yields Max(1, 2) = 2.
	/// </summary>
	public int EnableLastDifficulty()
	{
		StageRecordInfo rec = fcSingleton<fcPlayerInfo>.Instance.GetStageRecord(_continent);
		if( null == rec || false == IsEnableRegion() )
			return 1;

		if( rec._region >= _regionKey )
			return rec._difficulty;

		return Mathf.Max(1, rec._difficulty-1);
	}
}

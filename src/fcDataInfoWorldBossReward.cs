/*
 * Loads one reward bracket for world boss ranking: a rank type converted from its string, a rank
 * range and two reward values. It adds no checks or registration beyond the base class.
 */
using UnityEngine;

public class fcDataInfoWorldBossReward : fcDataInfoBase
{
	public WorldBossRankType _rankType;
	public int _minRank;
	public int _maxRank;
	public int _reward0;	// 아이템그룹키 0 or 골드
	public int _reward1;	// 아이템그룹키 1 or 다이아

	public fcDataInfoWorldBossReward(){}

	public override fcE_DATA_LOAD_RESULT Load( fcDataSheet dataSheet )
	{
		fcE_DATA_LOAD_RESULT result = base.Load( dataSheet );
		if( fcE_DATA_LOAD_RESULT.OK != result )
			return result;
		
		string rankType = string.Empty;
		if( false == dataSheet.GetData<string>( "RankType", ref rankType ) )
			return fcE_DATA_LOAD_RESULT.FAIL;
		// Unlike StageType in stage data, the RankType column is required, and the converted value
		// is stored as returned.
		_rankType = fcDataType.GetWorldBossRankType( rankType );
		
		// MinRank and MaxRank are stored as read; no ordering between them is enforced here.
		if( false == dataSheet.GetData<int>( "MinRank", ref _minRank ) )
			return fcE_DATA_LOAD_RESULT.FAIL;

		if( false == dataSheet.GetData<int>( "MaxRank", ref _maxRank ) )
			return fcE_DATA_LOAD_RESULT.FAIL;

		if( false == dataSheet.GetData<int>( "Reward0", ref _reward0 ) )
			return fcE_DATA_LOAD_RESULT.FAIL;

		if( false == dataSheet.GetData<int>( "Reward1", ref _reward1 ) )
			return fcE_DATA_LOAD_RESULT.FAIL;

		return fcE_DATA_LOAD_RESULT.OK;
	}// end Load()
	
	public override bool DoSubAfterLoad ()
	{
		return true;
	}

	public override bool CheckData()
	{
		return base.CheckData();
	}

}// end fcDataInfoWorldBossReward

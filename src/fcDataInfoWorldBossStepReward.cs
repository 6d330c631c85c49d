/*
 * Loads one reward row for a range of world boss steps, taking the reward group key from the
 * Reward column. It adds no registration or checks beyond the base class.
 */
using UnityEngine;


public class fcDataInfoWorldBossStepReward : fcDataInfoBase
{
	public int _minStep;
	public int _maxStep;
	public int _rewardGroupKey;

	public fcDataInfoWorldBossStepReward(){}

	public override fcE_DATA_LOAD_RESULT Load( fcDataSheet dataSheet )
	{
		fcE_DATA_LOAD_RESULT result = base.Load( dataSheet );
		if( fcE_DATA_LOAD_RESULT.OK != result )
			return result;
		
		// Any missing or non-int column fails the row.
		if( false == dataSheet.GetData<int>( "MinStep", ref _minStep ) )
			return fcE_DATA_LOAD_RESULT.FAIL;

		if( false == dataSheet.GetData<int>( "MaxStep", ref _maxStep ) )
			return fcE_DATA_LOAD_RESULT.FAIL;

		// 보상 그룹키
		if( false == dataSheet.GetData<int>( "Reward", ref _rewardGroupKey ) )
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

}

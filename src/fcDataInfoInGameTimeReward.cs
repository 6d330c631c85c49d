/*
 * Reads an in-game time reward row (index, time in seconds and reward group key) and registers it
 * with the manager at the end of Load. Only rows whose three columns all read are registered.
 */
using UnityEngine;

public class fcDataInfoInGameTimeReward : fcDataInfoBase
{
	public int		_index;						// 인게임 보상 인덱스
	public int		_time;						// 보상을 받을 수 있는 시간(초단위)[ex 1분 =>60, 2분 =>120, 5분 =>300, 10분 =>600]
	public int		_rewardGroupKey;			// 그룹 키 값
	
	public fcDataInfoInGameTimeReward()
	{
	}
	public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
	{
		fcE_DATA_LOAD_RESULT t_rt = base.Load(dataSheet);
		if (t_rt != fcE_DATA_LOAD_RESULT.OK) return t_rt;

		if (!dataSheet.GetData("Index", ref _index, false)) return fcE_DATA_LOAD_RESULT.FAIL;
		if (!dataSheet.GetData("Time", ref _time, false)) return fcE_DATA_LOAD_RESULT.FAIL;
		if (!dataSheet.GetData("RewardGroupKey", ref _rewardGroupKey, false)) return fcE_DATA_LOAD_RESULT.FAIL;

		fcSingleton<fcDataManager>.Instance.SetInGameTimeRewardData(this);

		return fcE_DATA_LOAD_RESULT.OK;
		
	}
}

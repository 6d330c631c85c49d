/*
 * Holds one ranking reward row, which gives a reward group key to the placings from _ranking_min
 * to _ranking_max within one ranking group. Load reads the four integer columns after the base
 * load and fails on the first one it cannot read. DoAfterLoad then adds the row to the data
 * manager's region boss ranking reward groups.
 */
using UnityEngine;

//fcDataInfoRankingRewardGroup
public class fcDataInfoRankingRewardGroup : fcDataInfoBase
{
    public int _ranking_group_key = 0;      ///< 보스 그룹 랭킹 그룹 키
    public int _ranking_min = 0;            ///< 최소 순위
    public int _ranking_max = 0;            ///< 최대 순위
    public int _reward_group_key = 0;       ///< 보상 그룹 키

    public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
    {
        fcE_DATA_LOAD_RESULT ret = base.Load(dataSheet);
        if (ret != fcE_DATA_LOAD_RESULT.OK)
            return ret;

        if (dataSheet.GetData<int>("RankingGroupKey", ref _ranking_group_key, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;
        
        if (dataSheet.GetData<int>("Ranking_Min", ref _ranking_min, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<int>("Ranking_Max", ref _ranking_max, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;
        
        if (dataSheet.GetData<int>("RewardGroupKey", ref _reward_group_key, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        return fcE_DATA_LOAD_RESULT.OK;
    }

    public override bool DoAfterLoad()
    {
        // Registration happens after loading rather than inside Load, so only rows that loaded are
        // added.
        fcSingleton<fcDataManager>.Instance.AddRegionBossRankingRewardGroup(this);

        return true;
    }
}

/*
 * Holds one region reward row: continent, region, difficulty and five reward group keys read from
 * the columns RegionRewardGroupKey_0 to RegionRewardGroupKey_4. Load reads them after the base
 * load and fails on the first column it cannot read. GetRewardGroupKeyFromLevel maps a level from
 * 1 to 5 onto one of the five keys.
 */
using UnityEngine;

public class fcDataInfoRegionReward : fcDataInfoBase
{
    public int _continent = 0;
    public int _region_key = 0;
    public int _difficulty = 0;

    /// <summary>
    /// Each key is indexed one below the level that selects it, so level 1 selects key0 and level 5
    /// selects key4.
    /// </summary>
    public int _region_reward_group_key0 = 0;
    public int _region_reward_group_key1 = 0;
    public int _region_reward_group_key2 = 0;
    public int _region_reward_group_key3 = 0;
    public int _region_reward_group_key4 = 0;

    public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
    {
        fcE_DATA_LOAD_RESULT ret = base.Load(dataSheet);
        if (ret != fcE_DATA_LOAD_RESULT.OK)
            return ret;

        if (dataSheet.GetData<int>("ContinentGroupKey", ref _continent, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<int>("RegionKey", ref _region_key, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<int>("Difficulty", ref _difficulty, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<int>("RegionRewardGroupKey_0", ref _region_reward_group_key0, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<int>("RegionRewardGroupKey_1", ref _region_reward_group_key1, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<int>("RegionRewardGroupKey_2", ref _region_reward_group_key2, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<int>("RegionRewardGroupKey_3", ref _region_reward_group_key3, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<int>("RegionRewardGroupKey_4", ref _region_reward_group_key4, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        return fcE_DATA_LOAD_RESULT.OK;
    }

    public int GetRewardGroupKeyFromLevel(int level)
    {
        // For example, level 3 returns _region_reward_group_key2. Levels 0, 6 or any negative
        // value return 0, so a result of 0 can mean either an out-of-range level or a column that
        // holds 0.
        switch (level)
        {
            case 1:                                           return _region_reward_group_key0;
            case 2:                                           return _region_reward_group_key1;
            case 3:                                           return _region_reward_group_key2;
            case 4:                                           return _region_reward_group_key3;
            case 5:                                           return _region_reward_group_key4;
            default:                                          return 0;
        }
    }
}

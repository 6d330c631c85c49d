/*
 * Holds one region boss group row: a group key, a level range and a ranking group key. Load reads
 * the four integer columns after the base load and fails on the first one it cannot read.
 * DoAfterLoad adds the row to the data manager's region boss groups. The RankingGroupKey column
 * has the same name as the one read by the ranking reward rows.
 */
using UnityEngine;

//fcDataInfoRegionBossGroup
public class fcDataInfoRegionBossGroup : fcDataInfoBase
{
    public int _region_boss_group_key = 0;      ///< 보스들의 전투 그룹 키
    public int _min_level = 0;                  ///< 최소 레벨
    public int _max_level = 0;                  ///< 최대 레벨
    public int _ranking_group_key = 0;          ///< 지역 보스의 순위 그룹 키

    public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
    {
        fcE_DATA_LOAD_RESULT ret = base.Load(dataSheet);
        if (ret != fcE_DATA_LOAD_RESULT.OK)
            return ret;

        if (dataSheet.GetData<int>("RegionBossGroupKey", ref _region_boss_group_key, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<int>("MinLevel", ref _min_level, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<int>("MaxLevel", ref _max_level, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<int>("RankingGroupKey", ref _ranking_group_key, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        return fcE_DATA_LOAD_RESULT.OK;
    }

    public override bool DoAfterLoad()
    {
        // Registration happens after loading, so only rows whose Load succeeded are added.
        fcSingleton<fcDataManager>.Instance.AddRegionBossGroup(this);

        return true;
    }
}

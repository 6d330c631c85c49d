/*
 * Reads one notorious boss reward row: a rank type, a minimum and maximum rank, and a gold amount.
 * Load does not compare the two rank bounds, and DoAfterLoad only defers to the base class.
 */
using UnityEngine;

public class fcDataInfoNotoriousBossReward : fcDataInfoBase
{
    /// <summary>
    /// Set from the RankType text through fcDataType.GetNotoriousBossRankType, via a local string.
    /// </summary>
    public NotoriousBossRankType _rankType;
    public int _rank_min;
    public int _rank_max;
    public int _rewardGold;

    public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
    {
        fcE_DATA_LOAD_RESULT ret = base.Load(dataSheet);
        if (ret != fcE_DATA_LOAD_RESULT.OK)
            return ret;

        string strSheet = string.Empty;
        if (!dataSheet.GetData<string>("RankType", ref strSheet)) return fcE_DATA_LOAD_RESULT.FAIL;
        this._rankType = fcDataType.GetNotoriousBossRankType(strSheet);

        if (!dataSheet.GetData<int>("Rank_Min", ref this._rank_min)) return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<int>("Rank_Max", ref this._rank_max)) return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<int>("Reward_Gold", ref this._rewardGold)) return fcE_DATA_LOAD_RESULT.FAIL;

        return fcE_DATA_LOAD_RESULT.OK;
    }

    public override bool DoAfterLoad()
    {
        return base.DoAfterLoad();
    }
}

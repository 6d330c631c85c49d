/*
 * Loads an outpost reward row: a RewardExp value and seven int columns, Reward0 to Reward6,
 * appended in that order to lstReward, so index i holds column Reward i. Registration with the
 * data manager waits for DoSubAfterLoad instead of happening in Load, and CheckData accepts every
 * row.
 */
using System.Collections.Generic;

public class fcDataInfoOutpostReward : fcDataInfoBase
{
    private List<int> _lstReward = new List<int>();
    /// <summary>
    /// Returns the list itself, not a copy, so callers share the loaded values and can change them.
    /// </summary>
    public List<int> lstReward
    {
        get { return _lstReward; }
    }

    public int rewardExp;

    public fcDataInfoOutpostReward()
	{ }

    public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
    {
        fcE_DATA_LOAD_RESULT result = base.Load(dataSheet);
        if (result != fcE_DATA_LOAD_RESULT.OK)
        {
            return result;
        }
       
        if (!dataSheet.GetData("RewardExp", ref rewardExp))
        {
            return fcE_DATA_LOAD_RESULT.FAIL;
        }

        // tmp is reused for every column, and each value is added to the list before the next read
        // overwrites it; if a later column fails, the values already added stay in the list.
        int tmp = 0;
        if (!dataSheet.GetData("Reward0", ref tmp))
        {
            return fcE_DATA_LOAD_RESULT.FAIL;
        }
        _lstReward.Add(tmp);

        if (!dataSheet.GetData("Reward1", ref tmp))
        {
            return fcE_DATA_LOAD_RESULT.FAIL;
        }
        _lstReward.Add(tmp);

        if (!dataSheet.GetData("Reward2", ref tmp))
        {
            return fcE_DATA_LOAD_RESULT.FAIL;
        }
        _lstReward.Add(tmp);

        if (!dataSheet.GetData("Reward3", ref tmp))
        {
            return fcE_DATA_LOAD_RESULT.FAIL;
        }
        _lstReward.Add(tmp);

        if (!dataSheet.GetData("Reward4", ref tmp))
        {
            return fcE_DATA_LOAD_RESULT.FAIL;
        }
        _lstReward.Add(tmp);

        if (!dataSheet.GetData("Reward5", ref tmp))
        {
            return fcE_DATA_LOAD_RESULT.FAIL;
        }
        _lstReward.Add(tmp);

        if (!dataSheet.GetData("Reward6", ref tmp))
        {
            return fcE_DATA_LOAD_RESULT.FAIL;
        }
        _lstReward.Add(tmp);


        return fcE_DATA_LOAD_RESULT.OK;
    }

    public override bool DoSubAfterLoad()
    {
        fcSingleton<fcDataManager>.Instance.SetOutpostRewardData(this);

        return true;
    }

    public override bool CheckData()
    {
        // 정상 데이터로 본다        
        return true;
    }
}

/*
 * Reads a single LevelUpGold amount per row and returns FAIL when that column cannot be read;
 * DoSubAfterLoad does nothing beyond reporting success.
 */
using UnityEngine;

public class fcDataInfoSkillLevelUpCost : fcDataInfoBase
{
    public int _levelUpGold;

    public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
    {
        fcE_DATA_LOAD_RESULT _ret_load = base.Load(dataSheet);

        if (_ret_load != fcE_DATA_LOAD_RESULT.OK)
            return _ret_load;

        if (dataSheet.GetData<int>("LevelUpGold", ref _levelUpGold) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;
        

        return fcE_DATA_LOAD_RESULT.OK;
    }

    public override bool DoSubAfterLoad()
    {
        return true;
    }

}

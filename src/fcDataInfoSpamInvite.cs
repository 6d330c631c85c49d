/*
 * Reads one invite row of six integer columns after the base class load: continent, difficulty,
 * region, stage, invite value and reward group key.
 */
using UnityEngine;

public class fcDataInfoSpamInvite : fcDataInfoBase {    
    public int _continet;
    public int _difficulty;
    public int _region;
    public int _stage;
    public int _inviteValue;
    public int _rewardGroupKey;
    
    public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet) {

        base.Load(dataSheet);
        
        // Columns are read in a fixed order, and the first unreadable one returns FAIL while
        // fields read before it stay set.
        if ( dataSheet.GetData<int>("Continent", ref _continet) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;
                
        if ( dataSheet.GetData<int>("Difficulty", ref _difficulty) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if ( dataSheet.GetData<int>("Region", ref _region) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if ( dataSheet.GetData<int>("Stage", ref _stage) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if ( dataSheet.GetData<int>("InviteValue", ref _inviteValue) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if ( dataSheet.GetData<int>("RewardGroupKey", ref _rewardGroupKey) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        return fcE_DATA_LOAD_RESULT.OK;
    }
}

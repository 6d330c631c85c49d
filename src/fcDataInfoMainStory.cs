/*
 * Loads one main-story entry: where it sits (continent group, region, difficulty), the stage key
 * that unlocks it, its sequence number, and translated ment text. Load registers the record with
 * fcDataManager once all five integer columns are read, and Load_Trans fills the text separately.
 */
using UnityEngine;

public class fcDataInfoMainStory : fcDataInfoBase
{
    public int _continentGroupKey;
    public int _regionKey;
    public int _difficultyKey;
    public int _unLockStageKey;
    public int _sequenceNum;

    private string _mainStoryMentTextKey = string.Empty;
    public string _mainStoryMentText = string.Empty;
    
    public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
    {
        fcE_DATA_LOAD_RESULT ret = base.Load(dataSheet);
        if (ret != fcE_DATA_LOAD_RESULT.OK)
            return ret;

        if (!dataSheet.GetData<int>("ContinentGroupKey", ref this._continentGroupKey))
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<int>("RegionKey", ref this._regionKey))
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<int>("Difficulty", ref this._difficultyKey))
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<int>("UnlockStageKey", ref this._unLockStageKey))
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<int>("SequenceNum", ref this._sequenceNum))
            return fcE_DATA_LOAD_RESULT.FAIL;

        // Registration sits after the last read, so a row that fails any column returns FAIL
        // without being registered.
        fcSingleton<fcDataManager>.Instance.SetMainStory(this);

        return fcE_DATA_LOAD_RESULT.OK;
    }

    public override bool Load_Trans(fcDataSheet dataSheet, bool load_text = true)
    {
        // The key and its translated text both go through the base helper, and load_text is passed
        // on unchanged.
        base.Load_Trans_String(dataSheet, "MainStoryMentText", ref this._mainStoryMentTextKey, ref this._mainStoryMentText, load_text);

        return true;
    }
}

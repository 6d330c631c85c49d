/*
 * Maps one hero stat type to its display text. Load converts ParamType through
 * fcDataType.GetHeroStatType and registers the object with fcDataManager. Load_Trans puts the
 * ParamName text into the shared name fields before loading the base labels.
 */
using UnityEngine;

public class fcDataInfoSkillParamText : fcDataInfoSkillText
{
    /// <summary>
    /// Count remains only if Load returns before ParamType is parsed.
    /// </summary>
    public HERO_STAT_TYPE _paramType = (HERO_STAT_TYPE.Count);

    public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
    {
        fcE_DATA_LOAD_RESULT _ret_load = base.Load(dataSheet);

        if (_ret_load != fcE_DATA_LOAD_RESULT.OK)
            return _ret_load;

        string _strType = string.Empty;

        if (dataSheet.GetData<string>("ParamType", ref _strType) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        _paramType = fcDataType.GetHeroStatType(_strType);

        fcSingleton<fcDataManager>.Instance.SetHeroStatParamText(this);

        return fcE_DATA_LOAD_RESULT.OK;
    }

    public override bool Load_Trans(fcDataSheet dataSheet, bool load_text = true)
    {
        Load_Trans_String(dataSheet, "ParamName", ref _strSkillTextKey, ref _strSkillTextName, load_text);

        base.Load_Trans(dataSheet, load_text);

        return true;
    }
}

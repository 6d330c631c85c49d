/*
 * Adds an abnormal type, a rounding digit count and a tip string to the shared skill text labels
 * for one abnormal effect row. Load parses the AbnormalType and Round columns. Only after both
 * reads succeed does it register the object with fcDataManager through SetSkillAbnormalText.
 */
using UnityEngine;

public class fcDataInfoSkillAbnormalText : fcDataInfoSkillText
{
    public fcE_ABNORMAL_TYPE _abnormalType;
    public int _stat_decimal_point;

    public string _skill_tip_key = string.Empty;

    public string _skill_tip = string.Empty;

    public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
    {
        fcE_DATA_LOAD_RESULT _ret_load = base.Load(dataSheet);

        if (_ret_load != fcE_DATA_LOAD_RESULT.OK)
            return _ret_load;

        string strType = string.Empty;

        if (dataSheet.GetData<string>("AbnormalType", ref strType) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        _abnormalType = fcDataType.GetAbnormalType(strType);
        

        if (dataSheet.GetData<int>("Round", ref _stat_decimal_point) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        fcSingleton<fcDataManager>.Instance.SetSkillAbnormalText(this);

        return fcE_DATA_LOAD_RESULT.OK;
    }

    public override bool Load_Trans(fcDataSheet dataSheet, bool load_text = true)
    {
        // The AbnormalName text goes into the name fields inherited from fcDataInfoSkillText
        // before the base call loads the shared numeric labels.
        Load_Trans_String(dataSheet, "AbnormalName", ref _strSkillTextKey, ref _strSkillTextName, load_text);

        base.Load_Trans(dataSheet, load_text);

        Load_Trans_String(dataSheet, "SkillTip", ref _skill_tip_key, ref _skill_tip, load_text);

        return true;
    }
}

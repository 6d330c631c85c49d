/// <summary>
/// Holds pairs of translation key and translated text for the labels that skill text rows share:
/// time, damage, parameter, area, force and activation rate. Load_Trans fills each pair from the
/// column of the matching label through Load_Trans_String and passes load_text through unchanged.
/// The first pair, _strSkillTextKey and _strSkillTextName, is not filled here; the subclasses fill
/// it from their own name column before calling this method. The method ignores the result of each
/// column read and always returns true.
/// </summary>
public class fcDataInfoSkillText : fcDataInfoBase
{
    public string _strSkillTextKey = string.Empty;
    public string _strSkillTextName = string.Empty;

    public string _strTimeSecondKey = string.Empty;
    public string _strTimeSecond = string.Empty;

    public string _strTimeTickSecondKey = string.Empty;
    public string _strTimeTickSecond = string.Empty;

    public string _strDamageABSKey = string.Empty;
    public string _strDamageABS = string.Empty;

    public string _strDamagePCTKey = string.Empty;
    public string _strDamagePCT = string.Empty;

    public string _strParamValueABSKey = string.Empty;
    public string _strParamValueABS = string.Empty;

    public string _strParamValuePCTKey = string.Empty;
    public string _strParamValuePCT = string.Empty;

    public string _strAreaRadiusKey = string.Empty;
    public string _strAreaRadius = string.Empty;

    public string _strAreaRadiusValue_OurAllKey = string.Empty;
    public string _strAreaRadiusValue_OurAll = string.Empty;

    public string _strAreaRadiusValue_EnemyAllKey = string.Empty;
    public string _strAreaRadiusValue_EnemyAll = string.Empty; 

    public string _strAreaCylinderWidthKey = string.Empty;
    public string _strAreaCylinderWidth = string.Empty;

    public string _strForceHeightKey = string.Empty;
    public string _strForceHeight = string.Empty;

    public string _strForceDistancePlusKey = string.Empty;
    public string _strForceDistancePlus = string.Empty;

    public string _strForceDistanceMinusKey = string.Empty;
    public string _strForceDistanceMinus = string.Empty;

    public string _strActiveRateKey = string.Empty;
    public string _strActiveRate = string.Empty;

    public override bool Load_Trans(fcDataSheet dataSheet, bool load_text = true)
    {
        Load_Trans_String(dataSheet, "TimeSecond", ref _strTimeSecondKey, ref _strTimeSecond, load_text);
        Load_Trans_String(dataSheet, "TimeTickSecond", ref _strTimeTickSecondKey, ref _strTimeTickSecond, load_text);
        Load_Trans_String(dataSheet, "DmgABS", ref _strDamageABSKey, ref _strDamageABS, load_text);
        Load_Trans_String(dataSheet, "DmgPCT", ref _strDamagePCTKey, ref _strDamagePCT, load_text);
        Load_Trans_String(dataSheet, "ParamValueABS", ref _strParamValueABSKey, ref _strParamValueABS, load_text);
        Load_Trans_String(dataSheet, "ParamValuePCT", ref _strParamValuePCTKey, ref _strParamValuePCT, load_text);
        Load_Trans_String(dataSheet, "AreaRadius", ref _strAreaRadiusKey, ref _strAreaRadius, load_text);
        Load_Trans_String(dataSheet, "AreaRadiusValue_OurAll", ref _strAreaRadiusValue_OurAllKey, ref _strAreaRadiusValue_OurAll, load_text);
        Load_Trans_String(dataSheet, "AreaRadiusValue_EnemyAll", ref _strAreaRadiusValue_EnemyAllKey, ref _strAreaRadiusValue_EnemyAll, load_text);
        Load_Trans_String(dataSheet, "AreaCylinderWidth", ref _strAreaCylinderWidthKey, ref _strAreaCylinderWidth, load_text);
        Load_Trans_String(dataSheet, "ForceHeight", ref _strForceHeightKey, ref _strForceHeight, load_text);
        Load_Trans_String(dataSheet, "ForceDistance_Plus", ref _strForceDistancePlusKey, ref _strForceDistancePlus, load_text);
        Load_Trans_String(dataSheet, "ForceDistance_Minus", ref _strForceDistanceMinusKey, ref _strForceDistanceMinus, load_text);
        Load_Trans_String(dataSheet, "ActiveRate", ref _strActiveRateKey, ref _strActiveRate, load_text);
        
        return true;
    }
}

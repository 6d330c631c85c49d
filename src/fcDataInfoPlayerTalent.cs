/// <summary>
/// 플레이어 달성 보상에 대한 데이터 정의 
/// 각 레벨 구간별 얻을 포인트 정의에 대한 정보 
/// </summary>
public class fcDataInfoPlayerTalent : fcDataInfoBase
{
    public int _groupNum;
    public int _playerLevel;
    public int _talentLevel;
    public int _talentCost;
    public float _statValue;
    /// <summary>
    /// Class and stat type start at Count and get their values from fcDataType lookups of the Class
    /// and StatType text in Load.
    /// </summary>
    public fcE_HERO_CLASS _heroClass = fcE_HERO_CLASS.Count;
    public HERO_STAT_TYPE _addStatType = HERO_STAT_TYPE.Count;
    public string _iconName = string.Empty;

    public fcDataInfoPlayerTalent()
    {}

    /// <summary>
    /// Class is read first, then the numeric columns, stat type, value and icon. Any missing column
    /// returns FAIL before the row is registered, because SetPlayerTalentData is called only after
    /// the last read succeeds.
    /// </summary>
    public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
    {
        fcE_DATA_LOAD_RESULT result = base.Load(dataSheet);
        if (result != fcE_DATA_LOAD_RESULT.OK)
        {
            return result;
        }

        string heroClassStr = string.Empty;
        if(!dataSheet.GetData("Class", ref heroClassStr))
        {
            return fcE_DATA_LOAD_RESULT.FAIL;
        }
        _heroClass = fcDataType.GetHeroClass(heroClassStr);

        if (!dataSheet.GetData("GroupNum", ref _groupNum))
        {
            return fcE_DATA_LOAD_RESULT.FAIL;
        }
        
        if (!dataSheet.GetData("PlayerLevel", ref _playerLevel))
        {
            return fcE_DATA_LOAD_RESULT.FAIL;
        }

        if (!dataSheet.GetData("TalentLevel", ref _talentLevel))
        {
            return fcE_DATA_LOAD_RESULT.FAIL;
        }

        if (!dataSheet.GetData("TalentCost", ref _talentCost))
        {
            return fcE_DATA_LOAD_RESULT.FAIL;
        }

        string statTypeStr = string.Empty;
        if (!dataSheet.GetData("StatType", ref statTypeStr))
        {
            return fcE_DATA_LOAD_RESULT.FAIL;
        }
        _addStatType = fcDataType.GetHeroStatType(statTypeStr); 

        if (!dataSheet.GetData("StatValue", ref _statValue))
        {
            return fcE_DATA_LOAD_RESULT.FAIL;
        }

        if (!dataSheet.GetData("Icon", ref _iconName))
        {
            return fcE_DATA_LOAD_RESULT.FAIL;
        }

        fcSingleton<fcDataManager>.Instance.SetPlayerTalentData(this);

        return fcE_DATA_LOAD_RESULT.OK;
    }

    /// <summary>
    /// Formats _statValue exactly as loaded, with no percent scaling, so 0.05 is shown as
    /// FloatToString renders 0.05 rather than as 5.
    /// </summary>
    public string GetStatValueString()
    {
        return fcUIUtil.FloatToString(_statValue);
    }
}

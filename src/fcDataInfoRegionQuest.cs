/*
 * Reads one region quest row: continent, region, group number, difficulty, condition with its key
 * and value, reward group and shortcut. Load runs the base load, then reads each column and
 * returns FAIL at the first one that is missing. It also fails when the condition or shortcut
 * string maps to the Count sentinel. Once every column is read, Load registers the row with the
 * data manager right away, with no check on its type. Load_Trans fills the name, description and
 * count message text.
 */
using UnityEngine;

public class fcDataInfoRegionQuest : fcDataInfoBase
{
    public int _questContinentKey = 0;
    public int _questRegionKey = 0;
    public int _groupNum = 0;
    public int _questDifficultykey = 0;
    public int _regionQuestCondition_Key = 0;
    public int _regionQuestCondition_Value = 0;
    public int _rewardGroupKey = 0;
    public int _shortcutStageKey = 0;

    public string _description = string.Empty;
    public string _description_key = string.Empty;
    public string _countMessage = string.Empty;
    public string _countMessage_key = string.Empty;
    /// <summary>
    /// Count marks a value not yet parsed, and Load rejects a row that leaves either enum at Count.
    /// </summary>
    public RegionQuestConditon _regionQuestCondition = RegionQuestConditon.Count;
    public ShortcutContent _shortcutContent = ShortcutContent.Count;

    public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
    {
        fcE_DATA_LOAD_RESULT ret = base.Load(dataSheet);
        if (ret != fcE_DATA_LOAD_RESULT.OK)
            return ret;

        // One buffer serves both string columns and is overwritten before each conversion.
        string str = string.Empty;

        if (dataSheet.GetData<int>("QuestContinentKey", ref _questContinentKey, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<int>("QuestRegionKey", ref _questRegionKey, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<int>("GroupNum", ref _groupNum, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<int>("QuestDifficultyKey", ref _questDifficultykey, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<string>("RegionQuestCondition", ref str, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        // A condition string that GetRegionQuestCondition maps to Count is treated as
        // unrecognized.
        _regionQuestCondition = fcDataType.GetRegionQuestCondition(str);
        if (_regionQuestCondition == RegionQuestConditon.Count)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<int>("RegionQuestCondition_Key", ref _regionQuestCondition_Key, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<int>("RegionQuestCondition_Value", ref _regionQuestCondition_Value, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<int>("RewardGroupKey", ref _rewardGroupKey, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<int>("ShortcutStageKey", ref _shortcutStageKey, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<string>("ShortcutContent", ref str, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        // The shortcut string is converted the same way, and a Count result fails the row.
        _shortcutContent = fcDataType.GetShortcutContent(str);
        if (_shortcutContent == ShortcutContent.Count)
            return fcE_DATA_LOAD_RESULT.FAIL;

        // Every row that gets this far is registered, unlike quest rows, which are sorted by type
        // first.
        fcSingleton<fcDataManager>.Instance.SetRegionQuestData(this);

        return fcE_DATA_LOAD_RESULT.OK;
    }

    public override bool DoSubAfterLoad()
    {
        return true;
    }

    public override bool Load_Trans(fcDataSheet dataSheet, bool load_text = true)
    {
        // Each call fills a key and text pair, and load_text is passed through to all three.
        Load_Trans_String(dataSheet, "Name",            ref _name_key, ref _name, load_text);
        Load_Trans_String(dataSheet, "Desc",            ref _description_key, ref _description, load_text);
        Load_Trans_String(dataSheet, "CountMessage",    ref _countMessage_key, ref _countMessage, load_text);

        return true;
    }

    public override bool CheckData()
    {
        return true;
    }
}

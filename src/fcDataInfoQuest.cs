/*
 * Reads one quest row from a data sheet and registers it with the data manager as either a normal
 * quest or an achievement. Load runs the base load first, then reads each column in turn and stops
 * with FAIL at the first column it cannot read. It also fails when a type, condition or shortcut
 * string maps to the Count sentinel. Registration happens only after every column has succeeded.
 * Load_Trans fills the name and description text separately from Load.
 */
using UnityEngine;

public class fcDataInfoQuest : fcDataInfoBase
{
    public int _questGroupNum = 0;
    public int _questGroupStep = 0;
    public int _questConditionKey = 0;
    public int _questConditionValue = 0;
    public int _rewardGroupKey = 0;
    public int _shortcutStageKey = 0;

    /// <summary>
    /// Count marks a value not yet parsed; Load rejects a row that leaves any of these three enums
    /// at Count.
    /// </summary>
    public QuestType _questType = QuestType.Count;
    public string _description = string.Empty;
    public string _description_key = string.Empty;
    public QuestCondition _questCondition = QuestCondition.Count;
    public ShortcutContent _shortcutContent = ShortcutContent.Count;
    public bool _isVisible = true;

    public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
    {
        fcE_DATA_LOAD_RESULT ret = base.Load(dataSheet);
        if (ret != fcE_DATA_LOAD_RESULT.OK)
            return ret;

        // One buffer is reused for every string column, and each read overwrites it before the
        // value is converted.
        string str = string.Empty;

        if (dataSheet.GetData<string>("QuestType", ref str, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        _questType = fcDataType.GetQuestType(str);
        // A type string that GetQuestType maps to Count is treated as unrecognized and fails the
        // row.
        if (_questType == QuestType.Count)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<int>("QuestGroupNum", ref _questGroupNum, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<int>("QuestGroupStep", ref _questGroupStep, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<string>("QuestCondition", ref str, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        // The condition string is checked the same way, and a Count result fails the row.
        _questCondition = fcDataType.GetQuestCondition(str);
        if (_questCondition == QuestCondition.Count)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<int>("QuestCondition_Key", ref _questConditionKey, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<int>("QuestCondition_Value", ref _questConditionValue, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<int>("RewardGroupKey", ref _rewardGroupKey, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<int>("ShortcutStageKey", ref _shortcutStageKey, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<string>("ShortcutContent", ref str, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        // The shortcut string is checked the same way, and a Count result fails the row.
        _shortcutContent = fcDataType.GetShortcutContent(str);
        if (_shortcutContent == ShortcutContent.Count)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<bool>("IsVisible", ref _isVisible, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        // Rows of any other quest type still load OK but are not registered in either list here.
        if (_questType == QuestType.NormalQuest)
            fcSingleton<fcDataManager>.Instance.SetQuestData(this);
        else if (_questType == QuestType.Achievement)
            fcSingleton<fcDataManager>.Instance.SetAchievementData(this);

        return fcE_DATA_LOAD_RESULT.OK;
    }

    public override bool DoSubAfterLoad()
    {
        return true;
    }

    public override bool Load_Trans(fcDataSheet dataSheet, bool load_text = true)
    {
        // Each call fills a key and text pair, and load_text is passed through unchanged.
        Load_Trans_String(dataSheet, "Name", ref _name_key, ref _name, load_text);
        Load_Trans_String(dataSheet, "Desc", ref _description_key, ref _description, load_text);

        return true;
    }

    public override bool CheckData()
    {
        return true;
    }
}

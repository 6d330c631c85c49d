/*
 * Reads one event dungeon row from a data sheet into public fields: the deck type, five deck-type
 * value pairs, the reward condition, four reward tiers, the stage key, the play count cap, the
 * event coin key and a resource image name. Load reads the columns in a fixed order and returns
 * FAIL at the first column GetData cannot read, so fields read before that point keep their new
 * values. Load_Trans fills the translated name and story description separately, so those text
 * fields stay empty until it runs.
 */
using System.Collections.Generic;
using UnityEngine;

public class fcDataInfoEventDungeon : fcDataInfoBase
{
    public fcE_EventDungeonDeckType _eventDungeonDeckType;
    public fcE_EventDungeonRewardCondition _eventDungeonRewawrdCondition;

    public string _storyDescription_key = string.Empty;
    public string _storyDescription = string.Empty;

    /// <summary>
    /// Five slots, matching the loop in Load; index i holds the column with suffix i+1 and is
    /// paired with the same index in _eventDungeonDeckTypeValue2.
    /// </summary>
    public fcE_EventDungeonDeckTypeValue[] _eventDungeonDeckTypeValue1 = new fcE_EventDungeonDeckTypeValue[5];
    public int[] _eventDungeonDeckTypeValue2 = new int[5];

    /// <summary>
    /// Load adds four entries to each list, one per reward tier; index i comes from the column
    /// ending in _{i+1}.
    /// </summary>
    public List<int> _lstRewardGroupKey = new List<int>();
    public List<int> _lstEventCoinValue = new List<int>();
    public List<int> _lstAhievePointValue = new List<int>();

    public int _stageKey;
    public int _maxDungeonPlayCount;
    public int _eventCoinKey;

    public string _eventDungeonResImg = string.Empty;

    public fcDataInfoEventDungeon()
    {

    }

    //로딩 함수

    public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
    {
        fcE_DATA_LOAD_RESULT data_load_result = base.Load(dataSheet);


        string str_deck_type = string.Empty;
        if (dataSheet.GetData<string>("EventDeckType", ref str_deck_type, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        _eventDungeonDeckType = fcDataType.GetEventDungeonDeckType(str_deck_type);

        // Each pass reads one string column and one int column for a slot; for i = 0 the names are
        // "EventDeckTypeValue_1_String" and "EventDeckTypeValue_1_Int".
        for (int i = 0; i < 5; i++)
        {
            string str_deck_type_value_1 = string.Empty;
            if (dataSheet.GetData<string>(string.Format("EventDeckTypeValue_{0}_String", i + 1), ref str_deck_type_value_1, false) == false)
                return fcE_DATA_LOAD_RESULT.FAIL;

            _eventDungeonDeckTypeValue1[i] = fcDataType.GetEventDungeonDeckTypeValue(str_deck_type_value_1);

            int deck_type_value_2 = 0;
            if (dataSheet.GetData<int>(string.Format("EventDeckTypeValue_{0}_Int", i + 1), ref deck_type_value_2, false) == false)
                return fcE_DATA_LOAD_RESULT.FAIL;

            _eventDungeonDeckTypeValue2[i] = deck_type_value_2;
        }

        string str_event_rewardCondition = string.Empty;
        if (dataSheet.GetData<string>("RewardCondition", ref str_event_rewardCondition, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        _eventDungeonRewawrdCondition = fcDataType.GetEventDungeonRewardCondition(str_event_rewardCondition);

        _lstRewardGroupKey.Clear();
        _lstAhievePointValue.Clear();

        // Four reward tiers; each tier appends a reward group key, a coin value and an achieve
        // point value, so the three lists grow in step.
        for (int i = 0; i < 4; i++)
        {

            int rewardGroupkey = 0;
            if (dataSheet.GetData<int>(string.Format("RewardGroupKey_{0}", i + 1), ref rewardGroupkey, false) == false)
                return fcE_DATA_LOAD_RESULT.FAIL;
            _lstRewardGroupKey.Add(rewardGroupkey);

            int eventCoinValue = 0;
            if (dataSheet.GetData<int>(string.Format("EventCoinValue_{0}", i + 1), ref eventCoinValue, false) == false)
                return fcE_DATA_LOAD_RESULT.FAIL;
            _lstEventCoinValue.Add(eventCoinValue);

            int achievePointValue = 0;
            if (dataSheet.GetData<int>(string.Format("AchievePointValue_{0}", i + 1), ref achievePointValue, false) == false)
                return fcE_DATA_LOAD_RESULT.FAIL;
            _lstAhievePointValue.Add(achievePointValue);
        }

        if (dataSheet.GetData<int>("EventDungeonStageKey", ref _stageKey, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<int>("DungeonPlayCount", ref _maxDungeonPlayCount, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<int>("EventCoinKey", ref _eventCoinKey, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        // The image name is read straight into the field; if the column is missing, FAIL is
        // returned after all earlier fields were already set.
        if (dataSheet.GetData<string>("EventDungeonResImg", ref _eventDungeonResImg, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;


        return fcE_DATA_LOAD_RESULT.OK;
    }
    /// <summary>
    /// Reads the name and story description as key and text pairs through Load_Trans_String and
    /// reports success whatever those calls return.
    /// </summary>
    public override bool Load_Trans(fcDataSheet dataSheet, bool load_text = true)
    {
        Load_Trans_String(dataSheet, "EventDungeonName", ref _name_key, ref _name, load_text);
        Load_Trans_String(dataSheet, "EventDungeonStroyDesc", ref _storyDescription_key, ref _storyDescription, load_text);


        return true;
    }
}

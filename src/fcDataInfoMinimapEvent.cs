/*
 * Reads one minimap event row: the player level and object index, the continent group and region,
 * an appear-time range, and whether an advertising pop-up applies. It also reads basic and ad
 * reward group keys and an appear condition made of a type and a value. Every column is required,
 * and the first missing one makes Load return FAIL.
 */
using System;
using UnityEngine;

public class fcDataInfoMinimapEvent : fcDataInfoBase
{
    public int _player_level;
    public int _object_index;
    public int _continent_group_key;
    public int _region_key;
    public int _appear_time_min;
    /// <summary>
    /// Min and max are read as separate columns, and Load does not check that min is at most max.
    /// </summary>
    public int _appear_time_max;
    public bool _advertising_pop_up;
    public int _reward_group_key_basic;
    public int _reward_group_key_ad;

    public int _appear_condition_value;
    public fcE_AppearCondition_Type _appear_condtion_type;

    public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
    {
        fcE_DATA_LOAD_RESULT ret = base.Load(dataSheet);
        if (ret != fcE_DATA_LOAD_RESULT.OK)
            return ret;

        if (!dataSheet.GetData<int>("PlayerLevel", ref this._player_level))
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<int>("ObjectIndex", ref this._object_index))
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<int>("ContinentGroupKey", ref this._continent_group_key))
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<int>("RegionKey", ref this._region_key))
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<int>("AppearTimeMin", ref this._appear_time_min))
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<int>("AppearTimeMax", ref this._appear_time_max))
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<bool>("AdvertisingPopUp", ref this._advertising_pop_up))
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<int>("RewardGroupKey_Basic", ref this._reward_group_key_basic))
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<int>("RewardGroupKey_Ad", ref this._reward_group_key_ad))
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<int>("AppearConditionValue", ref this._appear_condition_value))
            return fcE_DATA_LOAD_RESULT.FAIL;

        string sValue = string.Empty;
        if (!dataSheet.GetData<string>("AppearCondition", ref sValue))
            return fcE_DATA_LOAD_RESULT.FAIL;
        // The text must name a fcE_AppearCondition_Type member with exact letter case, because
        // Enum.Parse is called here without ignoreCase. No exception handling surrounds this call.
        this._appear_condtion_type = (fcE_AppearCondition_Type)Enum.Parse(typeof(fcE_AppearCondition_Type), sValue);

        // ret is still OK here, because any other value was already returned earlier.
        return ret;
    }
}

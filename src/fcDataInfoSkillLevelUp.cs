/*
 * Describes one level of a skill level-up group. Load reads the per-level timing, damage,
 * parameter, activation and replacement values. DoAfterLoad files the row into fcDataManager's
 * _skill_levelup_list under its group key, so rows that share a SkillLevelUpGroupKey end up in one
 * list, in the order DoAfterLoad is called for them.
 */
using System.Collections.Generic;
using UnityEngine;

public class fcDataInfoSkillLevelUp : fcDataInfoBase
{
    public int _group_key;
    public int _skill_level;

    public float _time_second;
    public float _time_tick_second;
    public float _damage_abs;
    public float _damage_percent;
    public float _param_value_abs;
    public float _param_value_percent;
    public float _activeRate;
    public int _replaceCharacterKey;
    public int _replaceCharacterCount;

    public string _EffectName = string.Empty;

    public int _frameIndex;

    public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
    {
        fcE_DATA_LOAD_RESULT _ret_load = base.Load(dataSheet);

        if (_ret_load != fcE_DATA_LOAD_RESULT.OK)
            return _ret_load;

        // Any unreadable column stops the load with FAIL, and fields read before it keep their new
        // values.
        if (dataSheet.GetData<int>("SkillLevelUpGroupKey", ref _group_key) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (dataSheet.GetData<int>("SkillLevel", ref _skill_level) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (dataSheet.GetData<float>("TimeSecond", ref _time_second) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (dataSheet.GetData<float>("TimeTickSecond", ref _time_tick_second) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (dataSheet.GetData<float>("DmgABS", ref _damage_abs) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (dataSheet.GetData<float>("DmgPCT", ref _damage_percent) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (dataSheet.GetData<float>("ParamValueABS", ref _param_value_abs) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (dataSheet.GetData<float>("ParamValuePCT", ref _param_value_percent) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (dataSheet.GetData<float>("ActiveRate", ref _activeRate) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (dataSheet.GetData<int>("ReplaceCharacterKey", ref _replaceCharacterKey) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (dataSheet.GetData<int>("ReplaceCharacterCount", ref _replaceCharacterCount) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (dataSheet.GetData<string>("EffectList", ref _EffectName) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (dataSheet.GetData<int>("Index", ref _frameIndex) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        return fcE_DATA_LOAD_RESULT.OK;
    }

    /// <summary>
    /// Example: rows with group key 100 and levels 1, 2 and 3 arriving in that order give one list
    /// of three under key 100. The first row creates the list and the others append to it. The list
    /// is not sorted by _skill_level here.
    /// </summary>
    public override bool DoAfterLoad()
    {
        List<fcDataInfoSkillLevelUp> _skill_sub_list = null;
        
        if (fcSingleton<fcDataManager>.Instance._skill_levelup_list.TryGetValue(_group_key, out _skill_sub_list) == true)
        {
            _skill_sub_list.Add(this);
        }
        else
        {
            _skill_sub_list = new List<fcDataInfoSkillLevelUp>();

            _skill_sub_list.Add(this);

            fcSingleton<fcDataManager>.Instance._skill_levelup_list.Add(_group_key, _skill_sub_list);
        }

        return true;
    }

    /// <summary>
    /// No checks are made, so any values that loaded are accepted.
    /// </summary>
    public override bool CheckData()
    {
        return true;
    }
}

/*
 * Loads one tutorial definition from JSON, read through the resource manager or from a file, into
 * a list of start conditions and a step container. Other code marks conditions as checked; the
 * completeness checks then read those flags, and the key lookups pull parameters from particular
 * condition types.
 */
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;


public class fcTutorialInfo
{
    public int _data_key;

    public string _file_name = string.Empty;


    public List<fcTutorialCondition> _conditions = new List<fcTutorialCondition>();

    public fcTutorialStepContainer _step_container = new fcTutorialStepContainer();

    public bool _is_pregame = false;


    public bool Load(string file_name, bool isUseResourceManager = false)
    {
        // Any name containing ".json" is left as is; e.g. "intro" becomes "intro.json".
        if (file_name.Contains(".json") == false)
        {
            file_name += ".json";
        }
        _file_name = file_name;

        JSONNode json_node = null;

        if (isUseResourceManager)
        {
            TextAsset file_asset = fcResourceManager.Load<TextAsset>(file_name);

            json_node = JSON.Parse(file_asset.text);
        }
        else
        {
            string file_string = fcFileUtil.ReadText(file_name);
        
            json_node = JSON.Parse(file_string);
        }

        // An empty root object returns false before any condition is read.
        if (json_node.Count <= 0)
            return false;

        JSONNode tutorial_root_node = json_node["TutorialInfo"];

        JSONNode condition_group_node = tutorial_root_node["TutorialCondition"];

        if (condition_group_node != null)
        {
            for (int i = 0; i < condition_group_node.Count; i++)
            {
                JSONNode condition_node = condition_group_node[i];

                var condition = new fcTutorialCondition(this);

                string condition_type = condition_node["ConditionType"];

                try
                {
                  condition._condition_type = (fcE_Tutorial_Condition_Type)System.Enum.Parse(typeof(fcE_Tutorial_Condition_Type), condition_type);
                }
                catch
                {
                    // An unknown type falls back to OpenWindow, which
                    // IsCompleteConditionWithoutPlace skips.
                    condition._condition_type = fcE_Tutorial_Condition_Type.OpenWindow;
                }

                condition._param_int = condition_node["ParamInt"].AsInt;
                condition._param_int2 = condition_node["ParamInt2"].AsInt;
                condition._param_int3 = condition_node["ParamInt3"].AsInt;
                condition._param_int4 = condition_node["ParamInt4"].AsInt;
                condition._param_string = condition_node["ParamString"];
                condition._param_bool = condition_node["ParamBool"].AsBool;
                condition._param_float = condition_node["ParamFloat"].AsFloat;
                

                _conditions.Add(condition);

                // A single Pregame condition marks the whole tutorial as pregame.
                if (condition._condition_type == fcE_Tutorial_Condition_Type.Pregame)
                {
                    _is_pregame = true;
                }
            }
        }


        // Steps load from the same root node; if they fail, Load returns false with the conditions
        // already added.
        if (_step_container.Load(tutorial_root_node) == false)
        {
            return false;
        }


        return true;
    }

    public void Destory()
    {
        _step_container.Destory();
    }



    /// <summary>
    /// Every condition must be checked; an empty list counts as complete.
    /// </summary>
    public bool IsCompleteCondition()
    {
        for (int i = 0; i < _conditions.Count; i++)
        {
            if (_conditions[i]._is_checked == false)
                return false;
        }

        return true;
    }

    /// <summary>
    /// Place conditions (ChangeScene, OpenWindow) are skipped, so this can be true while a Place condition is still unmet.
    /// </summary>
    public bool IsCompleteConditionWithoutPlace()
    {
        for (int i = 0; i < _conditions.Count; i++)
        {
            if(_conditions[i]._condition_type == fcE_Tutorial_Condition_Type.ChangeScene || _conditions[i]._condition_type == fcE_Tutorial_Condition_Type.OpenWindow)
                continue;
            
            if (_conditions[i]._is_checked == false)
                return false;
        }

        return true;
    }

    /// <summary>
    /// Returns ParamInt of the first RewardMainQuest condition, or 0 when there is none.
    /// </summary>
    public int GetRewardMainQuestKey()
    {
        for (int i = 0; i < _conditions.Count; i++)
        {
            if (_conditions[i]._condition_type != fcE_Tutorial_Condition_Type.RewardMainQuest)
                continue;

            return _conditions[i]._param_int;
        }

        return 0;
    }

    /// <summary>
    /// Returns ParamInt of the first HeroInfo_GradeUp condition, or 0 when there is none.
    /// </summary>
    public int GetHeroInfoGradeUpKey()
    {
        for (int i = 0; i < _conditions.Count; i++)
        {
            if (_conditions[i]._condition_type != fcE_Tutorial_Condition_Type.HeroInfo_GradeUp)
                continue;

            return _conditions[i]._param_int;
        }

        return 0;
    }
}

/*
 * Holds one skill definition. Load reads its numeric columns and converts its type columns to
 * enums through fcDataType, and Load_Trans fills the name, talk and description text.
 * SetSkillAbnnormal attaches abnormal entries one at a time and keeps running maxima of their area
 * sizes. CheckData validates the combined result, so it passes only once at least one abnormal has
 * been attached. IsSpecialSkill and CollectPreloadAsset only read the loaded fields.
 */
using System.Collections.Generic;
using UnityEngine;

public class fcDataInfoSkill : fcDataInfoBase
{
    public string _skill_name_key = string.Empty;
    public string _skill_name = string.Empty;

    public string _skill_Talk_key = string.Empty;
    public string _skill_Talk = string.Empty;

    public string _skill_icon = string.Empty;

    public string _skill_desc_key = string.Empty;
    public string _skill_desc = string.Empty;

    public fcE_SKILL_TYPE _skill_type;

    public SKILL_MANUAL_TYPE _skill_manual_type;

    public int _skillGaugePassiveCount;
    public float _skillActivePassiveRate;    

    public float _skill_range;

    public SKILL_TARGET_TYPE _skill_target_type;
    public fcE_SKILL_FIRST_TARGET _skill_first_target;
    public fcE_SKILL_SECOND_TARGET _skill_second_target;
    public fcE_SKILL_PASSIVE_TYPE _skill_passive_type;

    public int _cool_time;

    public string _animation_name = string.Empty;
    public float _anim_time_total;
    public float _anim_time_attack;

    public int _sort_order;

    /// <summary>
    /// Filled only through SetSkillAbnnormal; CheckData rejects the skill while this list is empty.
    /// </summary>
    public List<fcDataInfoAbnormal> _list_skill_abnormal = new List<fcDataInfoAbnormal>();

    /// <summary>
    /// Largest area values across all attached abnormals, starting from 0, so a skill whose
    /// abnormals all have zero or negative sizes keeps 0 here.
    /// </summary>
    public float _max_abnormal_radius;
    public float _max_abnormal_width;
    public float _max_abnormal_height;
    public float _max_abnormal_angle;
    public bool _isTeleportSkill;

    public float _rushSpeed;

    public string _casting_animation_name = string.Empty;
    public float _casting_time;

	public bool _show_guide_line;

    public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
    {
        fcE_DATA_LOAD_RESULT _ret_load = base.Load(dataSheet);

        if (_ret_load != fcE_DATA_LOAD_RESULT.OK)
            return _ret_load;

        // Shared buffer for every enum column that follows; it is not cleared between reads.
        string strType = string.Empty;

        if (dataSheet.GetData<string>("SkillType", ref strType) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        _skill_type = fcDataType.GetSkillType(strType);

        if (dataSheet.GetData<string>("PassiveType", ref strType) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        // An empty PassiveType cell maps straight to None instead of going through
        // GetSkillPassiveType.
        if (strType == string.Empty)
			_skill_passive_type = fcE_SKILL_PASSIVE_TYPE.None;
        else
			_skill_passive_type = fcDataType.GetSkillPassiveType(strType);

        if (dataSheet.GetData<int>("GaugePassiveCount", ref _skillGaugePassiveCount) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;
        
        if (dataSheet.GetData<float>("ActivePassiveRate", ref _skillActivePassiveRate) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<float>("SkillRange", ref _skill_range) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<string>("TargetType", ref strType) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        _skill_target_type = fcDataType.GetSkillTargetType(strType);

        if (dataSheet.GetData<string>("First_Target", ref strType) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        _skill_first_target = fcDataType.GetSkillFirstTarget(strType);

        if (dataSheet.GetData<string>("Second_Target", ref strType) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        _skill_second_target = fcDataType.GetSkillSecondTarget(strType);

        if (dataSheet.GetData<int>("CoolTime", ref _cool_time) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<string>("IconResource", ref _skill_icon) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;
        
        if (dataSheet.GetData<string>("AnimationName", ref _animation_name) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<float>("AnimationTimeTotal", ref _anim_time_total) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<float>("AnimationAttackTime", ref _anim_time_attack) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<string>("SkillManualType", ref strType) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        _skill_manual_type = fcDataType.GetSkillManualType(strType);

        if (dataSheet.GetData<float>("RushSpeed", ref _rushSpeed) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<string>("CastingAnimationName", ref _casting_animation_name) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<float>("CastingTime", ref _casting_time) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

		if (dataSheet.GetData <bool>("ShowGuideLine", ref _show_guide_line) == false)
			return fcE_DATA_LOAD_RESULT.FAIL;

        return fcE_DATA_LOAD_RESULT.OK;
    }

    /// <summary>
    /// Example: attaching abnormals with radius 3, then 5, then 2 leaves _max_abnormal_radius at 5.
    /// Width, height and angle are tracked the same way, each on its own.
    /// </summary>
    public void SetSkillAbnnormal(fcDataInfoAbnormal targetData)
    {
        _list_skill_abnormal.Add(targetData);

        _max_abnormal_radius = Mathf.Max(_max_abnormal_radius, targetData._area_radius);
        _max_abnormal_width = Mathf.Max(_max_abnormal_width, targetData._area_cylinder_width);
        _max_abnormal_height =  Mathf.Max(_max_abnormal_height, targetData._area_cylinder_height);
        _max_abnormal_angle = Mathf.Max(_max_abnormal_angle, targetData._area_sector_angle);
        
        // Only Teleport changes state here, and nothing in this class clears _isTeleportSkill, so
        // a single teleport abnormal marks the whole skill.
        switch (targetData._abnormal_type)
        {
            case fcE_ABNORMAL_TYPE.Teleport:
                {
                    _isTeleportSkill = true;                    
                }
                break;
        }        
    }

    public override bool Load_Trans(fcDataSheet dataSheet, bool load_text = true)
    {
        Load_Trans_String(dataSheet, "SkillName", ref _skill_name_key, ref _skill_name, load_text);
        Load_Trans_String(dataSheet, "SkillTalk", ref _skill_Talk_key, ref _skill_Talk, load_text);
        Load_Trans_String(dataSheet, "SkillDesc", ref _skill_desc_key, ref _skill_desc, load_text);

        return true;
    }

    public override bool DoSubAfterLoad()
    {                
        return true;
    }

    /// <summary>
    /// Checks run in order and return at the first failure, with PrintError supplying the result;
    /// only when all of them pass does the base class check decide.
    /// </summary>
    public override bool CheckData()
    {
        if (_skill_type == fcE_SKILL_TYPE.None)
            return PrintError("skill type is none !!!");

        if (_skill_range <= 0.0f)
            return PrintError("skill range is 0 !!! ");

        if (_skill_first_target == fcE_SKILL_FIRST_TARGET.None)
            return PrintError("skill first target is none !!! ");

        // Active skills must also have a positive cool time and a non-empty icon path.
        if (_skill_type == fcE_SKILL_TYPE.Active)
        {
            if (_cool_time <= 0.0f)
                return PrintError("cool time is not 0!!!");

            if (_skill_icon == string.Empty)
                return PrintError("skill icon is null !!!");
        }

        // Animation timings are checked only when an animation name is set, so an Active or
        // NormalAttack skill with no animation passes even with zero timings.
        if (_skill_type == fcE_SKILL_TYPE.Active || _skill_type == fcE_SKILL_TYPE.NormalAttack)
        {
            if (_animation_name != string.Empty)
            {
                if (_anim_time_total <= 0.0f)
                    return PrintError("animation total time is 0 !!!");

                if (_anim_time_attack <= 0.0f)
                    return PrintError("animation attack time is 0 !!! ");
            }
        }

        if (_list_skill_abnormal.Count <= 0)
            return PrintError("skill abnormal list is 0 !!!");

        return base.CheckData();
    }
    
    /// <summary>
    /// Queues the icon as a Sprite under whatever preload type fcBattleManager reports at the time
    /// of the call, so the result depends on that manager's current state.
    /// </summary>
    public void CollectPreloadAsset()
    {
        fcE_Preload_Type type = fcSingleton<fcBattleManager>.Instance.p_current_preload_type;

        fcResourceManager.AddPreload(type, _skill_icon, typeof(Sprite));
    }

    /// <summary>
    /// True only for the ActivePassive and GaugePassive types.
    /// </summary>
    public bool IsSpecialSkill()
    {
        return _skill_type == fcE_SKILL_TYPE.ActivePassive || _skill_type == fcE_SKILL_TYPE.GaugePassive;
    }
}

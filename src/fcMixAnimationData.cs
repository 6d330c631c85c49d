/*
 * Loads mix animation data for the GameObject it is attached to and answers lookups by name. Awake
 * loads "MixData_<name>.json" through the resource manager, with "(Clone)" stripped from instance
 * names, and then indexes the entries. FindMixAnimation returns one entry's ordered values, or a
 * new empty list for an unknown name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class fcMixAnimationData : UnityEngine.MonoBehaviour
{
    fcMixAnimationRoot _mix_anim = new fcMixAnimationRoot();
    public fcMixAnimationRoot p_mix_anim { get { return _mix_anim; } }

    private void Awake()
    {
        LoadJson();
        _mix_anim.CollectAnimationInfo();
    }

    public List<fcMixAnimationValue> FindMixAnimation(string find_name)
    {
        fcMixAnimationInfo info = _mix_anim.GetAnimationInfo(find_name);
        if (null == info) { return new List<fcMixAnimationValue>(); }
        info.CollectAnimationValues();
        return info.p_anim_order;
    }

    public void LoadJson()
    {
        _mix_anim = new fcMixAnimationRoot();
        string file_name = this.name;
        file_name = file_name.Replace("(Clone)", string.Empty);

        string file_path = string.Empty;
        bool is_res_manager = true ;
        _mix_anim.LoadJson(file_name, file_path, is_res_manager);
    }

}

/*
 * Holds the frame data of one animation: _Load reads speed, length, wrap mode and state names, and
 * each child node becomes an fcFrameTypeIndex. CollectFrameSort then groups every typed frame by
 * its index and sorts each group by frame time; GetFrameData and fcFrameCharacter's preload pass
 * read those groups afterwards. CollectAttackList and CollectLerpDirectionList cache the attack
 * and lerp-direction frames, and the attack pass also decides whether the animation fires bullets.
 */
using System;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

public class fcFrameAnim : fcFrameEdit
{
    public Dictionary<int, List<fcFrameBase>> p_dicFrameDatas { get { return _dicFrameDatas; } }
    public float p_length { get { return _length; } }
    public WrapMode p_wrap_mode { get { return _wrap_mode; } }
    public List<string> p_state_names { get { return _state_names; } }
    public bool p_is_bullet { get { return _is_bullet; } }
    public List<fcFrameAttack> p_attack_list { get { return _attack_list; } }
    public List<fcFrameLerpDirection> p_lerp_direction_list { get { return _lerp_direction_list; } }

    public fcFrameAnim(string name, JSONNode node)
        : base(name, node)
    { }

    /// <summary>
    /// Every child node is wrapped as an fcFrameTypeIndex, which CollectFrameSort relies on when it
    /// casts the children.
    /// </summary>
    protected override fcFrameEdit _AddChild(JSONNode node, string classType, string animName)
    {
        return new fcFrameTypeIndex(classType, node);
    }

    float _speed = 1f;
    float _length;
    WrapMode _wrap_mode;
    Dictionary<int, List<fcFrameBase>> _dicFrameDatas = new Dictionary<int, List<fcFrameBase>>();
    List<string> _state_names = new List<string>();
    bool _is_bullet = false;
    List<fcFrameAttack> _attack_list = new List<fcFrameAttack>();
    List<fcFrameLerpDirection> _lerp_direction_list = new List<fcFrameLerpDirection>();

    protected override bool _Load(JSONNode node)
    {
        // An empty node fails the load.
        if (node.Count == 0)
            return false;

        _speed = node["Speed"].AsFloat;
        _length = node["Length"].AsFloat;

		string strWrapMode = node["WrapMode"];
		// An empty WrapMode leaves _wrap_mode at the enum's default value.
		if (strWrapMode.Length > 0)
        {
			_wrap_mode = (WrapMode)Enum.Parse (typeof(WrapMode), strWrapMode);
		}

        JSONNode state_node = node["State"];
        for (int i = 0; i < state_node.Count; ++i)
        {
            _state_names.Add(state_node[i]["Name"]);
        }

        return true;
    }

    /// <summary>
    /// 해당 frame data 테이블을 리턴합니다.
    /// </summary>
    public List<fcFrameBase> GetFrameData(int frameIndex)
    {
        // A missing index returns a fresh empty list that is not stored, so adding to it changes
        // nothing in the table.
        if (_dicFrameDatas.ContainsKey(frameIndex) == false)
            return new List<fcFrameBase>();

        return _dicFrameDatas[frameIndex];
    }

    /// <summary>
    /// 프레임 데이터를 Frame 시간을 기준으로 정렬합니다. ( bone 기준으로 )
    /// </summary>
    public void CollectFrameSort()
    {
        // Rebuilt from scratch so repeated calls do not duplicate frames; children sharing one
        // p_index merge into a single list.
        _dicFrameDatas = new Dictionary<int, List<fcFrameBase>>();

        for (int i = 0; i < _listChilds.Count; i++)
        {
            fcFrameTypeIndex typeIndex = _listChilds[i] as fcFrameTypeIndex;

            if (_dicFrameDatas.ContainsKey(typeIndex.p_index) == false)
                _dicFrameDatas.Add(typeIndex.p_index, new List<fcFrameBase>());

            List<fcFrameBase> list = _dicFrameDatas[typeIndex.p_index];

            for (int j = 0; j < typeIndex.Count; j++)
            {
                list.Add(typeIndex[j] as fcFrameBase);
            }
        }

        // Each list is sorted ascending by p_frameTime, so frames at 0.5 and 0.1 end as 0.1 then
        // 0.5. List.Sort is not stable, so frames with equal times may come out in any order.
        foreach (List<fcFrameBase> sortList in _dicFrameDatas.Values)
        {
            sortList.Sort(
				delegate(fcFrameBase x, fcFrameBase y) { return x.p_frameTime.CompareTo(y.p_frameTime); }
            );
        }
    }

    public void CollectAttackList()
    {
        _attack_list = GetChilds<fcFrameAttack>();
		_attack_list.Sort(
			delegate(fcFrameAttack x, fcFrameAttack y) { return x.p_frameTime.CompareTo(y.p_frameTime); }
		);

        // One attack with a non-empty effect name is enough to set _is_bullet and stop the loop;
        // nothing here sets it back to false.
        for (int i = 0; i < _attack_list.Count; ++i)
        {
            if (_attack_list[i].p_bullet_info._effect_name.Length > 0)
            {
				_is_bullet = true;
                break;
            }
        }
    }

    public void CollectLerpDirectionList()
    {
        _lerp_direction_list = GetChilds<fcFrameLerpDirection>();
    }
}

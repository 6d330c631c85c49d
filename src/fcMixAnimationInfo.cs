/*
 * A named mix animation entry whose children are all built as fcMixAnimationValue items.
 * CollectAnimationValues fills its cache from GetChilds while the cache is empty, so later calls
 * return that same list.
 */
using UnityEngine;
using System.Collections.Generic;

using SimpleJSON;

public class fcMixAnimationInfo : fcFrameEdit
{
    string[] _animations;
    List<fcMixAnimationValue> _anim_order = new List<fcMixAnimationValue>();
    public List<fcMixAnimationValue> p_anim_order { get { return _anim_order; } }

    public fcMixAnimationInfo(string name, JSONNode node) : base(name, node) 
    {
    
    }

    protected override fcFrameEdit _AddChild(JSONNode node, string classType, string animName)
    {
        return new fcMixAnimationValue(animName, node);
    }

    protected override bool _Load(JSONNode node)
    {
        return true;
    }

    public void CollectAnimationValues()
    {
        if(_anim_order.Count == 0)
            _anim_order = GetChilds<fcMixAnimationValue>();
    }
}

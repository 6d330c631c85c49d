/*
 * Root for mix animation data. Every "class" entry becomes an fcMixAnimationInfo, and file names
 * map to "MixData_<name>.json".
 */
using System.Collections.Generic;
using SimpleJSON;

public class fcMixAnimationRoot : fcFrameRoot
{
    Dictionary<string, fcMixAnimationInfo> _mix_animation_contain = new Dictionary<string,fcMixAnimationInfo>();

    protected override fcFrameEdit _CreateClassType(string strClassType, string name, JSONNode node)
    {
        return new fcMixAnimationInfo(name, node);
    }

    public void CollectAnimationInfo()
    {
        foreach (fcFrameEdit item in this.p_lstChilds)
        {
            // Dictionary.Add throws on a repeated key, so two entries with the same name, or a
            // second call on the same root, raise an exception.
            _mix_animation_contain.Add(item.p_Name, item as fcMixAnimationInfo);
        }
    }

    public fcMixAnimationInfo GetAnimationInfo(string name)
    {
        fcMixAnimationInfo info = null;
        if (true == _mix_animation_contain.TryGetValue(name, out info))
        {
            return info;
        }
        return null;
    }

    protected override string _GetTargetFileName(string file_name) { return string.Format("MixData_{0}.json", file_name); }
}

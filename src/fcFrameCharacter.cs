/*
 * Loads a character's frame data file: it checks the frame rate, turns every top-level entry into
 * an fcFrameAnim, and picks the lobby or battle JSON file name. CollectFrameSort must run before
 * CollectPreloadAsset, because the preload pass walks the per-index tables each animation builds
 * during sorting, and _Clone runs that sort on every clone.
 */
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

//============================================================================
// fcFrameCharacter
//============================================================================
public class fcFramePreloadInfo
{
    public int _index;
    public string _aniName = string.Empty;
}

public class fcFrameCharacter : fcFrameRoot
{
    public float p_frameRate { get { return _frameRate; } }
    public bool p_is_lobby { set { _is_lobby = value; } }
    public fcFrameCharacter()
    { }

    float _frameRate = 30f;
    bool _is_lobby = false;

    protected override bool _LoadJson(JSONNode jsonNode)
    {
        _frameRate = jsonNode["framerate"].AsFloat;
        // A frame rate of zero fails the load.
        if (_frameRate == 0f)
            return false;

        return true;
    }

    protected override fcFrameEdit _CreateClassType(string classType, string animName, JSONNode node)
    {
        // classType is ignored; every entry becomes an fcFrameAnim, which the casts in
        // CollectFrameSort and CollectPreloadAsset rely on.
        return new fcFrameAnim(animName, node);
    }

    protected override fcFrameRoot _Clone(fcFrameRoot root_clone)
    {
        fcFrameCharacter target = root_clone as fcFrameCharacter;
        // The clone's animations rebuild their own sorted tables from their children.
        target.CollectFrameSort();

        return target;
    }

    public void CollectFrameSort()
    {
        foreach (fcFrameEdit frameEdit in p_lstChilds)
        {
            fcFrameAnim animFrame = frameEdit as fcFrameAnim;
            animFrame.CollectFrameSort();
        }
    }

    public void CollectPreloadAsset()
    {
        // 각각의 animation 뒤집어서 attack 들을 참조
        foreach (fcFrameEdit frameEdit in p_lstChilds)
        {
            fcFrameAnim animFrame = frameEdit as fcFrameAnim;
            foreach (List<fcFrameBase> frames in animFrame.p_dicFrameDatas.Values)
            {
                foreach (fcFrameBase frame in frames)
                {
                    frame.CollectPreloadAsset();
                }
            }
        }
    }

    protected override string _GetTargetFileName(string file_name)
    {
        if (_is_lobby)
        {
            // For "Archer" the name is "FrameData_Archer_Lobby_Json.json" in the lobby and
            // "FrameData_Archer_Json.json" otherwise.
            return "FrameData_" + file_name + "_Lobby_Json.json";
        }
        else
        {
            return "FrameData_" + file_name + "_Json.json";
        }
    }
}

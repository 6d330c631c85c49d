/*
 * Changes the parent's illuminated material settings over time through
 * fcTimer_CharacterIlluminated. With _return_orgin set, both firing the frame and EndProcess call
 * the timer overload that takes only _change_time; otherwise both call the overload with
 * _end_color, _end_int and _change_time. No preload assets are collected.
 */
using SimpleJSON;
using UnityEngine;

//============================================================================
// fcFrameCharacterIlluminated
// - 조명 재질 설정값 조절.
//============================================================================
public class fcFrameCharacterIlluminated : fcFrameEdit, fcFrameBase
{
    public bool _return_orgin = false;
    public Color _end_color = Color.white;
    public float _end_int = 1f;
    public float _change_time = 1f;

    public fcFrameCharacterIlluminated(string name, JSONNode node)
        : base(name, node)
    { }

    public float p_frameTime { get { return _frameTime; } set { _frameTime = value; } }

    float _frameTime = 0;

    protected override fcFrameEdit _AddChild(JSONNode node, string classType, string animName)
    {
        return null;
    }

    protected override bool _Load(JSONNode node)
    {
        // All five values are read from the node, so the field initializers matter only before
        // loading.
        _frameTime = node["Time"].AsFloat;
        _end_color = node["EndColor"].AsColor;
        _end_int = node["EndInt"].AsFloat;
        _change_time = node["ChangeTime"].AsFloat;
        _return_orgin = node["ReturnOrgin"].AsBool;

        return true;
    }

    public void Execute(GameObject parent, float current_time, bool is_visible)
    {
        if (_return_orgin)
            fcTimer_CharacterIlluminated.Begin(parent, _change_time);
        else
            fcTimer_CharacterIlluminated.Begin(parent, _end_color, _end_int, _change_time);
    }

    public void EndProcess(GameObject parent)
    {
        // EndProcess repeats Execute exactly, so ending the frame issues the same change as firing
        // it.
        if (_return_orgin)
            fcTimer_CharacterIlluminated.Begin(parent, _change_time);
        else
            fcTimer_CharacterIlluminated.Begin(parent, _end_color, _end_int, _change_time);
    }

    public System.Collections.Generic.List<string> GetPreloadList()
    {
        // Returns null rather than an empty list.
        return null;
    }

    /// <summary>
    /// Preload에 해당될 Asset들을 수집합니다.
    /// </summary>
    public void CollectPreloadAsset()
    { }
}

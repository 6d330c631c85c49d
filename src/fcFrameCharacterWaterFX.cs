/*
 * A frame event that switches a water effect on a character on or off. _Load reads the time, the
 * Enable flag, the color, the tag and the material name from the JSON node. Execute passes these
 * values to fcCharacterFX. CollectPreloadAsset registers the material under the battle's current
 * preload type.
 */
using UnityEngine;

using SimpleJSON; // Json;

public class fcFrameCharacterWaterFX : fcFrameEdit, fcFrameBase
{
    float _frameTime = 0.01f;
    bool _enable = false;
    Color _color;
    string _tag = string.Empty;
    string _material_name = string.Empty;


    public fcFrameCharacterWaterFX(string name, JSONNode node) : base(name, node)
    {

    }

    public float p_frameTime { get { return _frameTime; } set { _frameTime = value; } }

    /// <summary>
    /// This always returns null, so this frame never owns child frames.
    /// </summary>
    protected override fcFrameEdit _AddChild(JSONNode node, string classType, string ChildName) { return null; }

    public void CollectPreloadAsset()
    {
        fcE_Preload_Type ePreload = fcBattleManager.Instance.p_current_preload_type;
        fcResourceManager.AddPreload(ePreload, _material_name, typeof(Material));
    }

    protected override bool _Load(JSONNode node)
    {
        _frameTime = node["Time"].AsFloat;
        _enable = node["Enable"].AsBool;
        _color = node["Color"].AsColor;
        _tag = (string)node["Tag"];
        _material_name = (string)node["Material"];
        return true;
    }

    public void Execute(GameObject parent, float currentTime, bool isVisible)
    {
        if (_enable)
            fcCharacterFX.EanbleWaterFX(parent, _material_name, _tag, _color);
        else
            fcCharacterFX.DisableWaterFX(parent, _tag);
    }

    public void EndProcess(GameObject parent) { }
}

/*
 * Frame event that starts or stops a trail effect on a character. With Active equal to 1, Execute
 * reuses an fcTrail under the parent that has the matching index. If there is none, it
 * instantiates the prefab, attaches an anchor object to the named bone with the loaded offset, and
 * sets the trail up there. The found or created fcTrail is cached in _prefab. Any other Active
 * value, and EndProcess, stop emission on every fcTrail under the parent with that index.
 */
using UnityEngine;

using SimpleJSON; // Json;


//=============================================================================================
// 20. Trail
//=============================================================================================
public class fcFrameTrail : fcFrameEdit, fcFrameBase
{
  
    float _frameTime = 0.01f;
    public float p_frameTime
    {
        get { return _frameTime; }
        set { _frameTime = value; }
    }

    string _prefabName = string.Empty;
    string _boneName = string.Empty;
    float _lifeTime = 1.0f;
    int _active = 1;

    /// <summary>
    /// This index links the frame to its fcTrail: it is used to find an existing trail and to name
    /// the anchor "trail_&lt;index&gt;".
    /// </summary>
    int _trailIndex = -1;

    Vector3 _localPosition = Vector3.zero;
    Vector3 _localAngle = Vector4.zero;

    fcTrail _prefab = null;

    public fcFrameTrail(string name, JSONNode node) : base(name, node)
    {

    }

    protected override fcFrameEdit _AddChild(JSONNode node, string classType, string animName) { return null; }

    protected override bool _Load(JSONNode node)
    {
        _frameTime = node["Time"].AsFloat;
        _lifeTime = node["Life"].AsFloat;
        _active = node["Active"].AsInt;
        _trailIndex = node["Trail_Index"].AsInt;
        _prefabName = (string)node["PrefabName"];
        _boneName = (string)node["BoneName"];
        _localPosition = node["LocalPosition"].AsVector3;
        _localAngle = node["LocalAngle"].AsVector3;

        return true;
    }

    public void Execute(GameObject parent, float currentTime, bool isVisible)
    {
        if (1 == _active)
        {
            if (null == _prefab)
            {
                // Reuse is tried first so a repeated frame on the same character does not create a
                // second trail.
                fcTrail[] finds = parent.GetComponentsInChildren<fcTrail>();

                foreach (fcTrail item in finds)
                {
                    if (item.p_trail_index == _trailIndex)
                    {
                        _prefab = item;
                        _prefab.EmitTrail(true, _lifeTime);
                        return;
                    }
                }

                GameObject boneObject = fcUtil.GameObject.FindChild(parent, _boneName); 
                GameObject trailObject = fcResourceManager.LoadPrefabAndInstantiate(_prefabName);

                // If the bone or the prefab is missing, nothing is cached and the next Execute
                // tries again. The anchor takes the data's local position and its Euler angles in
                // degrees.
                if (null != boneObject && null != trailObject)
                {
                    GameObject transformObject = new GameObject("trail_" + _trailIndex);

                    transformObject.transform.parent = boneObject.transform;
                    transformObject.transform.localPosition = _localPosition;
                    transformObject.transform.localRotation = Quaternion.Euler(_localAngle);

                    _prefab = trailObject.GetComponent<fcTrail>();
                    // SetTrail binds the trail to the anchor and to the parent transform before
                    // emission starts.
                    _prefab.SetTrail(_trailIndex, transformObject.transform, parent.transform);
                    _prefab.EmitTrail(true, _lifeTime);
                }
            }
            else
            {
                _prefab.EmitTrail(true, _lifeTime);
            }
        }
        else
        {
            _Disable(parent);
        }
    }

    void _Disable(GameObject parent)
    {
        fcTrail[] finds = parent.GetComponentsInChildren<fcTrail>();

        foreach (fcTrail item in finds)
        {
            if (item.p_trail_index == _trailIndex)
            {
                item.EmitTrail(false, 0f);
            }
        }
    }

    public void EndProcess(GameObject parent) 
    {
        _Disable(parent);
      
    }

    public void CollectPreloadAsset()
    {
        fcE_Preload_Type ePreload = fcBattleManager.Instance.p_current_preload_type;

        fcResourceManager.AddPreloadPrefab(ePreload, _prefabName);
    }
}

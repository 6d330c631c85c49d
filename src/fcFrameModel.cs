/*
 * Spawns a model on a character during a frame sequence and plays one animation on it. _Load reads
 * the source and placement options from JSON. Execute finds a target object through the parent's
 * fcAnimationController, then creates the model in one of three ways: a copy of the parent, a
 * combined character prefab, or an instance of a loaded prefab. It places the model relative to
 * the target and starts the animation. Plain prefab instances get an fcFrameModelController that
 * destroys them when their animation ends; copies of the parent and character models are destroyed
 * in EndProcess.
 */
using UnityEngine;
using System.Collections.Generic;

using SimpleJSON; // Json;

public class fcFrameModel : fcFrameEdit, fcFrameBase
{
    float _frameTime = 0.01f;
    public float p_frameTime
    {
        get { return _frameTime; }
        set { _frameTime = value; }
    }

    string _modelName = string.Empty;
    string _animationName = string.Empty;
    bool _isTarget = true;
    /// <summary>
    /// This makes the prefab load run at most once per frame object. If that load returns null,
    /// every later Execute returns early and never retries.
    /// </summary>
    bool _createModel = false;
    GameObject _modelObject = null;
    Vector3 _localPosition = Vector3.zero;
    Quaternion _localRotation = Quaternion.identity;
    bool _isFollow = true;
    FRAME_MODEL_PISITION_TYPE _positionType;
    bool _isTerrain = false;
    bool _is_character = false;
    bool _is_myself = false;
    public GameObject model;
    Animator _animator;

    public fcFrameModel(string name, JSONNode node) : base(name, node)
    {

    }

    protected override fcFrameEdit _AddChild(JSONNode node, string classType, string animName) { return null; }
    

    protected override bool _Load(JSONNode node)
    {
        _frameTime = node["Time"].AsFloat;
        _modelName = (string)node["ModelName"];
        _animationName = (string)node["AnimationName"];
        _localPosition = node["Position"].AsVector3;
        _isTarget = node["Target"].AsBool;
        // Enum.Parse throws when PositionType is missing or is not a member name of the enum, so
        // the node must carry a valid name.
        _positionType = (FRAME_MODEL_PISITION_TYPE)System.Enum.Parse(typeof(FRAME_MODEL_PISITION_TYPE), (string)node["PositionType"]);
        // Rotation is stored as Euler angles in degrees and converted into the quaternion here.
        _localRotation.eulerAngles = node["Rotation"].AsVector3;
        _isFollow = node["Follow"].AsBool;
        _isTerrain = node["Terrain"].AsBool;
        _is_character = node["UseCharacter"].AsBool;
        _is_myself = node["MySelf"].AsBool;
                
        return true;
    }

    /// <param name="currentTime">current time</param>
    /// <param name="parent">target</param>
    public void Execute(GameObject parent, float currentTime, bool isVisible)
    {
        if (null == parent) { return; }

        if (null == _modelObject)
        {
            if (!_createModel)
            {
                _createModel = true;
                _modelObject = fcResourceManager.LoadPrefab(_modelName);
            }
        }

        // The loaded prefab is required even when _is_myself or _is_character takes the model from
        // elsewhere. Without the prefab, nothing spawns.
        if (null == _modelObject) { return; }

        Vector3 hRadiusVector = Vector3.zero;
        GameObject objTarget = null;

        //===============================================================================
        fcAnimationController animationController = parent.GetComponent<fcAnimationController>();

        // With _isTarget, the model goes on the parent character's current target; otherwise it
        // goes on the parent itself. Both cases need an fcAnimationController with a character, or
        // objTarget stays null and Execute returns.
        if (null != animationController && null != animationController.character)
        {
            if (_isTarget)
            {
                if (null == objTarget && null != animationController.character.targetCharacter) { objTarget = animationController.character.targetCharacter.characterObject; }
            }
            else
            {
                objTarget = parent;
            }
        }

        if (null == objTarget) { return; }

        //===============================================================================
        if (FRAME_MODEL_PISITION_TYPE.Center == _positionType)
        {
            Collider objCollider = objTarget.GetComponent<Collider>();

            //캡슐
            CapsuleCollider objCapsuleCollider = objCollider as CapsuleCollider;

            if (null != objCapsuleCollider)
            {
                hRadiusVector = Vector3.up * objCapsuleCollider.height * IF_CONSTANT.HALF;
            }
        }

        //===============================================================================
        if(_is_myself == true)
        {
            // This copies the whole parent. The copy's particle systems are switched off so it
            // does not replay the parent's effects, and a shadow is created for it.
            model = GameObject.Instantiate(parent);
            model.tag = fcLayer.p_tag_no_hide_character;
      
            List<ParticleSystem> list_par = new List<ParticleSystem>();
            list_par.AddRange(model.GetComponentsInChildren<ParticleSystem>());

            for (int i = 0; i < list_par.Count; i++)
                list_par[i].gameObject.SetActive( false);

            fcCharacter.CreateCharacterShadow(model, false);
        }
        else if (_is_character == true)
        {
            model = fcCombineCharacter.LoadCharacterPrefabAndInstantiate(_modelName); 
            model.tag = fcLayer.p_tag_no_hide_character;
            fcCharacter.CreateCharacterShadow(model, false);
        }
        else
        {
            model = Object.Instantiate(_modelObject);
        }

        if (null == model) { return; }

        // This runs only when the parent is the battle camera's action object. Renderers whose
        // material has the exposure property get exposure 1 and the cutscene layer; other
        // renderers keep their layer. Equipment effects are created, and particles move to the
        // transparent cutscene FX layer.
        if (null != fcBattleManager.Instance.battleCamera && fcBattleManager.Instance.battleCamera.p_cam_action_object == parent)
        {
            Renderer[] renderers = model.GetComponentsInChildren<Renderer>();

            for (int i = 0; i < renderers.Length; i++)
            {
                if (null == renderers[i]) { continue; }
                if (null == renderers[i].material) { continue; }
                if (false == renderers[i].material.HasProperty(fcShaderSerializable._id_exposure)) { continue; }

                renderers[i].material.SetFloat(fcShaderSerializable._id_exposure, 1f);
                renderers[i].gameObject.layer = fcLayer.p_only_cutscene;
            }

            fcEquipEffect[] equipEffect = model.GetComponentsInChildren<fcEquipEffect>();
            for (int i = 0; i < equipEffect.Length; i++)
            {
                equipEffect[i].CreateEffect();
            }

            ParticleSystem[] particles = model.GetComponentsInChildren<ParticleSystem>();
            for (int i = 0; i < particles.Length; i++)
            {
                if (null == particles[i]) { continue; }
                particles[i].gameObject.layer = fcLayer.p_transparent_fx_cutscene;
            }

        }

        //===============================================================================
        _animator = model.GetComponent<Animator>();

        //NULL Check
        if (null == _animator)
        {
            Object.Destroy(model);
            return;
        }

        _animator.Play(_animationName);

        // Only plain prefab instances get the self-destroying controller; the other two kinds are
        // removed in EndProcess.
        if (false == _is_myself && false == _is_character)
        {
            fcFrameModelController ctl = model.AddComponent<fcFrameModelController>();
            ctl.model = model;
            ctl.animator = _animator;
        }

        Vector3 hForward = parent.transform.forward;

        if (false == _isTarget)
        {
            hForward = objTarget.transform.position - parent.transform.position;
            hForward.Normalize();
        }

        // After parenting, the local position and rotation overwrite the copied world pose. The
        // offsets are therefore expressed in the target's space and follow its facing.
        model.transform.parent = objTarget.transform;
        model.transform.position = objTarget.transform.position;
        model.transform.rotation = objTarget.transform.rotation;
        model.transform.localPosition = _localPosition + hRadiusVector;
        model.transform.localRotation = _localRotation;

        // Without Follow, the model is detached after placement. It keeps its world pose but stops
        // moving with the target.
        if (!_isFollow)
        {
            model.transform.parent = null;
        }

        Vector3 worldTerrainPosition;
        // Terrain snapping uses the final world position and applies only when the stage manager
        // reports a terrain point.
        if (_isTerrain && fcStageManager.Instance.GetTerrainPosition(model.transform.position, out worldTerrainPosition, fcE_SetPosType.Terrain))
        {
            model.transform.position = worldTerrainPosition;
        }
    }

    /// <summary>
    /// This destroys only parent copies and character models; plain prefab instances are left to
    /// fcFrameModelController. model holds only the most recently spawned instance.
    /// </summary>
    public void EndProcess(GameObject parent)
    { 
        if (_is_myself == true || _is_character == true)
        {
            if (null != model)
                GameObject.Destroy(model);
        }
    }

    public void CollectPreloadAsset()
    {
        fcE_Preload_Type ePreload = fcBattleManager.Instance.p_current_preload_type;

        fcResourceManager.AddPreloadPrefab(ePreload, _modelName);
    }
}

/// <summary>
/// Destroys the spawned model and then itself once the Animator's layer 0 plays a non-looping state
/// to normalized time 1 or more, outside a transition. model and animator must be assigned right
/// after AddComponent.
/// </summary>
public class fcFrameModelController : MonoBehaviour
{
    public GameObject model;
    public Animator animator;

    void Update()
    {
        AnimatorStateInfo animatorState = animator.GetCurrentAnimatorStateInfo(0);

        if (!animatorState.loop && !animator.IsInTransition(0) && 1f <= animatorState.normalizedTime)
        {
            GameObject.Destroy(model);
            GameObject.Destroy(this);
        }
    }
}

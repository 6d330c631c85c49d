/*
 * Defines one attack frame of an animation: it reads bullet, reaction and shake-camera settings
 * from a JSON node into an fcBulletInfo and a ReactionInfo, and when the frame fires it either
 * launches a bullet or applies a direct hit. Both paths look up work queued in fcBattleManager
 * under a key made of this frame's hash code text followed by the character's name, together with
 * the character's battle id. When nothing is queued under that key, the frame's time and settings
 * go to the battle manager through AddAttackInfoMissing. CollectPreloadAsset registers the two
 * effect prefabs ahead of play.
 */
using System;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

/// <summary>
/// Bullet and hit-effect settings for one attack frame. An empty _effect_name makes Execute take
/// the direct-hit path instead of creating a bullet, and keeps fcFrameAnim from flagging the
/// animation as a bullet animation.
/// </summary>
public class fcBulletInfo
{
    public string _effect_name = string.Empty;
    public string _attach_bone = string.Empty;
    /// <summary>
    /// These defaults stay in place when _Load finds no value: scale and follow-target when their
    /// strings are empty, speed and angle when the number is zero or less.
    /// </summary>
    public float _effect_scale = 1f;
    // bullet
    public fcE_Bullet_Type _bullet_type;
    public fcE_Bullet_Target_Type _target_type;
    public Vector3 _local_position = Vector3.zero;
    public float _speed = 20f;
    public float _angle = 65;
    public bool _reverse = false;
	public string _hit_effect_name = string.Empty;
	public fcE_Bullet_Target_Type _hit_target_type;
    public fcFrameShakeCamera _shake_camera = null;
	public bool _follow_target = true;
    public bool _isTerrainPosition = false;
    public bool _mesh_sharing = false;
};

public class ReactionInfo
{
    public ReactionType tpye;
    public float value;
    public string animationName = string.Empty;

    /// <summary>
    /// MemberwiseClone copies all three fields, and since they are an enum, a float and an
    /// immutable string, later changes to the copy leave this object untouched.
    /// </summary>
    public ReactionInfo Copy()
    {
        return (ReactionInfo)this.MemberwiseClone();
    }
};

//============================================================================
// fcFrameAttack
//============================================================================
public class fcFrameAttack : fcFrameEdit, fcFrameBase
{
    public float p_frameTime { get { return _frameTime; } set { _frameTime = value; } }
    public fcBulletInfo p_bullet_info { get { return _bullet_info; } }
    public ReactionInfo reactionInfo { get { return _reactionInfo; } }

    public fcFrameAttack(string name, JSONClass node)
        : base(name, node)
    { }

    /// <summary>
    /// Returns null for every child node; the only nested entries this frame uses, shake-camera
    /// entries under "type", are built inside _Load instead.
    /// </summary>
    protected override fcFrameEdit _AddChild(JSONNode node, string classType, string animName)
    {
        return null;
    }

    float _frameTime;
    fcBulletInfo _bullet_info = new fcBulletInfo();
    ReactionInfo _reactionInfo = new ReactionInfo();

    /// <summary>
    /// Only BulletType and the optional scale, speed, angle and FollowTarget values are guarded, so
    /// a node without them keeps the fcBulletInfo defaults; for example BulletSpeed 0 leaves _speed
    /// at 20 and BulletAngle 0 leaves _angle at 65.
    /// </summary>
    protected override bool _Load(JSONNode node)
    {
        _frameTime = node["Time"].AsFloat;
       
		string bulletType = node["BulletType"];
		// An empty string skips parsing and leaves the enum at its default value.
		if (bulletType.Length > 0) {
			_bullet_info._bullet_type = (fcE_Bullet_Type)Enum.Parse (typeof(fcE_Bullet_Type), bulletType);
		}
        _bullet_info._effect_name = node["BulletEffectName"];
        _bullet_info._attach_bone = node["BulletAttachBone"];
        string effectScale = node["BulletEffectScale"];
        if (!string.IsNullOrEmpty(effectScale))
            _bullet_info._effect_scale = node["BulletEffectScale"].AsFloat;
        _bullet_info._local_position = node["BulletLocalPosition"].AsVector3;
        _bullet_info._target_type = (fcE_Bullet_Target_Type)Enum.Parse(typeof(fcE_Bullet_Target_Type), node["BulletTargetType"]);
        float speed = node["BulletSpeed"].AsFloat;
        if (speed > 0f)
            _bullet_info._speed = speed;
        float angle = node["BulletAngle"].AsFloat;
        if (angle > 0)
            _bullet_info._angle = angle;
        _bullet_info._reverse = node["Reverse"].AsBool;
        _bullet_info._isTerrainPosition = node["TerrainPosition"].AsBool;
        string followTarget = node["FollowTarget"];
        if (!string.IsNullOrEmpty(followTarget))
            _bullet_info._follow_target = node["FollowTarget"].AsBool;
        _bullet_info._mesh_sharing = node["MeshSharing"].AsBool;

        _bullet_info._hit_effect_name = node["BulletHitEffectName"];
		_bullet_info._hit_target_type = (fcE_Bullet_Target_Type)Enum.Parse(typeof(fcE_Bullet_Target_Type), node["BulletHitTargetType"]);




        // The reactionInfo property returns the same _reactionInfo object, so these writes fill
        // this frame's own reaction data.
        reactionInfo.tpye = (ReactionType)Enum.Parse(typeof(ReactionType), node["ReactionType"]);
        reactionInfo.animationName = node["ReactionAnimationName"];
        reactionInfo.value = node["ReactionValue"].AsFloat;
        JSONNode typeNode = node["type"];

        // Each child named "ShakeCamera" creates and loads a new fcFrameShakeCamera; when several
        // appear, the last one replaces the earlier ones. Children with other names are ignored.
        for (int i = 0; i < typeNode.Count; ++i)
        {
            JSONNode child = typeNode[i];
            string className = child["name"];
            if (className == "ShakeCamera")
            {
                _bullet_info._shake_camera = new fcFrameShakeCamera("ShakeCamera", child);
                _bullet_info._shake_camera.LoadJson();
            }
        }

        return true;
    }

    public void Execute(GameObject parent, float current_time, bool is_visible)
    {
        // Does nothing unless the parent has an fcAnimationController whose character has a target
        // and a nonzero skill key, and that key resolves to skill data.
        if (parent == null)
            return;

        fcAnimationController animController = parent.GetComponent<fcAnimationController>();

        if (animController == null)
            return;

        if (animController.character == null || animController.character.targetCharacter == null || animController.character.useSkillKey == 0)
            return;

        fcDataInfoSkill skillData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>(animController.character.useSkillKey, fcE_DATAINFO_TYPE.Skill);
        if (skillData == null)
            return;

        if (_bullet_info._effect_name.Length > 0)
        {
            // The key is the hash code text joined to the character name; for a hash of 4021 and a
            // name "Archer" it is "4021Archer". DamageProcess builds the same key, so both paths
            // read entries filed the same way.
            List<fcBattleAttackInfo> list =
                        fcSingleton<fcBattleManager>.Instance.GetNonCalculatedAttackInfos(
                            GetHashCode().ToString() + animController.character.characterData._name, animController.character.battleId);
            if (list != null && list.Count > 0)
            {
                fcAttackInfo info = null;
                // With _reverse set, the target and the character swap places as the first two
                // arguments of fcAttackInfo.
                if (_bullet_info._reverse)
                {
                    info = new fcAttackInfo(animController.character.targetCharacter, animController.character, skillData, animController.character.scale);
                }
                else
                {
                    info = new fcAttackInfo(animController.character, animController.character.targetCharacter, skillData, animController.character.scale);
                }

                // Only the first queued attack info is handed to the bullet.
                fcSingleton<fcBulletManager>.Instance.CreateBullet(info, _bullet_info, list[0]);
            }
            else
            {
                // Nothing queued yet: the skill, frame time and bullet settings are passed to the
                // battle manager as a missing attack.
                fcSingleton<fcBattleManager>.Instance.AddAttackInfoMissing(skillData, animController.character.battleId, GetHashCode(), _frameTime, _bullet_info);
            }
        }
        else
        {
            // Without a bullet effect the hit is immediate: the blood-sucking and hit effects are
            // created first, then damage is resolved.
            fcSingleton<fcEffectManager>.Instance.CreateBloodSuckingEffect(skillData, _bullet_info, animController.character.targetCharacter, animController.character);
            fcSingleton<fcEffectManager>.Instance.CreateHitEffect(_bullet_info, animController.character, animController.character.targetCharacter);
            DamageProcess(animController.character, skillData);
        }
    }

    /// <summary>
    /// Fires the wide-area attack filed under this frame's key, or reports it as missing with null
    /// bullet settings, since a direct hit carries none.
    /// </summary>
    private void DamageProcess(fcCharacter character, fcDataInfoSkill skill)
    {
        fcWideAreaAttackInfo wideAttackInfo = fcSingleton<fcBattleManager>.Instance.GetWideAreaAttack(character.battleId, 
            GetHashCode().ToString() + character.characterData._name);

        if(wideAttackInfo != null)
        {
            wideAttackInfo.Fire(false);
        }
        else
        {
            fcSingleton<fcBattleManager>.Instance.AddAttackInfoMissing(skill, character.battleId, GetHashCode(), _frameTime, null);
        }
    }

    public void EndProcess(GameObject parent)
    { }

    public void CollectPreloadAsset()
    {
        // Both the bullet and the hit effect names are registered under the battle manager's
        // current preload type, with no check for empty names.
        fcE_Preload_Type preloadType = fcSingleton<fcBattleManager>.Instance.p_current_preload_type;
        fcResourceManager.AddPreloadPrefab(preloadType, _bullet_info._effect_name);
        fcResourceManager.AddPreloadPrefab(preloadType, _bullet_info._hit_effect_name);
    }
}

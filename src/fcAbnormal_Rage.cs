/*
 * Gives a character a rage look. Apply(true) looks up the skill level-up record, starts a
 * force-field material on the target over 0.5 and attaches the record's effect at the target's
 * spine. Apply(false) ends the force field over 0.5 and destroys that effect. Update adds nothing
 * to the base behaviour.
 */
using UnityEngine;

public class fcAbnormal_Rage : fcAbnormal
{
    private fcEffectObject _effectObj;

    public fcAbnormal_Rage() : base() 
    {

    }

    public override bool Apply(bool is_set)
    {
        if (is_set)
        {
            HeroSkillInfo message = null;
            int skill_level = 1;
            // The level defaults to 1 when the target has no entry for the data's skill key. A
            // missing record returns false before any visual starts, and base Apply is skipped.
            if (_target.skillInfo.TryGetValue(this._data_abnormal._skill_key, out message))
                skill_level = message.skill_level;
            fcDataInfoSkillLevelUp data = fcSingleton<fcDataManager>.Instance.GetSkillLevelUpDataBySkillLevel(this._data_abnormal._skill_levelup_group_key, skill_level);
            if (data == null)
                return false;

            fcTimer_ForceField.Begin(_target.characterObject, fcResourceManager.Load<Material>(AssetName.Ui_Battle.ANGER_CHARACTER_FORCEFIELD_MAT, fcE_Preload_Type.None, true), 0.5f);

            // effect 
            Vector3 position = fcEffectMarker.GetMakerPosition(_target.characterObject, fcEffectMarker.eMarkingPosition.Spine);
            _effectObj = fcSingleton<fcEffectManager>.Instance.CreateEffect(
                    data._EffectName
                    , position
                    , _target.p_transform.rotation
                    , 1
                    , true );
            GameObject targetObject = _target.characterObject;
            _effectObj.SetMakerPosition( ref targetObject, fcEffectMarker.eMarkingPosition.Spine );
        }
        else
        {
            fcTimer_ForceField.End(_target.characterObject, 0.5f);
            // _effectObj stays null when the set returned early, so only an effect that was made
            // gets destroyed, and clearing the field makes a second restore do nothing here.
            if (_effectObj != null)
            {
                GameObject.Destroy(_effectObj.gameObject);
            }
            _effectObj = null;
        }
        return base.Apply( is_set );
    }

    public override bool Update()
    {
        return base.Update();
    }
}

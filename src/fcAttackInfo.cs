/// <summary>
/// Bundles the attacker, target, skill data and attacker scale for one attack and exposes them
/// through read-only properties. The constructor copies the target's position into the public
/// _targetPosition. Because Vector3 is a struct, that field keeps where the target stood at
/// construction and does not follow its later movement.
/// </summary>
public class fcAttackInfo
{
    private fcCharacter _attacker;
    private fcCharacter _target;
    private fcDataInfoSkill _skillData;
    public UnityEngine.Vector3 _targetPosition = UnityEngine.Vector3.zero;
    private float _attacker_scale = 1f;

    public fcAttackInfo(fcCharacter attacker, fcCharacter target, fcDataInfoSkill skilldata, float attacker_scale)
    {
        _attacker = attacker;
        _target = target;
        _targetPosition = target.p_position;
        _skillData = skilldata;
        _attacker_scale = attacker_scale;
    }

    public fcCharacter attacker
    {
        get
        {
            return _attacker;
        }
    }

    public fcCharacter target
    {
        get
        {
            return _target;
        }
    }

    public fcDataInfoSkill skill
    {
        get
        {
            return _skillData;
        }
    }
    public float p_attacker_scale
    {
        get
        {
            return _attacker_scale;
        }
    }
}

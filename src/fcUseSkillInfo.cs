/*
 * Tracks one skill's cooldown for a character. SetData fetches the skill's data by key and shrinks
 * its cool time by a percentage read from the character's stats. Reset restores that reduced
 * value, and IsEndCoolTime reports readiness once _coolTime is zero or below. The rate is read
 * only in SetData, so stat changes take effect on the next SetData.
 */
using UnityEngine;



public class fcUseSkillInfo
{

    public int _skillIndex = -1;
    public int _skillKey;
    public float _coolTime;
    public float _coolTimeDownRate;
    private fcCharacter   _character;
    private fcDataInfoSkill _skillData;


    public fcUseSkillInfo(fcCharacter character, int index, int skillKey, float minuscoolTime = 0f)
    {
        SetData(character, index, skillKey, minuscoolTime);

    }

    public void SetData(fcCharacter character, int index, int skillKey, float minuscoolTime = 0f)
    {
        _skillIndex = index;
        _skillKey = skillKey;
        _skillData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>(_skillKey, fcE_DATAINFO_TYPE.Skill);
        _character = character;
        // The stat is treated as a percent: with a cool time of 10 and a stat of 20, the rate is
        // 0.2 and _coolTime becomes 8. A stat above 100 makes it negative, so the skill counts as
        // ready at once.
        _coolTimeDownRate = _character.characterInfo.p_Stat[10] * 0.01f;
        _coolTime = _skillData._cool_time - (_skillData._cool_time * _coolTimeDownRate);
    }
    public void Reset()
    {
        _coolTime = _skillData._cool_time - (_skillData._cool_time * _coolTimeDownRate);
    }
    public float GetSkillDataCool()
    {
        return _skillData._cool_time - (_skillData._cool_time * _coolTimeDownRate);
    }
    public bool IsEndCoolTime()
    {
        return _coolTime <= 0;
    }
}

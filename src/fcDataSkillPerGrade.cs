/*
 * Pairs a hero grade with a skill index, both set by the constructor but still public and
 * writable.
 */
using UnityEngine;

public class fcDataSkillPerGrade
{
    public fcDataSkillPerGrade ( HERO_GRADE_TYPE grade, int skillIndex )
    {
        _grade = grade;
        _skillIndex = skillIndex;
    }
    public HERO_GRADE_TYPE _grade;
    public int _skillIndex;
}

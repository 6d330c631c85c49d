/// <summary>
/// Skill level bounds: levels run from One up to, not including, Max.
/// </summary>
public enum fcE_SKILL_LEVEL
{
    One = 1,
    Max = fcE_CONST.MAX_SPECIAL_SKILL_LEVEL + 1,
}

/// <summary>
/// Damage type numbers of attack infos: DamageType values, then the two AI conversation marks after them.
/// </summary>
public enum DAMAGE_TYPE
{
    SKILL_CANCEL = (int)DamageType.SkillCancel,
    AI_CONVERSATION_1 = (int)DamageType.Max + 1,
    AI_CONVERSATION_2 = (int)DamageType.Max + 2,
}

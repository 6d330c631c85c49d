/// <summary>
/// None is zero. Count is 3, None included.
/// </summary>
public enum fcE_SKILL_DAMAGE_TYPE { 
    None,
    Attack,         // 물리
    MagicAttack,    // 마법
    Count
}

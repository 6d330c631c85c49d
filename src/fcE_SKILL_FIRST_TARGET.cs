/// <summary>
/// None is zero. Count is 6 while last.
/// </summary>
public enum fcE_SKILL_FIRST_TARGET { 
    None,
    Me,         // 나
    Our,        // 아군 (단일)
    OurAll,     // 아군 (광역)
    Enemy,      // 적군 (단일)
    EnemyAll,   // 적군 (광역)
    Count
}

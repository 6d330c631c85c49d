/// <summary>
/// None is zero. Count is 7 while last.
/// </summary>
public enum fcE_SKILL_ACTIVITY_CONDITION { 
    None,
    Immediately,
    Collision,      // 타겟 대상과의 충돌시
    NormalHit,      // 일반 히트
    CriticalHit,    // 치명타 히트
    PassiveCoolTime,// 쿨타임 지속 (예:20초마다 10%증가하는 패시브 스킬이라면..)
    Passive,        // 지속 (예:잠들때까지..전투중에..)
    Count
}

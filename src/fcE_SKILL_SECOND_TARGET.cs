/// <summary>
/// None is zero. The class priority members take 8 to 13, Random is 14, and Count is 15. These
/// values differ from fcE_HERO_CLASS, so casting between the two is not direct.
/// </summary>
public enum fcE_SKILL_SECOND_TARGET {
    None,
    CurTarget,
    Far,            // 제일 먼 놈
    Near,           // 제일 가까운 놈
    HPHigh,         // HP 제일 높음
    HPLow,          // HP 제일 낮음
    DeBuffState,    // 디버프 상태의 놈
    BuffState,      // 버프된 놈
    Defender,       // 직업 우선순위 "방어자"
    MeleeAttacker,  // 직업 우선순위 "근접 공격자"
    RangeAttacker,  // 직업 우선순위 "원거리 공격자"
    Supporter,      // 직업 우선순위 "서포터"
    MeleeHybrider,  // 직업 우선순위 "근접 혼합체"
    RangeHybrider,  // 직업 우선순위 "원거리 혼합체"

    Random,         // 랜덤
    Count,
}

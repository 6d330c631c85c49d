/// <summary>
/// None is zero. GaugePassive is 5 and Count is 6.
/// </summary>
public enum fcE_SKILL_TYPE {
    None,
    Active,         // 평타스킬
    Passive,        // 고유스킬, 패시브스킬
    NormalAttack, // 일반 공격
    ActivePassive,  // 체력상태 1, 2에 조건에 따라 동작 // 파티 궁극은 액티브 + NormalSkill로 표시된다. ActivePassive => NormalAttack // 카드 능력은 버프 + NormalSkill로 표시된다. ActivePassive => Active

    GaugePassive,   // 궁극기로 쓰게될예정
    Count
}

/// <summary>
/// Values 0 to 17 match EquipmentStatType by number, while the Pct stats 18 to 21 have no equipment
/// counterpart.
/// </summary>
public enum HERO_STAT_TYPE
{
    Attack = 0,
    MagicAttack = 1,
    Defense = 2,
    ResMagic = 3,
    MaxHp = 4,
    AttackSpeed = 5,
    MoveSpeed = 6,

    Critical = 7,       // 치명타
    Dodge = 8,          // 회피
    Block = 9,          // 방어
    CoolDownSpeed = 10,  // 쿨다운 감소

    ResCC = 11,     // cc 내성
    ResDebuff = 12, // 디버프 내성

    ResPoison = 13,        // 속성치
    ResFire = 14,   // 원소공격 내성
    ResIce = 15,    // 원소공격 내성
    ResLightning = 16,      // 원소공격 내성
    Recovery = 17,      // 회복력

    ResPoisonPct = 18,       // %속성치
    ResFirePct = 19,    // %원소공격 내성
    ResIcePct = 20,     // %원소공격 내성
    ResLightningPct = 21,   // %원소공격 내성

    Count = 22,
}

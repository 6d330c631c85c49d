/// <summary>
/// None is zero. Count is 8 while last.
/// </summary>
public enum fcE_SKILL_PASSIVE_TYPE { 
    None,
    Stat,           // 스탯 상승
    Active,         // 물리공격스킬 등의 공격 이펙트를 가진 스킬
    Dodge,          // 회피 관련
    Block,          // 방어 관련
    Critical,       // 치명타 관련
    Hit,            // 공격 관련
    Blow,            // 특수 공격 관련
    Count
}

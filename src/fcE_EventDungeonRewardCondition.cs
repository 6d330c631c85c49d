/// <summary>
/// None is zero, so an unset reward condition reads as no condition.
/// </summary>
public enum fcE_EventDungeonRewardCondition {
    None,
    // [보상 조건들]
    MonsterKill, // 몬스터 전멸
    DefenseTime, // 방어 시간
    TimeAttack, // 시간 공격
}

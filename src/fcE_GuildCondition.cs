/// <summary>
/// Authorize has no explicit value, so it follows AttendanceReward and is 2.
/// </summary>
public enum fcE_GuildCondition {
    CreateCondition = 0,
    AttendanceReward = 1,       // 여기는 출석 기능 없는거 아냐..?, 길드 출석하라는 뜻이 아님,,,,
    Authorize,
}

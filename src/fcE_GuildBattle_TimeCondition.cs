/// <summary>
/// Count is 6 while it stays last. GuildBattleCoolTime is 4.
/// </summary>
public enum fcE_GuildBattle_TimeCondition {
    SeasonTime_Ing = 0,
    SeasonTime_Closed,
    GuildBattle_Ing,
    GuildBattle_End,
    GuildBattleCoolTime,             //러너가 길드 참가후 접속 끊어졌을때,
    GuildBattleTimeCondition,
    Count,
}

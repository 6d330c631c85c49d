/// <summary>
/// Two score kinds, SurvivorForPersonScore 0 and GuildBattleRankingScore 1, with Count at 2.
/// </summary>
public enum fcE_GuildBattle_Score {
    SurvivorForPersonScore = 0,
    GuildBattleRankingScore,
    Count,
}

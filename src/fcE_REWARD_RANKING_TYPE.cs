/// <summary>
/// Ranking board kinds as the ranking popup's tabs; both guild boards share the Guild tab.
/// </summary>
public enum fcE_REWARD_RANKING_TYPE
{
    GUILDBATTLE = (int)fcUI_HeroRankingPopup.HeroRankingType.Guild,
    WORLDBOSS = (int)fcUI_HeroRankingPopup.HeroRankingType.WorldBoss,
    PLAYERLEVEL = (int)fcUI_HeroRankingPopup.HeroRankingType.Adventurer,
    ARENA = (int)fcUI_HeroRankingPopup.HeroRankingType.Arena,
    NOTORIOUSBOSS = (int)fcUI_HeroRankingPopup.HeroRankingType.Guild,
}

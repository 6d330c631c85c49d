/// <summary>
/// Ranking boards as the ranking popup's tabs.
/// </summary>
public enum fcE_RANKING_BOARD_TYPE
{
    ADVENTURER = (int)fcUI_HeroRankingPopup.HeroRankingType.Adventurer,
    OUTPOST_MY_SERVER_ALL = (int)fcUI_HeroRankingPopup.HeroRankingType.Outpost,
    /// <summary>
    /// Shares the Outpost value with OUTPOST_MY_SERVER_ALL, so the two compare equal, and a switch
    /// on this enum cannot have a separate case for each.
    /// </summary>
    OUTPOST_MY_SERVER_BUDDY = (int)fcUI_HeroRankingPopup.HeroRankingType.Outpost,
    ARENA_MY_SERVER_ALL = (int)fcUI_HeroRankingPopup.HeroRankingType.Arena,
    WORLD_MY_SERVER_ALL = (int)fcUI_HeroRankingPopup.HeroRankingType.WorldBoss,
}

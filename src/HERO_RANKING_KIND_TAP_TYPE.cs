/// <summary>
/// Ranking popup tabs.
/// </summary>
public enum HERO_RANKING_KIND_TAP_TYPE
{
    GUILD_BATTLE = (int)fcUI_HeroRankingPopup.HeroRankingType.Guild,
}

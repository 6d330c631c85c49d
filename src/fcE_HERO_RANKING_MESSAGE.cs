/// <summary>
/// Messages to fcUI_HeroRankingPopup.
/// </summary>
public enum fcE_HERO_RANKING_MESSAGE
{
    SET_RANK_TYPE = (int)fcUI_HeroRankingPopup.fcE_Sub_Type.Refresh,
    SET_MY_RANK = (int)fcUI_HeroRankingPopup.fcE_Sub_Type.RefreshMyRank,
}

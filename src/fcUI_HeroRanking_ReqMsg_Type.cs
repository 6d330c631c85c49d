/// <summary>
/// Messages to fcUI_HeroRankingPopup.
/// </summary>
public enum fcUI_HeroRanking_ReqMsg_Type
{
    Message_SelectRankingHeroTap = (int)fcUI_HeroRankingPopup.fcE_Sub_Type.Refresh,
}

/// <summary>
/// Messages to fcUI_HeroRankingPopup.
/// </summary>
public enum fcE_UI_Common_HeroRankingPopup_MessageType
{
    RefreshRankingInfo = (int)fcUI_HeroRankingPopup.fcE_Sub_Type.Refresh,
}

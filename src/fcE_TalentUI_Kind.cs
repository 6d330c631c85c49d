/// <summary>
/// Messages to the talent popup.
/// </summary>
public enum fcE_TalentUI_Kind
{
    UpTalentResultForHero = (int)fcUI_TalentPointPopup.fcE_Sub_Type.Refresh,
}

/// <summary>
/// Messages to the talent popup; each value is the popup's own sub type.
/// </summary>
public static class fcE_UIP_Talent
{
    public enum MSG
    {
        Refesh = (int)fcUI_TalentPointPopup.fcE_Sub_Type.Refresh,
        SetInit = (int)fcUI_TalentPointPopup.fcE_Sub_Type.Reset,
        SetPreset = (int)fcUI_TalentPointPopup.fcE_Sub_Type.SelectPreset,
    }
}

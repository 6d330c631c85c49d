/// <summary>
/// Messages to the hero preview popup (fcUI_HeroPreviewManager).
/// </summary>
public static class fcE_UIP_Hero_List_PreViEw
{
    public enum MSG
    {
        SetBlock = (int)fcUI_HeroPreviewManager.fcE_Sub_Type.UpdateHeroPreview,
    }
}

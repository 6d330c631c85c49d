/// <summary>
/// Messages to the hero preview popup (fcUI_HeroPreviewManager).
/// </summary>
public enum fcUI_PreviewHero_CMD
{
    UPDATE_STATUS = (int)fcUI_HeroPreviewManager.fcE_Sub_Type.RefreshByHeroInfo,
    UPDATE_HERO_SLIDE = (int)fcUI_HeroPreviewManager.fcE_Sub_Type.UpdateHeroPreview,
}

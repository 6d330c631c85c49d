/// <summary>
/// Deck save results to the hero list: a saved deck becomes the undo point, a failed one is restored.
/// </summary>
public enum fcE_SlideHeroList
{
    UpdateHeroList = (int)fcUI_HeroSettingPanel.fcE_Sub_Type.SetRestoreDeck,
    LoadHeroData = (int)fcUI_HeroSettingPanel.fcE_Sub_Type.RestoreDeck,
}

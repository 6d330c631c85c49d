/// <summary>
/// Deck save results to the hero list: a saved deck becomes the undo point, a failed one is restored.
/// </summary>
public enum fcE_UIS_MSG_Hero_List
{
    CompleteSetHeroDeckToServer = (int)fcUI_HeroSettingPanel.fcE_Sub_Type.SetRestoreDeck,
    FailSetHeroDeckToServer = (int)fcUI_HeroSettingPanel.fcE_Sub_Type.RestoreDeck,
}

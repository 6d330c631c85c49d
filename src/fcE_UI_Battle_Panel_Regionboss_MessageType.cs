/// <summary>
/// Messages to the region boss battle result panel.
/// </summary>
public enum fcE_UI_Battle_Panel_Regionboss_MessageType
{
    RefreshContent = (int)fcBattleUI_Result_RegionBoss.fcE_Sub_Type.UpdateScore,
}

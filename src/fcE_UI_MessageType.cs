/// <summary>
/// Messages to the mission minimap (fcUI_Battle_Mission).
/// </summary>
public enum fcE_UI_MessageType
{
    RefreshStageBossList = (int)fcUI_Battle_Mission.fcE_Sub_Type.RefreshRegionBoss,
    RefreshRegionReward = (int)fcUI_Battle_Mission.fcE_Sub_Type.UpdateRegionReward,
}

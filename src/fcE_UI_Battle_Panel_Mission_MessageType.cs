/// <summary>
/// Messages to the mission battle result panel.
/// </summary>
public enum fcE_UI_Battle_Panel_Mission_MessageType
{
    RefreshContent = (int)fcBattleUI_Result_Mission.fcE_Sub_Type.UpdateRegionReward,
}

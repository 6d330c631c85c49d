/// <summary>
/// Messages to the mission minimap after a stage record changes.
/// </summary>
public enum fcE_Slide_MissionMinimap_Message
{
    ChangeRecord = (int)fcUI_Battle_Mission.fcE_Sub_Type.UpdateStageInfo,
}

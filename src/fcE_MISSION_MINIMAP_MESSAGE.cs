/// <summary>
/// Messages to the mission minimap after region quest info arrives.
/// </summary>
public enum fcE_MISSION_MINIMAP_MESSAGE
{
    SET_LAST_REGION = (int)fcUI_Battle_Mission.fcE_Sub_Type.UpdateCompleteRegionQuestCount,
}

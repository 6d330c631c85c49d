/// <summary>
/// Battle panel tabs, as the UI type of each tab.
/// </summary>
public enum fcE_MISSIONPAGE_LIST
{
    WORLDBOSS_SLIDE = (int)fcE_UI_Type.Slide_Mission_WorldBoss,
}

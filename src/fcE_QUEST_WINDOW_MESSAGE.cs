/// <summary>
/// Messages to the quest popup.
/// </summary>
public enum fcE_QUEST_WINDOW_MESSAGE
{
    OPEN_MESSAGE = (int)fcUI_QuestPopup.fcE_Sub_Type.Refresh,
}

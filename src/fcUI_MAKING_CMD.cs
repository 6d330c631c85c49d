/// <summary>
/// Messages to the NPC making slide (Slide_Npc_Making).
/// </summary>
public enum fcUI_MAKING_CMD
{
    REFRESH_BTN_STATUS,
}

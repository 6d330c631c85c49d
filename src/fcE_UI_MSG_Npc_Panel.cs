/// <summary>
/// Messages to the NPC panel (fcUI_CompanyPanel).
/// </summary>
public enum fcE_UI_MSG_Npc_Panel
{
    RefreshByServer = (int)fcUI_CompanyPanel.fcE_Sub_Type.Refresh,
}

/// <summary>
/// Messages to fcUI_StageBossLobbyPopup.
/// </summary>
public enum fcE_UI_StageBoss_MessageType
{
    RefreshList = (int)fcUI_StageBossLobbyPopup.fcE_Sub_Type.Refresh,
}

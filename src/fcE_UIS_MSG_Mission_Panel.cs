/// <summary>
/// Messages to the battle tab panel (fcUI_BattlePanel).
/// </summary>
public enum fcE_UIS_MSG_Mission_Panel
{
    Refesh = (int)fcUI_BattlePanel.fcE_Sub_Type.Refresh,
}

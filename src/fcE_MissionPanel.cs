/// <summary>
/// Messages to the battle tab panel (fcUI_BattlePanel).
/// </summary>
public enum fcE_MissionPanel
{
    Message_NewIcon = (int)fcUI_BattlePanel.fcE_Sub_Type.UpdateNewTag,
}

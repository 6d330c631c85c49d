/// <summary>
/// Messages to the battle UI (fcBattleUIManager).
/// </summary>
public enum fcE_BATTLEPANEL_UI_Message
{
    Battle_ShowReconnectMessageBox = (int)fcBattleUIManager.fcE_Sub_Type.ReconnectGame,
    Battle_End_StageRecord = (int)fcBattleUIManager.fcE_Sub_Type.SetNewClearRecord,
}

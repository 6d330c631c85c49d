/// <summary>
/// Messages to the squad war apply popup (fcUI_GuildBattle_MatchPopup).
/// </summary>
public enum fcUI_GuildSquadWarApply_ReqMsg_Type
{
    Update = (int)fcUI_GuildBattle_MatchPopup.fcE_Sub_Type.Refresh,
}

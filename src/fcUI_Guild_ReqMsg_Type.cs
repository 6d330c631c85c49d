/// <summary>
/// Messages to the guild main popup.
/// </summary>
public enum fcUI_Guild_ReqMsg_Type
{
    GuildBattle_Update = (int)fcUI_GuildMainPopup.fcE_Sub_Type.SquadWarState,
}

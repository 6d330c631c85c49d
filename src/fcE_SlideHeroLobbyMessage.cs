/// <summary>
/// Messages to the lobby (fcUI_Lobby).
/// </summary>
public enum fcE_SlideHeroLobbyMessage
{
    NewTag = (int)fcUI_Lobby.fcE_Sub_Type.UpdateQuestNewTag,
    Ranking = (int)fcUI_Lobby.fcE_Sub_Type.UpdateUserInfo,
}

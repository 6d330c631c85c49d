/// <summary>
/// Messages to the arena tab (Slide_Mission_Arena).
/// </summary>
public enum fcE_ArenaPanelMsg
{
    UpdateArenaRanking,
    Update,
    Get_ArenaReward,
    Set_ArenaPoint,
}

/// <summary>
/// Serializable battle room states, from waiting and loading through running to clear or over.
/// </summary>
[System.Serializable]
public enum BATTLE_ROOM_STATE
{
    WAIT = 0,
    LOAD_COMPLETE = 1,
    RUN = 2,
    GAME_CLEAR = 3,
    GAME_OVER = 4,
}

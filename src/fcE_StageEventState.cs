/// <summary>
/// Two stage event states: Disable 0 and Active 1.
/// </summary>
public enum fcE_StageEventState {
    Disable,
    Active
}

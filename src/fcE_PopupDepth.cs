/// <summary>
/// Depth1 has the value 0, so each value is one below the number in its name.
/// </summary>
public enum fcE_PopupDepth {
    Depth1,
    Depth2,
    Depth3,
    Depth4,
    Count
}

/// <summary>
/// Native is 0 and UI is 1, followed by Count at 2.
/// </summary>
public enum fcE_SyncBindType {
    Native = 0,
    UI = 1,

    Count
}

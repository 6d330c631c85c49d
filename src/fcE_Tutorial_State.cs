/// <summary>
/// Pregame tutorial key states: 0 is no tutorial key; Count matches no real key.
/// </summary>
public enum fcE_Tutorial_State
{
    None = 0,
    Count = -1,
}

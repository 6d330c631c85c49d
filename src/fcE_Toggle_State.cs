/// <summary>
/// Filter flag values: 1 shows, 0 hides.
/// </summary>
public enum fcE_Toggle_State
{
    OFF = 0,
    ON = 1,
}

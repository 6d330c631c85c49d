/// <summary>
/// Account permission levels, where Player is 0 and Admin, the GM level, is 7.
/// </summary>
public enum AUTH_LEVEL
{
    Player = 0,
    Admin = 7, // GM
}

/// <summary>
/// Holds a single shared integer constant for the jewel ability count.
/// </summary>
public static class fcGlobal
{
	public const int g_nJEWEL_ABILITY_CNT = 4;
}

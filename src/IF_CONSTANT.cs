/// <summary>
/// Named numeric constants for zero, one and one half.
/// </summary>
public static class IF_CONSTANT
{
	public const int Zero = 0;
	public const int ONE = 1;
	public const float HALF = 0.5f;
}

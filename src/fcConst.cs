/// <summary>
/// Groups two shared constants, an integer step value and a float delay.
/// </summary>
public static class fcConst
{
	public const int OUTPOST_STEP_ZERO = 0;
	public const float DELAY_HALFSECOND = 0.5f;
}

/// <summary>
/// Web login results, compared with the int Result of the reply.
/// </summary>
public static class fcE_AUTH_RESULT
{
	public const int Success = 0;
	public const int Block = 1;
}

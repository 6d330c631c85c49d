/// <summary>
/// Two completion modes: spending time, or executing instantly.
/// </summary>
public enum CompanyCompleteType
{
	TimeSpend,
	InstantlyExcute,
}

/// <summary>
/// Holds the client version as a single compile-time integer constant.
/// </summary>
public class fcClientVersion
{
    public const int CLIENT_VERSION = 18;
}

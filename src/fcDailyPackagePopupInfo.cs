/// <summary>
/// Holds the two shop data keys used by a daily package popup.
/// </summary>
public class fcDailyPackagePopupInfo
{
    public int _shopDataKey1;
    public int _shopDataKey2;
}

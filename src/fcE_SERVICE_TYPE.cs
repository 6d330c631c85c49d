/// <summary>
/// Four service values numbered 0–3, with DEV first; Count is 4.
/// </summary>
public enum fcE_SERVICE_TYPE {
    DEV, 
    KOR,
    GLOBAL,
    ST_ALL,
    Count
}

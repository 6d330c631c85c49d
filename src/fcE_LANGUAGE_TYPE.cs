/// <summary>
/// Sixteen language codes numbered 0–15, with ENG first; Count equals 16.
/// </summary>
public enum fcE_LANGUAGE_TYPE {
    ENG,
    KOR,
    JPN,
    CHN,
    TWN,
    DEU,
    ESP,
    FRA,
    ITA,
    RUS,
    SWE,
    TUR,
    IDN,
	PRT,
	THA,
	VNM,
    Count
}

/// <summary>
/// Classes take 1–6 here, unlike 5–10 for the same names in fcE_EventDungeonDeckTypeValue.
/// </summary>
public enum fcE_HERO_CLASS {
    None,
    Defender,
    MeleeAttacker,
    RangeAttacker,
    Supporter,
    MeleeHybrider,
    RangeHybrider,
    Count
}

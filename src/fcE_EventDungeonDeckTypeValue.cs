/// <summary>
/// Rarity grades take 1–4 and hero classes take 5–10, with None at 0.
/// </summary>
public enum fcE_EventDungeonDeckTypeValue {
    None,
    // rarity
    B,
    A,
    S,
    SS,
    // hero class
    Defender,
    MeleeAttacker,
    RangeAttacker,
    Supporter,
    MeleeHybrider,
    RangeHybrider,
}

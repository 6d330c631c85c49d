/// <summary>
/// Costume slot kinds starting at zero with Head; Count equals eight.
/// </summary>
public enum CostumeType
{
    Head,
    Glasses,
    Face,
    BackSpine,
    Hip,
    Body,
    Weapon,
    Pet,

    Count,
}

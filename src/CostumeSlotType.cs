/// <summary>
/// Costume slot number: 0 is not worn, nonzero is worn.
/// </summary>
public enum CostumeSlotType
{
    EQUIP = 1,
}

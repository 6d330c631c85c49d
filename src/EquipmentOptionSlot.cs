/// <summary>
/// Bonus option slots of an equipment item.
/// </summary>
public enum EquipmentOptionSlot
{
    Max = 3,
}

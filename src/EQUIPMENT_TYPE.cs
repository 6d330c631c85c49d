/// <summary>
/// Equipment slots for weapon, armor and one accessory; Count equals three.
/// </summary>
public enum EQUIPMENT_TYPE
{
    Equipment_Weapon = 0,
	Equipment_Armor = 1,
    Equipment_Accessory1 = 2,
    Count,
}

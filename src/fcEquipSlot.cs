using UnityEngine;

[DisallowMultipleComponent]
public class fcEquipSlot : MonoBehaviour
{
	/// <summary>
	/// Low four bits are base parts, higher bits equipment; a slot value may combine several bits.
	/// </summary>
	public enum eEquipSlot
	{
		Base_Body = 1,
		Base_Weapon_00 = 2,
		Base_Weapon_01 = 4,
		Base_Weapon_02 = 8,
		Equip_Body = 0x10,
		Equip_Weapon_00 = 0x20,
		Equip_Weapon_01 = 0x40,
		Equip_Weapon_02 = 0x80,
		Equip_Head = 0x100,
		Equip_Face = 0x200,
		Equip_Glasses = 0x400,
		Equip_Back_Spine = 0x1000,
		Equip_Hip = 0x2000,
		Equip_Pet = 0x4000
	}

	[SerializeField]
	private int _use_slot;

	public int GetSlot()
	{
		return _use_slot;
	}

	public void SetSlot(int slot)
	{
		_use_slot = slot;
	}

	public bool IsUseSlot(int slot)
	{
		// True when any bit overlaps, not only on an exact match.
		return (_use_slot & slot) != 0;
	}
}

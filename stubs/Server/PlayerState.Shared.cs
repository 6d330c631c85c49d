// Stand-in for the game's player database: the player's shared inventory (items, equipment, jewels, costumes, hero cards) and reward numbers.
using System.Collections.Generic;

public partial class PlayerState
{
	public partial class PlayerData
	{
		public List<ItemData> Items = new List<ItemData>();
		public List<EquipmentData> Equipments = new List<EquipmentData>();
		public List<JewelData> Jewels = new List<JewelData>();
		public List<CostumeData> Costumes = new List<CostumeData>();
		public uint LastRewardNo;
	}
	public partial class HeroData { public ushort CardCount; }
	public class ItemData { public ulong SerialNo; public uint Key; public ushort Status; public uint Count; }
	public class StatData { public byte Type; public float Value; }
	public class EquipmentData { public ulong SerialNo; public int Key; public ulong HeroNo; public byte Grade; public byte Level; public List<StatData> Stats = new List<StatData>(); public List<StatData> AddStats = new List<StatData>(); }
	public class JewelData { public ulong JewelNo; public int Key; public ushort HeroKey; public int CostumeKey; public byte Grade; public List<byte> SkillLevels = new List<byte>(); public List<StatData> Stats = new List<StatData>(); }
	public class CostumeData { public ushort HeroKey; public int CostumeKey; public byte SlotNo; public ulong JewelNo; }
}

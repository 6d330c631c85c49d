/// <summary>
/// Result of a costume equip: slot 0 means the piece was taken off.
/// </summary>
public class fcSyncSendInfo_CostumeEquip : fcSyncSendInfoBase
{
	public int _hero_key;
	public int _costume_key;
	public byte _slot_no;

	public fcSyncSendInfo_CostumeEquip(int hero_key, int costume_key, byte slot_no)
	{
		_hero_key = hero_key;
		_costume_key = costume_key;
		_slot_no = slot_no;
	}

	public override fcE_SyncSpecific p_type { get { return fcE_SyncSpecific.HeroPanel_Costume_EquipResult; } }
}
